/*
 * Represents a printer group whose identity is its name in lower case, so groups that differ only
 * in case are equal and hash alike. ImportPrinterGroups resolves a group's database ID by asking
 * the repository for the ID of its name and writing it back onto that same object.
 */
using System;

namespace PrintManager.Net35.PMP8Import
{
    public class PM80PrinterGroup : ImportItem<PM80PrinterGroup>
    {
        public PM80PrinterGroup(string groupName)
        {
            GroupName = groupName;
        }

        public override int DatabaseID { get { return PrinterGroupID; } }
        public int PrinterGroupID { get; set; }
        public bool IsValid { get { return !string.IsNullOrEmpty(GroupName); } }
        public override int GetHashCode() { return Identifier.GetHashCode(); }

        public string GroupName { get; private set; }
        /// <summary>
        /// The lower-casing uses the current culture, and a null GroupName throws here, which is
        /// why IsValid exists to check it first.
        /// </summary>
        public override string Identifier { get { return GroupName.ToLower(); } }
        public override bool Equals(object other)
        {
            return (other is PM80PrinterGroup) && Equals((PM80PrinterGroup)other);
        }
        public override bool Equals(PM80PrinterGroup other)
        {
            return Identifier.Equals(other.Identifier);
        }
    }

    public class ImportPrinterGroups : ImportCollection<PM80PrinterGroup>
    {
        public ImportPrinterGroups(PrintManager.Repositories.ImportRepository repo) : base(repo)
        {   }

        /// <summary>
        /// Returns the very instance it was given, with PrinterGroupID filled in from the
        /// repository.
        /// </summary>
        protected override PM80PrinterGroup LookupItem(PM80PrinterGroup pgroup)
        {
            pgroup.PrinterGroupID = Repository.GetPrinterGroupID(pgroup.GroupName);
            return pgroup;
        }
    }
}
