/*
 * Extension methods that migrations use to manage Configuration rows and to read the context that
 * PMMigrationRunner.Migrate publishes. The Set, Copy, Delete and RemoveProcedure methods queue
 * expressions, which FluentMigrator runs in order. The GetConfigurationAs methods query at once on
 * a connection and transaction the caller supplies, as inside an Execute.WithConnection callback.
 * IsLorrobex, Catalog and Server fall back to false or null when ApplicationContext holds no
 * PMMigrationContext.
 */
using Dapper;
using FluentMigrator;
using PrintManager.Common;
using System;
using System.Data;
using System.Linq;

namespace PrintManager.DatabaseMigration
{
    internal static class MigrationExtensions
    {
        public static void SetConfiguration(this Migration mig, string Key, ConfigCategories Cat, object value)
        {
            // The category is stored as its integer value. A null value gives a row with no Data.
            mig.Insert.IntoTable("Configuration").Row(new { Category = (int)Cat, Attribute = Key, Data = value });
        }
        
        public static void CopyConfiguration(this Migration mig, string oldAttributeName, string newAttributeName, bool deleteOriginal)
        {
            mig.Execute.WithConnection((conn, tran) =>
            { 
                // Copies every row named oldAttributeName, in each category it appears, under the
                // new name. If any row already has the new name, in any category, nothing is
                // copied, so a rerun adds no duplicates.
                string Sql = @"
INSERT INTO [Configuration]
           ([Category],[Attribute],[Data])
     Select [Category],@newAttributeName,[Data]
     FROM [Configuration]
     WHERE Attribute=@oldAttributeName 
     AND not exists (Select NULL From [Configuration] WHERE Attribute=@newAttributeName )
";
                conn.Execute(Sql, new { oldAttributeName, newAttributeName }, tran);
            });

            // The delete is queued after the copy expression, so it runs once the rows have been
            // copied.
            if (deleteOriginal)
                DeleteConfiguration(mig, oldAttributeName);
        }
        
        public static string GetConfigurationAsString(this Migration mig, IDbConnection conn, IDbTransaction tran, string AttributeName, string defaultValue)
        {
            // Matches on Attribute alone and takes the first row returned. Null or empty Data
            // yields defaultValue.
            string sVal = conn.Query<string>("Select Data From Configuration WHERE Attribute = @AttributeName", new { AttributeName }, tran).FirstOrDefault();
            if (!string.IsNullOrEmpty(sVal)) return sVal;
            return defaultValue;
        }
        
        public static bool GetConfigurationAsBool(this Migration mig, IDbConnection conn, IDbTransaction tran, string AttributeName, bool defaultValue)
        {
            int iVal = 0;
            // Any non-zero integer reads as true. "2" gives true and "0" gives false; "yes", empty
            // Data or a missing row give defaultValue.
            if (int.TryParse(GetConfigurationAsString(mig, conn, tran, AttributeName, ""), out iVal)) return iVal != 0;
            return defaultValue;
        }
        
        public static int GetConfigurationAsInt(this Migration mig, IDbConnection conn, IDbTransaction tran, string AttributeName, int defaultValue)
        {
            int iVal = 0;
            // A stored "1.0" fails the integer parse and returns defaultValue, while
            // GetConfigurationAsDouble reads it as 1.0.
            if (int.TryParse(GetConfigurationAsString(mig, conn, tran, AttributeName, ""), out iVal)) return iVal;
            return defaultValue;
        }
        
        public static double GetConfigurationAsDouble(this Migration mig, IDbConnection conn, IDbTransaction tran, string AttributeName, double defaultValue)
        {
            double dVal = 0.0;

            if (double.TryParse(GetConfigurationAsString(mig, conn, tran, AttributeName, ""), out dVal)) return dVal;
            return defaultValue;
        }
        
        public static void DeleteConfiguration(this Migration mig, string attributeName)
        {
            // Removes the rows with this attribute in every category.
            mig.Delete.FromTable("Configuration").Row(new { Attribute = attributeName });
        }
        public static bool IsLorrobex(this Migration mig)
        {
            return PMMigrationRunner.ApplicationContext is PMMigrationRunner.PMMigrationContext context && context.OEM.IsJMOEM;
        }
        public static string Catalog(this Migration mig)
        {
            if (PMMigrationRunner.ApplicationContext is PMMigrationRunner.PMMigrationContext context)
                return context.Connection.Catalog;
            return null;
        }
        public static string Server(this Migration mig)
        {
            if (PMMigrationRunner.ApplicationContext is PMMigrationRunner.PMMigrationContext context)
                return context.Connection.Server;
            return null;
        }
        public static void RemoveProcedure(this Migration mig, string ProcName)
        {
            mig.Execute.WithConnection((conn, tran) =>
            {
                // Calls a stored procedure named RemoveProcedure, passing the name as procName,
                // inside the migration's transaction.
                conn.Execute("RemoveProcedure", new { procName = ProcName }, tran, null, commandType: CommandType.StoredProcedure);
            }); 
        }

    }
}
