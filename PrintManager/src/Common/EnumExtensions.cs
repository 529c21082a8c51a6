using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrintManager.Common
{
	public static class EnumExtensions
	{

		/// <summary>
		/// Gets the description, if present, otherwise the plain string, for an enum
		/// </summary>
		/// <param name="enumValue"></param>
		/// <returns></returns>
		public static string GetDescription(this Enum enumValue)
		{
			// GetField returns null for values with no named member, such as combined flags or
			// undefined numbers; those show their plain string.
			var attributes = enumValue.GetType().GetField(enumValue.ToString())?.GetAttribute<DescriptionAttribute>(false);
			string description = null;
			if (attributes != null)
			{
				description = attributes.Description;
			}
			if (description == null)
			{
				description = enumValue.ToString();
			}

			return description;
		}

		/// <summary>

		/// Checks for the presence of a flag in the variable. Equivalent to .NET 4 Enum.HasFlags method.

		/// Example Enum flag:  [Flags()] foobar[x = 1, y = 2, z = 4] then  variable.HasFlag(Enumfoobar.z); if variable = 5, the result is true
		/// </summary>

		public static bool HasFlag(this Enum variable, Enum value)
		{
			// A null variable reports no flag rather than throwing; a null flag is treated as a
			// caller error.
			if (variable == null)
				return false;


			if (value == null)
				throw new ArgumentNullException("value");

			// Not as good as the .NET 4 version of this function, but should be good enough
			if (value.GetType() != variable.GetType())
			{
				throw new ArgumentException(string.Format(
					"Enumeration type mismatch. The flag is of type '{0}', was expecting '{1}'.",
					value.GetType(), variable.GetType()));
			}


			// Converting both sides to UInt64 lets any underlying type work; a zero-valued flag
			// always reports true.
			ulong num = Convert.ToUInt64(value);
			return ((Convert.ToUInt64(variable) & num) == num);

		}


		/// <summary>
		/// Breaks a flag set into its individual values. 
		/// Use the && operator to determine if a flag value is present or not:
		/// Example Enum flag:  [Flags()] Enumfoobar[x = 1, y = 2, z = 4] then given Enumfoobar => [X=3,Y=12,Z=15]
		/// x.GetFlags().Any(e=>e == Enumfoobar.Y)  ==> True
		/// x.GetFlags().Any(e=>e == Enumfoobar.z)  ==> False
		/// To remove all flags:
		/// x.GetFlags().ToList().ForEach(e => x.RemoveFlag((Enumfoobar)e));
		/// x == 0;
		/// </summary>
		public static IEnumerable<Enum> GetFlags(this Enum input)
		{
			// Yields every declared member whose bits are all set in input, including composite
			// members and any zero-valued member.
			foreach (Enum value in Enum.GetValues(input.GetType()))
				if (input.HasFlag(value))
					yield return value;
		}

		public static IEnumerable<T> GetValues<T>() where T : struct, IConvertible
		{
			// The struct and IConvertible constraints cannot limit T to enums, so this check
			// enforces it at run time.
			if (!typeof(T).IsEnum)
			{
				throw new ArgumentException("T not an Enum");
			}

			return Enum.GetValues(typeof(T)).Cast<T>();
		}

		public static T GetEnumAttribute<T>(Enum value) where T : DescriptionAttribute
		{
			// Searches inherited attributes, unlike GetDescription.
			return value.GetType().GetField(value.ToString())
				?.GetAttribute<T>(true);
		}


		/// <summary>
		/// Extension method to taking a string value and parse it as a string, returning a nullable enum.
		/// </summary>
		/// <typeparam name="T">Generic type param - necessary to parse back the correct enum</typeparam>
		/// <param name="valueToParse">The string item to be parsed into the enum.</param>
		/// <returns>Null or a valid enum</returns>
		public static Nullable<T> ParseToNullableEnum<T>(this string valueToParse) where T : struct
		{
			try
			{
				// Case-sensitive; null, empty or unknown names give null, while numeric strings
				// such as "42" parse even when no member has that value.
				return (T)Enum.Parse(typeof(T), valueToParse);
			}
			catch
			{
			}

			return null;
		}
	}
}
