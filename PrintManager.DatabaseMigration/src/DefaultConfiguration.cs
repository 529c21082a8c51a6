/*
 * Resets the Configuration table to a fixed set of defaults in a FluentMigrator run that names the
 * DefaultConfiguration profile. Up empties the table and records the IsLorrobex result in
 * _DB_STATS. It then queues one insert per setting through SetConfiguration, grouped by
 * ConfigCategories. IsLorrobex reads the context that PMMigrationRunner.Migrate publishes; with no
 * context it returns false, so the else-branch values are used.
 */
using FluentMigrator;
using FluentMigrator.Builders.Execute;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration
{
    /// <summary>
    /// With a Profile attribute, FluentMigrator applies this class only in runs that name the
    /// DefaultConfiguration profile. As a ForwardOnlyMigration it has no Down step.
    /// </summary>
    [Migration(2)]
    [Profile("DefaultConfiguration")]
    public class DefaultConfiguration : ForwardOnlyMigration
    {
        public override void Up()
        {
       
            // Emptying the table first makes the inserts below rebuild it wholly from these
            // defaults. Every value stored before this run is discarded, including keys not listed
            // here.
            Delete.FromTable("Configuration").AllRows();  // delete current values based on (category,attribute) integrety 
            // When IsLorrobex is true, 1 is written to LORDAREN_Flag on every _DB_STATS row;
            // otherwise 2 is written. The same test picks the JM_ values at the end.
            Update.Table("_DB_STATS").Set(new { LORDAREN_Flag = this.IsLorrobex() ? 1 : 2 }).AllRows(); // set lorrobex to 1

            this.SetConfiguration("ADMIN_RIGHTS_AUTO_ADD", ConfigCategories.Service, 1);
            this.SetConfiguration("ADMIN_RIGHTS_PROMPT", ConfigCategories.Service, 0);
            this.SetConfiguration("PAGE_TOLLERENCE", ConfigCategories.Service, 1.0);
            this.SetConfiguration("AUTO_FIX_DIRECT_PRINT", ConfigCategories.Service, 1);
            this.SetConfiguration("XML_IMPORT_ANYTIME", ConfigCategories.Service, 1);
            this.SetConfiguration("XML_DESIGN_JET_POLL_TIMER", ConfigCategories.Service, 60);

            this.SetConfiguration("GROUP_PRIORITY_OPTION", ConfigCategories.Agent, 3);
            this.SetConfiguration("GROUP_EXCLUDE_UNLIMITED", ConfigCategories.Agent, 1);
            this.SetConfiguration("STARTING_BALANCE_SOURCE", ConfigCategories.Agent, 1);
            this.SetConfiguration("USER_REFRESH_ENABLED", ConfigCategories.Agent, 1);
            this.SetConfiguration("GROUP_CHANGE_OPTION", ConfigCategories.Agent, 1);
            this.SetConfiguration("USE_SERVER_AS_PRIMARY", ConfigCategories.Service, 1);
            this.SetConfiguration("PAUSED_JOB_CLEANUP_INTERVAL", ConfigCategories.Agent, 300000);

            this.SetConfiguration("PRINTER_NOTIFY_ENABLED", ConfigCategories.Server, 0);
            this.SetConfiguration("SERVER_NO_JOB", ConfigCategories.Server, 0);
            this.SetConfiguration("SERVER_ERROR_CONDITION", ConfigCategories.Server, 1);
            this.SetConfiguration("SERVER_NO_JOB_TIMER", ConfigCategories.Server, 240);

            // These rows get a null Data value, which GetConfigurationAsString reads back as its
            // caller's default.
            this.SetConfiguration("AD_FIELD_01", ConfigCategories.CustomUserFields, null);
            this.SetConfiguration("AD_FIELD_02", ConfigCategories.CustomUserFields, null);
            this.SetConfiguration("AD_FIELD_03", ConfigCategories.CustomUserFields, null);
            this.SetConfiguration("AD_FIELD_04", ConfigCategories.CustomUserFields, null);
            this.SetConfiguration("AD_FIELD_05", ConfigCategories.CustomUserFields, null);

            this.SetConfiguration("AD_FIELD_NAME_01", ConfigCategories.CustomUserFieldNames, null);
            this.SetConfiguration("AD_FIELD_NAME_02", ConfigCategories.CustomUserFieldNames, null);
            this.SetConfiguration("AD_FIELD_NAME_03", ConfigCategories.CustomUserFieldNames, null);
            this.SetConfiguration("AD_FIELD_NAME_04", ConfigCategories.CustomUserFieldNames, null);
            this.SetConfiguration("AD_FIELD_NAME_05", ConfigCategories.CustomUserFieldNames, null);

            // Both branches insert the same three keys, so they always exist. With IsLorrobex,
            // JM_OEM_ENABLED is 2 and both exclusion flags are 1; otherwise they are 1 and 0.
            if (this.IsLorrobex())
            {
                this.SetConfiguration("JM_EXCLUDE_DESIGNJET_QUEUES", ConfigCategories.Service, 1);
                this.SetConfiguration("JM_OEM_ENABLED", ConfigCategories.Service, 2);     // add Config value        
                this.SetConfiguration("JM_EXCLUDE_PULL_PRINT_QUEUES", ConfigCategories.Service, 1);   // add Config value        

            }
            else
            {
                this.SetConfiguration("JM_EXCLUDE_DESIGNJET_QUEUES", ConfigCategories.Service, 0);
                this.SetConfiguration("JM_OEM_ENABLED", ConfigCategories.Service, 1);     // add Config value        
                this.SetConfiguration("JM_EXCLUDE_PULL_PRINT_QUEUES", ConfigCategories.Service, 0);   // add Config value        
            }
        }
      
    }
}
