/*
 * Orders items by a key projected from each one, comparing the keys with a supplied comparer or
 * Comparer<TResult>.Default.
 */
using System;
using System.Collections.Generic;

namespace PrintManager.Common
{
	public class DynamicComparer<T,TResult> : IComparer<T>
	{
		readonly Func<T, TResult> _selector;
		readonly IComparer<TResult> _comparer;

		public DynamicComparer(Func<T, TResult> selector)
		{
			_selector = selector;
			_comparer = Comparer<TResult>.Default;
		}

		public DynamicComparer(Func<T, TResult> selector, IComparer<TResult> comparer)
		{
			_selector = selector;
			_comparer = comparer;
		}


		/// <summary>
		/// Runs the selector on both arguments on every call, so a costly selector is paid twice
		/// per comparison during a sort.
		/// </summary>
		public int Compare(T x, T y)
		{
			var xResult = _selector(x);
			var yResult = _selector(y);

			return _comparer.Compare(xResult, yResult);
		}
	}
}
