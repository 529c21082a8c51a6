/*
 * Holds one page of results with its page number, page size and total row count, as an untyped
 * sequence or as a typed PagedData<T>.
 */
using System.Collections.Generic;

namespace PrintManager.Api.Models
{
    public class PagedData : IPagedData
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int TotalRows { get; set; }
        public System.Collections.IEnumerable Rows { get; set; }
    }

    public class PagedData<T> : IPagedData<T>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int TotalRows { get; set; }
        public IEnumerable<T> Rows { get; set; }
    }
}
