/*
 * Holds imported domain records and sets each one's DomainID from the repository, keeping the
 * built-in workgroup entry apart from Active Directory domains.
 */
using PrintManager.Common;
using PrintManager.Net35.PMP8Import;
using PrintManager.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace PrintManager.Net35.PMP8Import
{
    public class ImportDomains : ImportCollection<PM80Domain>
    {
        public ImportDomains(ImportRepository repo) : base(repo) { }

        protected override PM80Domain LookupItem(PM80Domain dom)
        {
            // Built-in entries all get the local workgroup ID and their FQDN is ignored; every
            // other entry is looked up by FQDN. The passed object is updated in place and
            // returned.
            dom.DomainID = dom.IsBuiltin ? Repository.GetLocalWorkgroupDomainID()
                : Repository.GetADDomainID(dom.FQDN);
            return dom;
        }

        /// <summary>
        /// Returns the first match, or default when none matches.
        /// </summary>
        public PM80Domain GetLocalDomain() =>
             this.Where(dom => dom.IsLocalDomain).FirstOrDefault();

        public PM80Domain GetWorkGroupDomain() =>
             this.Where(dom => dom.IsBuiltin).FirstOrDefault();

        /// <summary>
        /// Drops built-in entries, then collapses entries that share a DatabaseID, so ADDomainCount
        /// counts distinct IDs rather than rows.
        /// </summary>
        public IEnumerable<PM80Domain> ADDomains => 
            this.Where(dom => !dom.IsBuiltin).Distinct(dom => dom.DatabaseID);

        public int ADDomainCount() => ADDomains.Count();
        protected override bool AllowNullKeys => true;
        protected override string DefaultKey => ".";
    }
}
