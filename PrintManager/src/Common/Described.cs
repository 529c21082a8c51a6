using System;

namespace PrintManager.Common
{
	/// <summary>
	/// Provide a way to get the friendly version of a type, usually an enum, including attributes [Description()]. 
	/// The 'struct' limited generic type just forces this to work on types; 
	/// I didn't really feel the need to bother with limiting types to Enum only, but I may put that in for personal quickness.
	/// </summary>
	/// <typeparam name="T">The Type that we're working with.</typeparam>
	public struct Described<T> where T : struct
	{
		/// <summary>
		/// Holds only the value; the description is looked up again on every ToString call.
		/// </summary>
		private T _value;

		public Described(T value)
		{
			_value = value;
		}

		public override string ToString()
		{
			try
			{
				var output = _value.ToString();
				// A value with no named field (combined flags such as "A, B", or a non-enum
				// struct) makes GetField return null; its plain string stays.
				var attributes = typeof(T).GetField(output)?.GetCustomAttributes(
					typeof(global::System.ComponentModel.DescriptionAttribute), false);
				// Only a single Description is used; otherwise the member name stays.
				if (attributes?.Length == 1)
				{
					output = ((global::System.ComponentModel.DescriptionAttribute)attributes[0]).Description;
				}

				return output;
			}
			catch
			{
				return "";
			}
		}

		public static implicit operator Described<T>(T value)
		{
			return new Described<T>(value);
		}

		public static implicit operator T(Described<T> value)
		{
			return value._value;
		}
	}
}
