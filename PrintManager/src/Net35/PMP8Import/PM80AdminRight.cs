/*
 * Holds one legacy admin-right record and derives its filter lists from it. Each restriction is on
 * only when its filter flag is set and its text is non-empty; the matching array then splits that
 * text on commas and drops empty entries, and it is null while the restriction is off. The level
 * and permission flags are fixed, so every record reads as Manager with all permissions, whatever
 * the stored fields say.
 */
using System;
using System.DirectoryServices.AccountManagement;
using NLog;
using PrintManager.Common;
namespace PrintManager.Net35.PMP8Import
{
    class PM80AdminRight
    {
        public string Account { get; set; }
        public string AccountDomain { get; set; }
        public bool UserFilter { get; set; }
        public bool ServerFilter { get; set; }
        public string Domain { get; set; }
        public string OU { get; set; }
        public string UserGroup { get; set; }
        public string Server { get; set; }
        public AdminLevel AdminLevel { get { return AdminLevel.Manager; } }
        public UserPermissions AdminRightsFlags { get { return UserPermissions.All; } }
        public bool DomainRestrictionEnabled { get { return UserFilter && !string.IsNullOrEmpty(Domain); } }
        /// <summary>
        /// For example, UserFilter true and Domain "a,,b" give {"a","b"}, while "a, b" keeps the
        /// space and gives "a" and " b". With UserFilter false the result is null even when Domain
        /// has text.
        /// </summary>
        public string[] RestrictedDomains { get { return DomainRestrictionEnabled ? Domain.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : null; } }

        public bool OURestrictionEnabled { get { return UserFilter && !string.IsNullOrEmpty(OU); } }
        public string[] RestrictedOUs { get { return OURestrictionEnabled ? OU.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : null; } }

        public bool GroupRestrictionEnabled { get { return UserFilter && !string.IsNullOrEmpty(UserGroup); } }
        public string[] RestrictedGroups { get { return GroupRestrictionEnabled ? UserGroup.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : null; } }

        /// <summary>
        /// Servers are gated by ServerFilter, while domains, OUs and groups share UserFilter.
        /// </summary>
        public bool ServerRestrictionEnabled { get { return ServerFilter && !string.IsNullOrEmpty(Server); } }
        public string[] RestrictedServers { get { return ServerRestrictionEnabled ? Server.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : null; } }
    }
}
