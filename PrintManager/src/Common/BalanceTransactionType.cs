/*
 * Reasons a balance changes, numbered 0 to 6, so reordering members renumbers them.
 */
namespace PrintManager.Common
{
    public enum BalanceTransactionType
    {
        BalanceCreation,
        PrintJob,
        ManualAdjustment, 
        QuotaUpdate,
        WebPaymentCreditCard,
        WebPaymentPayPal,
        APIAdjustment
    }
}
