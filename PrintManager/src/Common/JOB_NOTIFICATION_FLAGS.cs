/*
 * Bit flags for what a job notification contains; PagesPrinted | Balances gives 3, and 0 turns all
 * of them off.
 */
using System;
using System.Xml.Serialization;

namespace PrintManager.Common
{
    [Flags]
    public enum JOB_NOTIFICATION_FLAGS
    {
        [XmlEnum("0")] JNF_Disabled = 0,
        [XmlEnum("1")] JNF_PagesPrinted = 1,
        [XmlEnum("2")] JNF_Balances = 2,
        [XmlEnum("4")] JNF_Environmental = 4,
    }
}
