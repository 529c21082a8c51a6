using System.Collections.Generic;
using System.Data;

namespace PrintManager.Common
{
	/// <summary>
	/// Converting a list of classes to a DataTable. the classes must be POCOs, and the rows are represented in public properties on the class, by values.
	/// </summary>
	public static class EnumerableToDataTableExtensions
	{
		/// <summary>
		/// Extension form of EnumerableToDataTable&lt;T&gt;.Convert; a null source throws
		/// ArgumentNullException there.
		/// </summary>
		public static DataTable ToDataTable<T>(this IEnumerable<T> source) where T : class
		{
			return EnumerableToDataTable<T>.Convert(source);
		}
	}
}
