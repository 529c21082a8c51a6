/*
 * Describes users for listing. Also holds the result of importing one user (its new ID if any, a
 * duplicate flag and the import row) and a user ID with five ADUserField values.
 */
namespace PrintManager.Api.Models
{
    using System;
    using PrintManager.Common;

    public class UserModel
    {
        public int UserID { get; set; }
        public int DomainID { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string DomainName { get; set; }
        public DateTime? LastJobDate { get; set; }
        public bool Active { get; set; }
        public int ActiveInt { get; set; }
        public int DomainActiveInt { get; set; }
    }

    public class UserImportResult
    {
        public int? UserID { get; set; }
        public bool Duplicate { get; set; }
        public UserImport ImportedUser { get; set; }
    }

    /// <summary>
    /// Carries the five ADUserField values for one user ID.
    /// </summary>
    public class UserModelDB
    {
        public int UserID { get; set; }
        public string ADUserField01 { get; set; }
        public string ADUserField02 { get; set; }
        public string ADUserField03 { get; set; }
        public string ADUserField04 { get; set; }
        public string ADUserField05 { get; set; }
    }
}
