/*
 * Lists web commit outcomes, serialized to XML as the strings 0 to 5, which match each member's
 * integer value.
 */
using PrintManager.Common;
using System.Xml.Serialization;

namespace PrintManager.Printing
{
    public enum WebCommitResult
    {
        [XmlEnum("0")]
        Success = 0,
        [XmlEnum("1")]
        CouldNotReachService,
        [XmlEnum("2")]
        JobNotFound,
        [XmlEnum("3")]
        JobNotFoundInQueue,
        [XmlEnum("4")]
        UnknownError,
        [XmlEnum("5")]
        Win32_Release_Job_Error,
    }
}
