/*
 * Job kinds with explicit numbers; no member has a value from 2 to 9 or from 12 to 14, so the
 * values are not contiguous.
 */
namespace PrintManager.Common
{
    public enum JobType
    {
        Unknown = 0,
        Print = 1,
        Copy = 10,
        DigitalSend = 11,
        OutgoingFax = 15,
        Scan = 16,
        Email = 17,
        SendToFolder = 18,
        IncomingFax = 19,
        DesignJet = 20,
        PullPrint = 21,
        PushPrint = 22,
        DirectPrint = 23
    }
}
