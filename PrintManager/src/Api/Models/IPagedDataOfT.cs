using System.Collections.Generic;

namespace PrintManager.Api.Models
{
    /// <summary>
    /// One page of a result with typed rows.
    /// </summary>
    public interface IPagedData<T>
    {
        int Page { get; }
        int PageSize { get; }
        int TotalRows { get; }
        IEnumerable<T> Rows { get; }
    }
}
