namespace PrintManager.Api.Models
{
    /// <summary>
    /// One page of a result: Rows holds at most PageSize rows of TotalRows.
    /// </summary>
    public interface IPagedData
    {
        int Page { get; }
        int PageSize { get; }
        int TotalRows { get; }
        System.Collections.IEnumerable Rows { get; }
    }
}
