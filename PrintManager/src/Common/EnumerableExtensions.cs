/*
 * Adds key-based Distinct overloads, backed by DynamicEqualityComparer, and one-based paging over
 * any sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrintManager.Common
{
	public static class EnumerableExtensions
	{
		public static IEnumerable<TSource> Distinct<TSource, TResult>(this IEnumerable<TSource> source, System.Func<TSource, TResult> selector)
		{
			return source.Distinct(new DynamicEqualityComparer<TSource, TResult>(selector));
		}

		public static IEnumerable<TSource> Distinct<TSource, TResult>(this IEnumerable<TSource> source, System.Func<TSource, TResult> selector, IEqualityComparer<TResult> comparer)
		{
			return source.Distinct(new DynamicEqualityComparer<TSource, TResult>(selector, comparer));
		}

		/// <summary>
		/// Pages start at 1: pageSize 10 with currentPage 3 skips 20 and takes items 21 to 30; a
		/// page of 0 or less gives a negative skip, which Skip treats as none, so page 1 results.
		/// </summary>
		public static IEnumerable<T> Page<T>(this IEnumerable<T> sequence, int pageSize, int currentPage = 1)
		{
			return sequence.Skip((currentPage - 1) * pageSize).Take(pageSize);
		}
	}
}
