/*
 * Describes a user OU entry by ID, name, domain, last job date and active flag.
 */
namespace PrintManager.Api.Models
{
    using System;

    public class UserOUModel
    {
        public int OUID { get; set; }
        public string OUName { get; set; }
        public string DomainName { get; set; }
        public DateTime? LastJobDate { get; set; }
        public bool Active { get; set; }
    }
}
