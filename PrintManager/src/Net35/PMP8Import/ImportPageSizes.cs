/*
 * Page-size collection whose lookup fills PageSizeID from the repository, using the name and
 * orientation-adjusted dimensions, and returns the same object.
 */
using PrintManager.Repositories;

namespace PrintManager.Net35.PMP8Import
{
	public class ImportPageSizes : ImportCollection<PM80PageSize>
    {
		public ImportPageSizes(ImportRepository repo)
			: base(repo)
		{
		}

		protected override PM80PageSize LookupItem(PM80PageSize size)
		{
			size.PageSizeID = Repository.GetPageSizeID(size.Name, size.AdjustedWidth, size.AdjustedHeight);
			return size;
		}
    }
}
