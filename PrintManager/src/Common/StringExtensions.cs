using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PrintManager.Common
{
	public static  class StringExtensions
	{
		/// <summary>
		/// Checks the string to see if it's empty (null, or String.Empty) OR it's a valid email address.
		/// </summary>
		/// <param name="s">The string</param>
		/// <returns>TRUE if empty, otherwise FALSE if it's non-empty, and not a valid email address</returns>
		public static bool IsEmptyOrValidEmail(this string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return true;
			}
			return IsValidEmail(s);
		}

		/// <summary>
		/// Checks the string for being a valid email; FALSE for both empty and invalid
		/// </summary>
		/// <param name="s">The string</param>
		/// <returns>TRUE if valid, FALSE if empty or invalid</returns>
		public static bool IsValidEmail(this string s)
		{
			if (!string.IsNullOrEmpty(s))
			{
				// Case-insensitive. The domain needs a dot and a letters-only last part; dots may
				// not start the local part, end it or appear twice in a row. A new Regex is built
				// on each call.
				var regex = new Regex("^(?!\\.)(\"([^\"\\r\\\\]|\\\\[\"\\r\\\\])*\"|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\\.)\\.)*)(?<!\\.)@[a-z0-9][\\w\\.-]*[a-z0-9]\\.[a-z][a-z\\.]*[a-z]$", RegexOptions.IgnoreCase);
				return regex.IsMatch(s);
			}
			return false;
		}

		/// <summary>
		/// Returns the string if it's a valid email; null otherwise
		/// </summary>
		/// <param name="s">The string</param>
		/// <returns>The string if valid, otherwise null</returns>
		public static string GetAsValidEmail(this string s)
		{
			if (!string.IsNullOrEmpty(s) && s.IsValidEmail())
			{
				return s;
			}
			return null;
		}


		/// <summary>
		/// Returns True if the string length is at minimum provided
		/// </summary>
		/// <param name="s">The string</param>
		/// <param name="length">the test string length</param>
		/// <param name="orIsEmpty">If T, returns True if string is null or zero-length</param>
		/// <returns>True if the string length is greater than or equal to the length passed in; otherwise false, unless the string is empty & that value is set to true</returns>
		public static bool MeetsMinLength(this string s, int length, bool orIsEmpty = false)
		{
			// Non-empty strings are checked by length; null or "" returns orIsEmpty whatever
			// length is, so "" with length 0 gives false by default.
			return !string.IsNullOrEmpty(s) ? s.Length >= length : orIsEmpty;
		}


		/// <summary>
		/// Given a string, make a copy that's masked
		/// </summary>
		/// <param name="s">the string</param>
		/// <param name="ShowFirstChar">whether or not to show the first char if it's normally masked</param>
		/// <returns>A masked copy of the string</returns>
		public static string MaskedCopy(this string s, bool ShowFirstChar = true)
		{
			// A null s gives an empty builder and so returns "".
			StringBuilder builder = new StringBuilder(s);
			if (builder.Length > 0)
			{
				// Length is kept: "secret" becomes "s*****", or "******" when ShowFirstChar is
				// false.
				for (int i = ShowFirstChar ? 1 : 0; i < builder.Length; i++)
				{
					builder[i] = '*';
				}
			}
			return builder.ToString();
		}

		public static string AsDatabaseField(this string s)
		{
			return String.Format("[{0}]", s);
		}

		public static string AsDatabaseParameter(this string s)
		{
			return String.Format("@{0}", s);
		}

		public static string AsDatabaseUpdate(this string s)
		{
			// "Id" becomes "[Id] = @Id", pairing the column with a parameter of the same name.
			return String.Format("{0} = {1}", s.AsDatabaseField(), s.AsDatabaseParameter());
		}


		/// <summary>
		/// Switch for additional File methods: WithoutExtension will strip any dots. 
		/// Users will not like it.
		/// </summary>
		/// <param name="s">The string containing the file name, with or without extension</param>
		/// <returns>A trimmed file name</returns>
		public static string WithoutExtension(this string s)
		{
			// GetFileNameWithoutExtension also drops any directory part and only the last
			// extension: "a\b.tar.gz" gives "b.tar". A string with no dot is returned untouched,
			// directory included.
			if (s.Contains('.'))
			{
				return System.IO.Path.GetFileNameWithoutExtension(s);
			}
			return s;
		}




	}
}
