using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace PrintManager.Common
{
	public static class Extensions
	{
		/// <summary>
		/// A missing key yields default(T); a present key is always passed to Converter.Convert,
		/// even when its stored value is null.
		/// </summary>
		public static T GetValue<T>(this IDictionary<string, object> dictionary, string key)
		{
			object objValue;
			if (!dictionary.TryGetValue(key, out objValue))
			{
				return default(T);
			}
			return Converter.Convert<T>(objValue);
		}

		/// <summary>
		/// defaultValue serves both for a missing key and as the fallback handed to the converter.
		/// </summary>
		public static T GetValue<T>(this IDictionary<string, object> dictionary, string key, T defaultValue)
		{
			object objValue;
			if (!dictionary.TryGetValue(key, out objValue))
			{
				return defaultValue;
			}
			return Converter.Convert<T>(objValue, defaultValue);
		}

		public static T GetValue<T>(this IDictionary<string, string> dictionary, string key, T defaultValue)
		{
			string strValue;
			if (!dictionary.TryGetValue(key, out strValue))
			{
				return defaultValue;
			}
			return Converter.Convert<T>(strValue, defaultValue);
		}

		/// <summary>
		/// NameValueCollection returns null for a missing key, which is treated as absent; an empty
		/// string is still converted.
		/// </summary>
		public static T GetValue<T>(this NameValueCollection collection, string key)
		{
			var strValue = collection[key];

			if (strValue == null)
			{
				return default(T);
			}

			return Converter.Convert<T>(strValue);
		}

		public static T GetValue<T>(this NameValueCollection collection, string key, T defaultValue)
		{
			var strValue = collection[key];

			if (strValue == null)
			{
				return defaultValue;
			}

			return Converter.Convert<T>(strValue, defaultValue);
		}

		/// <summary>
		/// Never overwrites: an existing value wins and is returned, so the caller always gets the
		/// value actually stored.
		/// </summary>
		public static T SafeAdd<T>(this IDictionary<string, T> dictionary, string key, T newValue)
		{
			T objValue;
			if (dictionary.TryGetValue(key, out objValue))
			{
				return objValue;
			}
			dictionary.Add(key, newValue);
			return newValue;
		}

		#region String Functions

		/// <summary>
		/// Determines whether the string contains the given value
		/// </summary>
		/// <param name="str">the source string</param>
		/// <param name="value">the substring to search for</param>
		/// <param name="comparisonType">the comparison type to use</param>
		/// <returns>String.IndexOf(value,comparisonType)>-1</returns>
		public static bool Contains(this string str, string value, StringComparison comparisonType)
		{
			// IndexOf returns 0 for an empty value, so an empty search string always counts as
			// contained; a null str throws.
			return str.IndexOf(value, comparisonType) > -1;
		}


		/// <summary>
		/// Returns the first character of the string, or \0 (NULL) if string is empty/null
		/// </summary>
		/// <param name="str">The source string object</param>
		/// <returns>A char, or NULL</returns>
		public static char FirstOrDefault(this string str)
		{
			return (!String.IsNullOrEmpty(str)) ? str[0] : '\0';
		}

		public static string ToLowerString(this bool value)
		{
			return value.ToString().ToLower();
		}


		/// <summary>
		/// Returns a new string with spaces inserted wherever the string contains a camel-cased word
		/// </summary>
		/// <param name="str">the string</param>
		/// <returns>A string with spaces inserted</returns>
		public static string SplitCamelCase(this string str)
		{
			// \B skips the first word: "PrinterQueueStatus" becomes "Printer Queue Status", and
			// "PDFFile" becomes "PDF File" because a capital run splits only before a capital
			// followed by lowercase.
			return Regex.Replace(str, @"(\B[A-Z][a-z]+)", " $1");
		}

		#endregion

		#region Any/In

		/// <summary>
		/// Determines whether a value exists in a list of values using the default equality comparer
		/// </summary>
		/// <typeparam name="T">The value type</typeparam>
		/// <param name="value">The value</param>
		/// <param name="values">The list of items to compare against</param>
		/// <returns>true if the item exists in the list; otherwise false</returns>
		public static bool In<T>(this T value, params T[] values)
		{
			return In(value, EqualityComparer<T>.Default, values);
		}

		/// <summary>
		/// Determines whether a value exists in a list of values using the default equality comparer
		/// </summary>
		/// <typeparam name="T">The value type</typeparam>
		/// <param name="value">The value</param>
		/// <param name="values">The list of items to compare against</param>
		/// <returns>true if the item exists in the list; otherwise false</returns>
		public static bool In<T>(this T value, IEnumerable<T> values)
		{
			return In(value, EqualityComparer<T>.Default, values);
		}

		/// <summary>
		/// Determines whether a value exists in a list of values using the specified equality comparer
		/// </summary>
		/// <typeparam name="T">The value type</typeparam>
		/// <param name="value">The value</param>
		/// <param name="comparer">The comparer used to determine equality</param>
		/// <param name="values">The list of items to compare against</param>
		/// <returns>true if the item exists in the list; otherwise false</returns>
		public static bool In<T>(this T value, IEqualityComparer<T> comparer, params T[] values)
		{
			return In(value, comparer, (IEnumerable<T>)values);
		}

		/// <summary>
		/// Determines whether a value exists in a list of values using the specified equality comparer
		/// </summary>
		/// <typeparam name="T">The value type</typeparam>
		/// <param name="value">The value</param>
		/// <param name="comparer">The comparer used to determine equality</param>
		/// <param name="values">The list of items to compare against</param>
		/// <returns>true if the item exists in the list; otherwise false</returns>
		public static bool In<T>(this T value, IEqualityComparer<T> comparer, IEnumerable<T> values)
		{
			// values is checked before comparer, so when both are null the exception names
			// "values".
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}

			if (comparer == null)
			{
				throw new ArgumentNullException("comparer");
			}

			foreach (var item in values)
			{
				if (comparer.Equals(item, value))
				{
					return true;
				}
			}

			return false;
		}


		#endregion

		/// <summary>
		/// ToString a nullable datetime with a custom format string
		/// </summary>
		/// <param name="value">the datetime</param>
		/// <param name="format">the format string</param>
		/// <returns>A string, or null</returns>
		public static string ToString(this DateTime? value, string format)
		{
			if (!value.HasValue)
			{
				return null;
			}
			return value.Value.ToString(format);
		}

		public static string ToOrdinalString(this int num)
		{
			// Zero and negatives are returned as plain numbers with no suffix.
			if (num <= 0) return num.ToString();

			// 11, 12 and 13 (also 111, 212 and so on) take "th" despite ending in 1, 2 or 3, so
			// this check must run before the last-digit switch.
			switch (num % 100)
			{
				case 11:
				case 12:
				case 13:
					return num + "th";
			}

			switch (num % 10)
			{
				case 1:
					return num + "st";
				case 2:
					return num + "nd";
				case 3:
					return num + "rd";
				default:
					return num + "th";
			}
		}

		public static DateTime EndOfDay(this DateTime value)
		{
			// Any time on a day gives 23:59:59.997 of that same day; the last 3 milliseconds of
			// the day fall after it.
			return value.Date.AddDays(1).AddMilliseconds(-3);
		}
	}
}
