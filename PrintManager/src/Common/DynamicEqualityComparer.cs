/*
 * Treats two items as equal when keys projected from them are equal under the given or default
 * equality comparer, letting hash-based LINQ operators group objects by one member.
 */
using System;
using System.Collections.Generic;

namespace PrintManager.Common
{
	public class DynamicEqualityComparer<T, TResult> : IEqualityComparer<T>
	{
		readonly Func<T, TResult> _selector;
		readonly IEqualityComparer<TResult> _comparer;

		public DynamicEqualityComparer(Func<T, TResult> selector)
		{
			_selector = selector;
			_comparer = EqualityComparer<TResult>.Default;
		}

		public DynamicEqualityComparer(Func<T, TResult> selector, IEqualityComparer<TResult> comparer)
		{
			_selector = selector;
			_comparer = comparer;
		}


		public bool Equals(T x, T y)
		{
			var xResult = _selector(x);
			var yResult = _selector(y);

			return _comparer.Equals(xResult, yResult);
		}

		/// <summary>
		/// Hashes the same projected key that Equals compares, so items with equal keys land in the
		/// same bucket.
		/// </summary>
		public int GetHashCode(T obj)
		{
			return _comparer.GetHashCode(_selector(obj));
		}
	}
}
