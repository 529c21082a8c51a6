/*
 * Enumerates call kinds from Status to PaymentReciept, numbered 0 to 7 in declaration order.
 */
namespace PrintManager.IPC
{
    public enum CallType
    {
        Status,
        ProcessWebPrint,
        CommitWebPrint,
        LogonRequest,
        HandleHeldJob,
        LookupUser,
        LookupGroupOU,
        PaymentReciept
    }
}
