/*
 * Describes a user group with its domain, last job date and active flag.
 */
namespace PrintManager.Api.Models
{
    using System;

    public class UserGroupModel
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public string DomainName { get; set; }
        public DateTime? LastJobDate { get; set; }
        public bool Active { get; set; }
    }
}
