/*
 * Resolves each imported group or OU to a database ID as the LookupItem step of the shared import
 * collection. It first fills in a missing type by asking the domain whether a group or OU of that
 * name exists, falling back to the import setting. It then inserts or fetches the domain record
 * and asks the repository for the GroupOUID.
 */
using System;
using PrintManager.Repositories;

namespace PrintManager.Net35.PMP8Import
{
	public class ImportGroupOUs: ImportCollection<PM80GroupOU>
	{
		public ImportGroupOUs(ImportRepository repo)
			: base(repo)
		{
		}


		protected override PM80GroupOU LookupItem(PM80GroupOU groupou)
		{
			// If neither lookup finds the name and the setting matches neither option, Type stays
			// null, and the GetGroupOUID call below then passes false for the OU flag, as for a
			// group.
			if (groupou.Type == null)
			{
				if (groupou.Domain.DoesGroupExist(groupou.GroupName))
				{
					groupou.Type = PM80GroupOU.LegacyGroupType.Group;
				}
				else if (groupou.Domain.DoesOUExist(groupou.GroupName))
				{
					groupou.Type=PM80GroupOU.LegacyGroupType.OrganizationalUnit;
				}
				else if(PMPLegacyRepository.Settings.GroupWithoutTypeAction == PMP8ImportSettings.UnknownGroupTypeOption.ImportAsGroup)
				{
					groupou.Type = PM80GroupOU.LegacyGroupType.Group;
				}
				else if (PMPLegacyRepository.Settings.GroupWithoutTypeAction == PMP8ImportSettings.UnknownGroupTypeOption.ImportAsOU)
				{
					groupou.Type = PM80GroupOU.LegacyGroupType.OrganizationalUnit;
				}
			}
			groupou.Domain = Repository.Domains.InsertGetItem(groupou.Domain);
			// A DomainID of 0 means the domain was neither found nor stored, so the item cannot be
			// linked and the import of it stops here.
			if (groupou.Domain == null || groupou.Domain.DomainID == 0)
			{
				throw new Exception(string.Format("Group or OU {0} cannot be added because Domain {1} could not be found or added.",groupou.GroupName, groupou.Domain != null ? groupou.Domain.DomainName : null));
			}
			// The last argument is the inverse of InGroupQuotas.
			groupou.GroupOUID = Repository.GetGroupOUID(groupou.Domain.DomainID, groupou.GroupName, groupou.Type == PM80GroupOU.LegacyGroupType.OrganizationalUnit, !groupou.InGroupQuotas);
			return groupou;
		}
	}
}
