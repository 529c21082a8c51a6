using System;
using System.Data;
using Dapper;

namespace PrintManager.Common
{
	public static class DataExtensions
	{

		/// <summary>
		/// Take an IDbConnection and extend it by returning a DataTable (Thanks Dapper)
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="sql"></param>
		/// <param name="param"></param>
		/// <param name="transaction"></param>
		/// <param name="commandTimeout"></param>
		/// <param name="commandType"></param>
		/// <returns></returns>
		public static DataTable QueryDataTable(this IDbConnection conn, string sql, object param, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
		{
			if (conn == null)
				throw new ArgumentNullException("conn");

			// This creates copy of SqlMapper.Execute, but allows us to specifically handle the data reader
			using (var reader = SqlMapper.ExecuteReader(conn, sql, param, transaction, commandTimeout, commandType))
			{
				var dtable = new DataTable();
				// Load copies read-only flags from the reader's schema; clearing them lets callers
				// edit any cell of the returned table.
				dtable.Load(reader);
				foreach (var column in dtable.Columns)
				{
					((DataColumn)column).ReadOnly = false;
				}

				return dtable;
			}
		}
	}
}
