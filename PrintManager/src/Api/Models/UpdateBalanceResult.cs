/*
 * The outcome of one balance change: previous and new values for money, pages and color-split
 * pages, with the transaction ID and an unlimited flag.
 */
namespace PrintManager.Api.Models
{
    public class UpdateBalanceResult
    {
        public int BalanceTranactionID { get; set; }
        public bool Unlimited { get; set; }
        public double PreviousBalance { get; set; }
        public double NewBalance { get; set; }
        public int PreviousPages { get; set; }
        public int NewPages { get; set; }
        public int PreviousPagesColorSplit { get; set; }
        public int NewPagesColorSplit { get; set; }
    }
}
