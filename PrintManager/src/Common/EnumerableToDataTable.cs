using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrintManager.Common
{
	/// <summary>
	/// Converting a list of classes to a DataTable. the classes must be POCOs, and the rows are represented in public properties on the class, by values.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public static class EnumerableToDataTable<T> where T : class
	{
		private static readonly Type type;
		private static readonly Net35.FastProperty[] properties;

		/// <summary>
		/// Runs once per closed type T, so the property list and compiled getters are built once
		/// and shared by every Convert call for that T.
		/// </summary>
		static EnumerableToDataTable()
		{
			type = typeof(T);
			properties = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
			                 .Select(p => new Net35.FastProperty(p)).ToArray();
		}

		public static DataTable Convert(IEnumerable<T> source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			var table = new DataTable(type.Name);
			foreach (var prop in properties)
			{
				var propType = Nullable.GetUnderlyingType(prop.Property.PropertyType) ?? prop.Property.PropertyType;
				table.Columns.Add(prop.Property.Name, propType);
			}

			// One buffer is reused for every row; Rows.Add copies the values into the new row, so
			// overwriting the buffer on the next pass leaves earlier rows unchanged.
			var values = new object[properties.Length];
			foreach (var item in source)
			{
				// Get value of all properties of T class item
				for (var i = 0; i < properties.Length; i++)
				{
					values[i] = properties[i].Get(item);
				}
                
				table.Rows.Add(values);
			}

			return table;
		}
	}
}
