/*
 * A user's print balance: the amount or pages, color-split pages, last and next update, quota
 * change amounts, and flags for unlimited, paid, page-based and separate color quota.
 */
namespace PrintManager.Api.Models
{
    using System;

    public class UserBalanceModel
    {
        public int BalanceID { get; set; }
        public int UserID { get; set; }
        public double Balance { get; set; }
        public DateTime? LastUpdate { get; set; }
        public string Name { get; set; }
        public DateTime? NextUpdate { get; set; }
        public double QuotaChangeAmount { get; set; }
        public int QuotaChangePages { get; set; }
        public bool Unlimited { get; set; }
        public bool IsPaid { get; set; }
        public bool UsePages { get; set; }
        public bool UseSeparateColorQuota { get; set; }
        public int Pages { get; set; }
        public int PagesColorSplit { get; set; }
    }
}
