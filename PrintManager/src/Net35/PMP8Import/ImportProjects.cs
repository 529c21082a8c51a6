/*
 * Resolves each imported project to a billing ID; a sub-project first inserts or fetches its
 * parent, built from the project name alone, because the parent's BillingID is needed to get the
 * sub-billing ID.
 */
using PrintManager.Repositories;

namespace PrintManager.Net35.PMP8Import
{
	public class ImportProjects: ImportCollection<PM80Project>
	{
		public ImportProjects(ImportRepository repo)
			: base(repo)
		{
		}

		protected override PM80Project LookupItem(PM80Project project)
		{
			if (project.IsSubProject)
			{
				project.Parent = Repository.Billings.InsertGetItem(new PM80Project(project.ProjectName, null, project.InProjectTable));
				project.BillingID = Repository.GetSubBillingID(project.SubProjectName, project.Parent.BillingID, project.InProjectTable);
			}
			else
			{
				project.BillingID = Repository.GetBillingID(project.ProjectName, project.InProjectTable);
			}
			return project;
		}
	}
}
