/*
 * Describes a user domain by ID, name, active flag and domain type.
 */
namespace PrintManager.Api.Models
{
    using System;

    public class UserDomainModel
    {
        public int DomainID { get; set; }
        public string DomainName { get; set; }
        public bool Active { get; set; }
        public PrintManager.Common.Domain.Types Type { get; set; }
    }
}
