/*
 * Resolves each imported user's domain and then its user ID as the LookupItem step of the shared
 * import collection. Users found in the user quotas table, or whose domain is not builtin, get
 * that domain inserted or fetched. Users with a builtin domain who are outside user quotas get a
 * domain chosen by the UserWithoutDomainAction setting.
 */
using System;
using System.Linq;
using PrintManager.Repositories;

namespace PrintManager.Net35.PMP8Import
{
	public class ImportUsers: ImportCollection<PM80User>
	{
		public ImportUsers(ImportRepository repo)
			: base(repo)
		{

		}

		protected override PM80User LookupItem(PM80User user)
		{
			if (user.ExistsInUserQuotas)
			{
				user.Domain = Repository.Domains.InsertGetItem(user.Domain);

			}
			else if (user.Domain.IsBuiltin)
			{
				// If the setting matches no case, Domain stays the builtin one and still has to
				// pass the DomainID check below.
				switch (PMPLegacyRepository.Settings.UserWithoutDomainAction)
				{
					case PMP8ImportSettings.NoDomainOption.ImportAsWorkgroup:
						user.Domain = Repository.Domains.GetWorkGroupDomain();
						break;
					case PMP8ImportSettings.NoDomainOption.ImportAsDomain:
						user.Domain = Repository.Domains.GetLocalDomain() ?? Repository.Domains.GetWorkGroupDomain();
						break;
					case PMP8ImportSettings.NoDomainOption.LookupWithDomainFallback:
						// Tries only reachable AD domains where the user exists, taking the first
						// match, then the local domain, then the workgroup domain.
						user.Domain = (Repository.Domains.ADDomains.Where(dom => dom.Reachable && dom.DoesUserExist(user.UserName)).FirstOrDefault())
														?? Repository.Domains.GetLocalDomain()
														?? Repository.Domains.GetWorkGroupDomain();
						break;
					case PMP8ImportSettings.NoDomainOption.LookupWithWorkgroupFallBack:
						// Searches every non-builtin domain, with no reachability filter, and
						// falls straight back to the workgroup domain.
						user.Domain = (Repository.Domains.Where(dom => !dom.IsBuiltin && dom.DoesUserExist(user.UserName)).FirstOrDefault())
														?? Repository.Domains.GetWorkGroupDomain();
						break;
				}
			}
			else
			{
				user.Domain = Repository.Domains.InsertGetItem(user.Domain);
			}

			// A DomainID of 0 means no usable domain record, so this user is not imported.
			if (user.Domain == null || user.Domain.DomainID == 0)
			{
				throw new Exception(string.Format("Group or OU {0} cannot be added because Domain {1} could not be found or added.",user.UserName, user.Domain != null ? user.Domain.DomainName : null));
			}
			user.UserID = Repository.GetUserID(user.Domain.DomainID, user.UserName, user.ExistsInUserQuotas);
			return user;
		}
	}
}
