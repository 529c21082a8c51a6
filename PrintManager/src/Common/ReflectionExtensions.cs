using System;
using System.Reflection;

namespace PrintManager.Common
{
	public static class ReflectionExtensions
	{
		/// <summary>
		/// Gets a custom attribute applied to a member
		/// </summary>
		/// <typeparam name="T">The type of attribute to check for</typeparam>
		/// <param name="member">The member to check */</param>
		/// <param name="inherit">Whether or not to check the inheritance chain</param>
		/// <returns>An attribute of the specified type, if it is applied; otherwise null</returns>
		public static T GetAttribute<T>(this MemberInfo member, bool inherit = false) where T : Attribute
		{
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			// Attribute.GetCustomAttribute throws AmbiguousMatchException when more than one
			// attribute of type T is applied; multi-use attributes need GetAttributes.
			return (T)Attribute.GetCustomAttribute(member, typeof(T), inherit);
		}

		/// <summary>
		/// Gets all custom attribute applied to a member
		/// </summary>
		/// <typeparam name="T">The type of attribute to check for</typeparam>
		/// <param name="member">The member to check */</param>
		/// <param name="inherit">Whether or not to check the inheritance chain</param>
		/// <returns>An attribute of the specified type, if it is applied; otherwise null</returns>
		public static T[] GetAttributes<T>(this MemberInfo member, bool inherit = false) where T : Attribute
		{
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			// Returns an empty array rather than null when no attribute of type T is applied.
			return (T[])Attribute.GetCustomAttributes(member, typeof(T), inherit);
		}
	}
}
