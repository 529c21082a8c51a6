/*
 * Converts loosely typed values, such as database column values, to a requested type. Convert<T>
 * deals with null, DBNull and values already of type T itself, and passes everything else to
 * ChangeType. ChangeType unwraps Nullable<T>, adds enum, Guid and numeric-string Boolean rules,
 * then falls back to System.Convert.ChangeType.
 */
using System;

namespace PrintManager
{
    public static class Converter
    {
        static readonly Type guidType = typeof(Guid);

        public static T Convert<T>(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            return (T)ChangeType(value, typeof(T));
        }

        /// <summary>
        /// The default replaces only null or DBNull; a value that cannot be converted still throws
        /// from ChangeType.
        /// </summary>
        public static T Convert<T>(object value, T defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            if (value is T)
            {
                return (T)value;
            }
            return (T)ChangeType(value, typeof(T));
        }

        public static object ChangeType(object value, Type conversionType)
        {
            Type underlying = Nullable.GetUnderlyingType(conversionType);
            if (underlying != null)
            {
                if (value == null || value == DBNull.Value)
                {
                    return null;
                }
                conversionType = underlying;
            }

            // Strings are parsed by member name, ignoring case. Other values are first converted
            // to the enum's underlying integer type, so a long 2 becomes int 2 and then the member
            // whose value is 2.
            if (conversionType.IsEnum)
            {
                if (value is String)
                {
                    return Enum.Parse(conversionType, (String)value, true);
                }
                value = System.Convert.ChangeType(value, Enum.GetUnderlyingType(conversionType));
                return Enum.ToObject(conversionType, value);
            }

            if (conversionType == guidType && value is String)
            {
                return new Guid((String)value);
            }

            // A numeric string reaches Boolean as an integer, so "1" becomes true and "0" false; a
            // string such as "True" skips this step and is parsed by System.Convert.
            int intValue;
            if (conversionType == typeof(Boolean) && (value is String) && Int32.TryParse((String)value, out intValue))
            {
                value = intValue;
            }
            return System.Convert.ChangeType(value, conversionType);
        }

        public static bool IsNullableType(this Type t, out Type underlyingType)
        {
            underlyingType = Nullable.GetUnderlyingType(t);
            return underlyingType != null;
        }
    }
}
