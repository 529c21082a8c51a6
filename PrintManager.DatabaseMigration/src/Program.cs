/*
 * Command-line entry point that prepares the database through PMMigrationRunner.Create and then
 * upgrades or reverts it. The first argument picks the direction and the optional second gives a
 * target version. The process exit code carries the last result obtained.
 */
using System;

namespace PrintManager.DatabaseMigration
{
    class Program
    {
        static void Main(string[] args)
        {
            var runner = new PMMigrationRunner();

            string sMessage;
            PMMigrationRunner.DatabaseUpgradeResult ret = runner.Create(out sMessage);

            // Only a positive integer in the second argument counts as a target. Anything else
            // leaves 0, which means no target.
            int targetVersion = 0;

            if (args.Length > 1 && Int32.TryParse(args[1], out targetVersion) && targetVersion > 0)
            {
                Console.WriteLine(@"Target Version of {0}", targetVersion);
            }
            else
            {
                targetVersion = 0;
            }


            // With no arguments or -up, the upgrade runs only if creation succeeded, and a target
            // of 0 is passed as null. For example, "-up 900005" passes 900005, while "-up" alone
            // passes null.
            if ((args.Length == 0) || (string.CompareOrdinal(args[0], @"-up") == 0))
            {

                if (ret == PMMigrationRunner.DatabaseUpgradeResult.Success)
                {
                    ret = runner.Upgrade(out sMessage, (targetVersion == 0) ? (int?) null : targetVersion);

                    if (ret == PMMigrationRunner.DatabaseUpgradeResult.Success)
                    {
                        Console.WriteLine(@"Database Updated...");
                    }
                    else
                    {
                        Console.WriteLine(@"Database Updated failed, error code {0}, Message: {1}",ret,sMessage);
                    }
                }
            }
            else if (string.CompareOrdinal(args[0], @"-down") == 0 && targetVersion > 0)
            {
                // Reverting also needs a positive target of at least 900000. A "-down" with no
                // valid target is handled by the unsupported-command branch.
                if (targetVersion >= 900000)
                {
                    Exception ex = null;
                
                    if (ret == PMMigrationRunner.DatabaseUpgradeResult.Success)
                    {
                        if ((ret = runner.RevertTo(targetVersion, out ex)) == PMMigrationRunner.DatabaseUpgradeResult.Success)
                        {
                            Console.WriteLine(@"Database Reverted...");
                        }
                        else
                        {
                            Console.WriteLine(@"Database Reversion failed, error code {0}, Message: {1}", ret, ex == null ? "(null)" : ex.Message);
                        }
                    }
                }
                else
                {
                    Console.WriteLine(@"Can't downgrade below base version 900000");
                }
            }
            else
            {
                Console.WriteLine(@"Unsupported command line, use up or down");
            }

            // sMessage still holds Create's message unless an upgrade ran and replaced it.
            if (!String.IsNullOrEmpty(sMessage))
            {
                Console.WriteLine(sMessage);
            }

            // The process exit code is the numeric result code; Success is also returned for an
            // unsupported command line when creation succeeded.
            Environment.Exit((int)ret);
        }
    }
}
