using System.Xml.Serialization;

namespace PrintManager.Common
{
    /// <summary>
    /// Used when saving XML files. XML files only hold bool values as "true" or "false", but we need
    /// to be able to work with bool values as "0" or "1" so the system as a whole can sync the bool
    /// collection appropriately.
    /// </summary>
    public enum BoolEnum
    {
        /// <summary>
        /// Members stay 0 and 1 so the XmlEnum strings match the numeric values.
        /// </summary>
        [XmlEnum("0")]
        False = 0,
        [XmlEnum("1")]
        True = 1,
    }
}
