/*
 * Copies a legacy installation into the new store. It reads each kind of record from
 * LegacyRepository and passes it through ImportRepository's InsertGetItem collections, which hand
 * back the stored item and its database ID. That ID is then written onto the legacy object before
 * its settings are saved. Domain, server and page-size caches are filled first; the bulk methods
 * then import billings, group/OUs, users, printers, configuration and jobs, and services are
 * stopped and restarted around the import. Progress goes out through Func<Progress,bool>
 * callbacks, where false ends a per-item loop early. Failure counters and error flags accumulate
 * on the instance and feed HasErrors.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using NLog;
using PrintManager.Common;
using PrintManager.Repositories;
using PrintManager.Net35.PMP8Import;

namespace PrintManager.Net35.PMP8Import
{
    public class PM80Import
    {
        /// <summary>
        /// Source of the legacy records, read through its Get methods.
        /// </summary>
        public PMPLegacyRepository LegacyRepository { get; private set; }
        /// <summary>
        /// Destination store, whose collections resolve each item to a database ID.
        /// </summary>
        public ImportRepository ImportRepository { get; private set; }

        /// <summary>
        /// Read from a static member of the repository type, so every importer instance sees the
        /// same settings.
        /// </summary>
        public PMP8ImportSettings Settings { get { return PMPLegacyRepository.Settings; } }
        /// <summary>
        /// Starts as a no-op that returns true, and ImportJobs attaches its caller's delegate only
        /// for the duration of that call. Nothing in this class reads the value it returns.
        /// </summary>
        public Func<Progress, bool> ImportUpdate = p => true;

        /// <summary>
        /// Set once the page-size cache is built, so later calls skip the rebuild unless refresh is
        /// passed.
        /// </summary>
        private bool _createdPageSizeCache;

        /// <summary>
        /// Set by ImportJobs and read by ImportJob and OnePercent to compute percentages and the
        /// finish estimate.
        /// </summary>
        private int jobsToImport;
        private DateTime? finishEstimate;
        private DateTime startTime;

        /// <summary>
        /// Values for Progress.Phase. Each bulk method tags its reports with one of these, for
        /// example ImportBillings uses ImportClientSettings.
        /// </summary>
        public enum ImportPhase
        {
            DetectDatabaseAndInstallation,
            BuildDomainCache,
            BuildServerCache,
            BuildImportInformation,
            StoppingServices,
            ImportJobs,
            ImportClientSettings,
            ImportGroupOUSettings,
            ImportUserSettings,
            ImportPrinters,
            ImportGeneralSettings,
            BuildingResults,
            StartingServices
        }

        /// <summary>
        /// Start and Finish bracket a phase, and Processing is sent once per item.
        /// </summary>
        public enum PhaseStep
        {
            Start,
            Processing,
            Finish
        }

        /// <summary>
        /// ItemNumber is zero-based in the item import loops, which post-increment, but one-based
        /// in StopServices and StartServices, which pre-increment.
        /// </summary>
        public class Progress
        {
            public ImportPhase Phase;
            public PhaseStep Step;
            public int ItemNumber;
            public int ItemCount;
            public string ObjectName;

            /// <summary>
            /// Set only on job reports sent at whole-percent boundaries, and null on all others.
            /// </summary>
            public DateTime? FinishEstimate;
        }

        public PM80Import()
        {
            LegacyRepository = new PMPLegacyRepository();
            ImportRepository = new ImportRepository(null);
        }

        /// <summary>
        /// Sends a bare phase and step with no item data, and discards the callback's answer.
        /// </summary>
        private void ReportProgress( ImportPhase phase, PhaseStep step )
        {
            ImportUpdate( new Progress()
            {
                Phase = phase,
                Step = step
            } );
        }

        /// <summary>
        /// Brackets detection with Start and Finish reports and returns whatever the legacy
        /// repository reports.
        /// </summary>
        public bool DetectSettings()
        {
            ReportProgress(ImportPhase.DetectDatabaseAndInstallation, PhaseStep.Start );
            bool result = LegacyRepository.DetectPMP8Information();
            ReportProgress(ImportPhase.DetectDatabaseAndInstallation, PhaseStep.Finish );
            return result;
        }

        /// <summary>
        /// Seeds the domain cache with ".", then adds the legacy domain names, then adds the
        /// computer's own domain flagged as local. It returns the distinct count.
        /// MigrateAdminRights later looks up that local flag.
        /// </summary>
        public int PreCreateDomainCache()
        {
            string localDomain = null;
            try
            {
                IEnumerable<string> domains = LegacyRepository.GetDomains();
                ImportRepository.Domains.InsertGetItem(new PM80Domain("."));
                if (domains != null)
                {
                    // Only dotted names without slashes pass: "corp.example.com" is kept, while
                    // "CORP" and "CORP\\x" are dropped. Null or empty names are skipped.
                    foreach (string domain in domains.Where(x => !string.IsNullOrEmpty(x) && !x.Contains('/') && !x.Contains('\\') && x.Contains('.')))
                        ImportRepository.Domains.InsertGetItem(new PM80Domain(domain));
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                // Logs every native error in the collection, and code 468 sets HasCollationError.
                // The exception is rethrown afterwards, so the local-domain step does not run.
                if (e.Errors != null)
                {
                    for (int i = 0; i < e.Errors.Count; i++)
                    {
                        int errorCode = e.Errors[i].NativeError;
                        switch (errorCode)
                        {
                            case 468:
                                logger.Error("Collation mismatch on database, collation repair script required.  Full error: {0}", e.Message);
                                HasCollationError = true;
                                break;
                            default:
                                logger.Error("OldDBException caught with no error number and message: {0}", e.Message);
                                break;
                        }
                    }
                    // A bare throw keeps the original stack trace after all errors have been
                    // logged.
                    throw;
                }
                else
                {
                    // With no error collection the exception is logged and swallowed, and the
                    // method goes on to add the local domain.
                    logger.Error("OldDBException caught with no error number and message: {0}", e.Message);
                }
            }
            catch (Exception e)
            {
                logger.Error("Could not prebuild domain cache, error: {0}", e.Message);
                throw e;
            }

            // Failures here are only logged, so a computer outside a domain still gets a count
            // back.
            try
            {
                System.DirectoryServices.ActiveDirectory.Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain();
                if (domain != null)
                {
                    localDomain = domain.Name;
                    // The flag is set on the item InsertGetItem returns, which is the object the
                    // cache stores.
                    ImportRepository.Domains.InsertGetItem(new PM80Domain(localDomain)).IsLocalDomain = true;
                }
            }
            catch (ActiveDirectoryObjectNotFoundException)
            {
                logger.Error( "The local computer is not joined to a domain or the domain cannot be contacted." );
            }
            catch (Exception e)
            {
                logger.Error("Could not add local domain with error: {0}", e.Message);
            }

            return ImportRepository.Domains.DistinctCount;
        }

        public int PreCreateServerCache()
        {
            // Servers with a blank name are skipped, and each one stored is echoed to the console
            // with its new ID.
            foreach (PM80Server server in LegacyRepository.GetServers().Where(server => !string.IsNullOrEmpty(server.ServerName)))
            {
                var result = ImportRepository.PrintServers.InsertGetItem(server);
                if (result != null)
                {
                    Console.WriteLine("{0}: Installed with features {1} and inserted to new database with ID: {2}",
                        result.ServerName, result.Features, result.DatabaseID);
                }
            }
            return ImportRepository.PrintServers.DistinctCount;
        }

        /// <summary>
        /// Inserts each legacy page size, copies the new ID back onto it, then saves its details.
        /// It does this only on the first call or when refresh is true, and it always returns the
        /// current distinct count.
        /// </summary>
        public int CreatePageSizeTableCache(bool refresh)
        {
            if (!_createdPageSizeCache || refresh )
            {
                foreach (PM80PageSize size in LegacyRepository.GetDefinedPageSizes())
                {
                    // The ID must be assigned before UpdatePageSize so that the update targets the
                    // stored row.
                    size.PageSizeID = ImportRepository.PageSizes.InsertGetItem(size).DatabaseID;

                    ImportRepository.UpdatePageSize(size);
                }
                _createdPageSizeCache = true;
            }
            return ImportRepository.PageSizes.DistinctCount;
        }

        /// <summary>
        /// Import methods reset only their own Imported counter. Failed counters are never reset
        /// here, so they add up across repeated calls.
        /// </summary>
        public int ImportedUserCount { get; set; }
        public int FailedUserImportCount { get; set; }
        public int ImportedProjectCount { get; set; }
        public int FailedProjectImportCount { get; set; }
        public int ImportedGroupOUCount { get; set; }
        public int FailedGroupOUImportCount { get; set; }
        public int ImportedPrinterCount { get; set; }
        public int FailedPrinterImportCount { get; set; }
        public int ImportedJobCount { get; set; }
        public int FailedJobCount { get; set; }
        public bool ErrorsImportingGeneralSettings { get; set; }
        public bool HasCollationError { get; set; }
        public bool NeedAccessDriver { get; set; }
        /// <summary>
        /// True if any failure counter is positive or either error flag is set; NeedAccessDriver
        /// does not count.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return FailedJobCount > 0 || FailedPrinterImportCount > 0
                    || FailedProjectImportCount > 0 || FailedUserImportCount > 0 || FailedGroupOUImportCount > 0
                    || ErrorsImportingGeneralSettings || HasCollationError;
            }
        }

        /// <summary>
        /// One percent of the job total, floored and never below 1. For example, 250 jobs give 2
        /// and 50 jobs give 1, so every job counts as a boundary.
        /// </summary>
        private int OnePercent { get { return Math.Max(1, this.jobsToImport / 100); } }

        /// <summary>
        /// Resets the imported count, captures the total and start time, and hooks the caller's
        /// callback into ImportUpdate. The legacy repository then calls ImportJob once per job, and
        /// the results it produces are returned.
        /// </summary>
        public IEnumerable<PM80JobLogEntry.ImportResult> ImportJobs( Func<Progress, bool> progress )
        {
            ImportedJobCount = 0;
            jobsToImport = LegacyRepository.GetJobCount(false);
            finishEstimate = null;
            startTime = DateTime.Now;
            ImportUpdate += progress;
            var results = LegacyRepository.ImportJobs( ImportJob );
            ImportUpdate -= progress;
            return results;
        }

        /// <summary>
        /// Inserts each project, copies its BillingID back and saves its settings before reporting.
        /// The returned count covers successful projects, including the one whose report asked to
        /// stop.
        /// </summary>
        public int ImportBillings( Func<Progress,bool> progress )
        {
            var projects = LegacyRepository.GetProjects();
            int total = projects.Count();
            int progressed = 0;

            foreach (PM80Project project in projects)
            {
                try
                {
                    project.BillingID = ImportRepository.Billings.InsertGetItem(project).DatabaseID;
                    ImportRepository.UpdateProjectSettings(project);

                    // A project that throws is not reported and does not advance progressed, so
                    // ItemNumber only counts successes.
                    if (!progress(new Progress()
                        {
                            ItemCount = total,
                            ItemNumber = progressed++,
                            Phase = ImportPhase.ImportClientSettings,
                            ObjectName = project.FullProjectName,
                            Step = PhaseStep.Processing
                        }))
                        break;
                }
                catch (Exception e)
                {
                    // A failure is logged and counted, and the loop moves on to the next project.
                    FailedProjectImportCount++;
                    logger.Error("Failure to import billing {0} with error: {1}", project.FullProjectName, e.Message);
                }
            }
            return progressed;
        }

        /// <summary>
        /// Same pattern as ImportBillings: the new GroupOUID is written back before the settings
        /// update. ImportedGroupOUCount serves both as the zero-based ItemNumber and as the result.
        /// </summary>
        public int ImportGroupOUs( Func<Progress, bool> progress )
        {
            var groupous = LegacyRepository.GetGroupOUs();
            int totalGroupOU = groupous.Count();
            ImportedGroupOUCount = 0;
            foreach (PM80GroupOU gou in groupous)
            {
                try
                {
                    gou.GroupOUID = ImportRepository.GroupOUs.InsertGetItem(gou).DatabaseID;
                    ImportRepository.UpdateGroupOUSettings(gou);
                    if (!progress(new Progress()
                        {
                            ItemCount = totalGroupOU,
                            ItemNumber = ImportedGroupOUCount++,
                            Phase = ImportPhase.ImportGroupOUSettings,
                            ObjectName = gou.FullyQualifiedName,
                            Step = PhaseStep.Processing
                        }))
                        break;
                }
                catch (Exception e)
                {
                    FailedGroupOUImportCount++;
                    logger.Error("Failure to import group/ou settings {0} with error: {1}", gou.FullyQualifiedName, e.Message );
                }
            }
            return ImportedGroupOUCount;
        }

        /// <summary>
        /// Same pattern for users: UserID is written back before UpdateUserSettings, and
        /// ImportedUserCount is both the item index and the result.
        /// </summary>
        public int ImportUsers( Func<Progress,bool> progress )
        {
            var users = LegacyRepository.GetUsers();
            int totalUsers = users.Count();
            ImportedUserCount = 0;
            foreach( PM80User user in users)
            {
                try
                {
                    user.UserID = ImportRepository.Users.InsertGetItem(user).DatabaseID;
                    ImportRepository.UpdateUserSettings(user);
                    if (!progress(new Progress()
                        {
                            ItemCount = totalUsers,
                            ItemNumber = ImportedUserCount++,
                            Phase = ImportPhase.ImportUserSettings,
                            ObjectName = user.FullyQualifiedName,
                            Step = PhaseStep.Processing
                        }))
                        break;
                }
                catch( Exception e )
                {
                    FailedUserImportCount++;
                    logger.Error("Failure to import user settings {0} with error: {1}", user.FullyQualifiedName, e.Message );
                }
            }
            return ImportedUserCount;
        }

        /// <summary>
        /// Three independent try blocks, so a failure in the general settings does not skip the
        /// restriction actions or the admin rights. Each failure only logs and sets
        /// ErrorsImportingGeneralSettings.
        /// </summary>
        public void ImportConfiguration()
        {
            try
            {
                // These settings are read only for installations flagged as this OEM variant.
                if (Settings.IsLorrobexOEM)
                {
                    string exclusions = LegacyRepository.GetConfigAsString("sGlobalExclude");
                    if (!string.IsNullOrEmpty(exclusions))
                    {
                        // Names are separated by semicolons, with empty pieces dropped: "A;;B"
                        // gives A and B.
                        string[] exclusionNames = exclusions.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        ImportRepository.SetPrinterExclusions(exclusionNames);
                    }

                    ImportRepository.SetConfiguration(ConfigCategories.Privacy, "PRIVACY_MASK_TITLES", LegacyRepository.GetConfigAsBool("bMaskJobTitles"));

                    var importConsole = LegacyRepository.GetConfigAsBool("nXMLImportTimerOption", BoolEnum.False);
                    if ( importConsole == BoolEnum.True )
                    {
                        // When the keys are missing, the window defaults to 22:00 today through
                        // 02:00 today.
                        DateTime start = LegacyRepository.GetConfigAsTime("sXMLImportTimerStart", new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 22, 0, 0));
                        DateTime end = LegacyRepository.GetConfigAsTime("sXMLImportTimerEnd", new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 2, 0, 0));
                        ImportRepository.EnableXMLImport( start, end);
                    }
                    // The poll interval defaults to 60 when the key is absent.
                    ImportRepository.SetConfiguration(ConfigCategories.Service, "XML_DESIGN_JET_POLL_TIMER", LegacyRepository.GetConfigAsInt("nDesignJetPollInterval", 60));
                }

                if (LegacyRepository.GetConfigAsBool("bAllowNegativeBalance") == BoolEnum.True)
                {
                    ImportRepository.EnableNegativeBalance(true);
                }

                // A static field, so every PM80PrintQueue sees this timeout from here on; it
                // defaults to 900 when the key is absent.
                PM80PrintQueue.DefaultMessagingTimer = LegacyRepository.GetConfigAsInt("nClientModuleTimeout", 900);
                // Legacy action 2, the default, maps to Pending.
                var noClientState = TranslateActionState( LegacyRepository.GetConfigAsInt( "nAuthenticationDefaultAction", 2));
                ImportRepository.SetNoClientState( noClientState, PM80PrintQueue.DefaultMessagingTimer);

                // The same AD field name is stored both as the field and as its display name.
                string userQuotaField = LegacyRepository.GetConfigAsString("sUserQuotas.ADUserField01");
                if( !string.IsNullOrEmpty( userQuotaField ) )
                {
                    ImportRepository.SetConfiguration(ConfigCategories.CustomUserFields, "AD_FIELD_01", userQuotaField);
                    ImportRepository.SetConfiguration(ConfigCategories.CustomUserFieldNames, "AD_FIELD_NAME_01", userQuotaField);
                }
            }
            catch (Exception e)
            {
                logger.Error("Failure to importing general settings: {0}", e.Message);
                ErrorsImportingGeneralSettings = true;
            }

            try
            {
                // Each call reads an action code, defaulting to 2 and therefore Pending, plus a
                // popup text, and stores them as the default for that restriction. BlackAndWhite
                // reads its text from the copies key.
                MigrateRestrictionAction(RestrictionType.PageCount, "nDenyPagesAction", "sDenyPagesPopupText");
                MigrateRestrictionAction(RestrictionType.JobSize, "nFileSizeAction", "sFileSizePopupText");
                MigrateRestrictionAction(RestrictionType.Title, "nFileNameAction", "sFileNamePopupText");
                MigrateRestrictionAction(RestrictionType.Color, "nDenyColorAction", "sDenyColorPopupText");
                MigrateRestrictionAction(RestrictionType.BlackAndWhite, "nDenyBlackWhiteAction", "sDenyCopiesPopupText");
                MigrateRestrictionAction(RestrictionType.Duplicate, "nDenyDuplicateAction", "sDenyDuplicatePopupText");
                MigrateRestrictionAction(RestrictionType.DayTimes, "nDenyDayTimeAction", "sDenyDayTimePopupText");
                MigrateRestrictionAction(RestrictionType.Duplex, "nDenyDuplexAction", "sDenyDuplexPopupText");
                MigrateRestrictionAction(RestrictionType.JobCost, "nDenyJobCostAction", "sDenyJobCostPopupText");
                MigrateBalanceActions();
            }
            catch (Exception e)
            {
                logger.Error("Failure to import default restriction and balance actions with error: {0}", e.Message);
                ErrorsImportingGeneralSettings = true;
            }

            try
            {
                MigrateAdminRights();
            }
            catch (Exception e)
            {
                logger.Error("Failure to import admin rights with error: {0}", e.Message);
                ErrorsImportingGeneralSettings = true;
            }
        }

        /// <summary>
        /// Fills a blank account domain from the cache entry flagged as local, falling back to the
        /// workgroup entry, so PreCreateDomainCache must run first. If both lookups return null,
        /// reading DomainName throws, and ImportConfiguration logs it, sets the error flag and
        /// skips the remaining rights.
        /// </summary>
        private void MigrateAdminRights()
        {
            foreach (PM80AdminRight right in LegacyRepository.GetAdminRights())
            {
                if (string.IsNullOrEmpty(right.AccountDomain))
                {
                    PM80Domain localDomain = ImportRepository.Domains.GetLocalDomain()
                        ?? ImportRepository.Domains.GetWorkGroupDomain();
                    right.AccountDomain = localDomain.DomainName;
                }

                // The admin account is resolved or created through the user cache, and its UserID
                // is the key the rights are stored under.
                PM80User user = ImportRepository.Users.InsertGetItem(new PM80User(right.AccountDomain, right.Account, true));
                ImportRepository.SetUserAdminRights(user.UserID, right);
            }
        }

        /// <summary>
        /// A missing action code defaults to 2, which TranslateActionState maps to Pending.
        /// </summary>
        private void MigrateRestrictionAction(RestrictionType restriction, string actionAttr, string messageAttr)
        {
            JobState action = TranslateActionState(LegacyRepository.GetConfigAsInt(actionAttr, 2));
            string message = LegacyRepository.GetConfigAsString(messageAttr);
            ImportRepository.SetDefaultRestrictionAction(restriction, action, message);
        }

        private void MigrateBalanceActions()
        {
            // Both quota values fall back to 2, which maps to Pending, and thresholdPages falls
            // back to 10 when absent.
            JobState fileQuotaAction = TranslateActionState(LegacyRepository.GetConfigAsInt("nFileQuotaAction", 2));
            string fileQuotaMessage = LegacyRepository.GetConfigAsString("sFileQuotaPopupText");
            BoolEnum thresholdEnabled = LegacyRepository.GetConfigAsBool("bFileThreshholdPopupEnable");
            JobState fileThresholdAction = TranslateActionState(LegacyRepository.GetConfigAsInt("nFileQuotaAction", 2));
            string fileThresholdMessage = LegacyRepository.GetConfigAsString("sFileThreshholdPopupText");
            double thresholdPages = LegacyRepository.GetConfigAsDouble("nFileThreshholdPagesLeft", 10);

            ImportRepository.SetBalanceActions(fileQuotaAction, fileQuotaMessage, thresholdEnabled == BoolEnum.True, thresholdPages, fileThresholdMessage);
        }

        /// <summary>
        /// Unlisted legacy states map to def, which is Deleted unless the caller gives another.
        /// </summary>
        public JobState TranslateLegacyState( PM80JobLogEntry.JobStates state, JobState def = JobState.Deleted )
        {
            switch (state)
            {
                case PM80JobLogEntry.JobStates.Print: return JobState.Printed;
                // Pending and VerifyPending both become Pending, just as Delete and UserDelete
                // both become Deleted further down.
                case PM80JobLogEntry.JobStates.Pending:
                case PM80JobLogEntry.JobStates.VerifyPending: return JobState.Pending;
                case PM80JobLogEntry.JobStates.Delete: return JobState.Deleted;
                case PM80JobLogEntry.JobStates.Expired: return JobState.Expired;
                case PM80JobLogEntry.JobStates.HeldForWebRelease: return JobState.HoldForWebRelease;
                case PM80JobLogEntry.JobStates.UserDelete: return JobState.Deleted;
                default: return def;
            }
        }

        /// <summary>
        /// Legacy action codes 0 to 3; any other value maps to Deleted, the same as 0.
        /// </summary>
        public JobState TranslateActionState( int state)
        {
            switch (state)
            {
                case 0: return JobState.Deleted;
                case 1: return JobState.Removed;
                case 2: return JobState.Pending;
                case 3: return JobState.Printed;
                default: break;
            }
            return JobState.Deleted;
        }

        /// <summary>
        /// Looks up the default cost-profile and pull-print queue IDs once, then handles each
        /// printer in one of four ways. Designjet cost settings are written onto the default cost
        /// profile and default pull-print details onto the default pull queue, without inserting. A
        /// Jetmobile cost profile is inserted, saved and assigned to its model, and any other
        /// printer is inserted and saved.
        /// </summary>
        public int ImportPrinters(Func<Progress,bool> progress)
        {
            var printers = LegacyRepository.GetPrinters();
            int totalPrinters = printers.Count();
            ImportedPrinterCount = 0;

            // Stored as statics, so they stay set after this method returns and are shared by
            // every PM80PrintQueue.
            PM80PrintQueue.DefaultCostProfileID = ImportRepository.GetDefaultForPrinterType( PrinterType.CostProfile );
            PM80PrintQueue.DefaultPullPrintQueueID = ImportRepository.GetDefaultForPrinterType( PrinterType.PullPrint );

            foreach (var printer in printers)
            {
                try
                {
                    if( printer.IsDesignjetCostSettings )
                    {
                        printer.PrinterID = PM80PrintQueue.DefaultCostProfileID;

                        // update default design jet costing for this queue.
                        ImportRepository.SetDesignJetCosts( printer );
                    }
                    else if( printer.IsDefaultPullPrintQueue )
                    {
                        printer.PrinterID = PM80PrintQueue.DefaultPullPrintQueueID;

                        // save pull print details to the default pull print queue.
                        ImportRepository.UpdatePrinterSettings( printer );
                    }
                    else if (printer.IsJetmobileCostProfile)
                    {
                        printer.PrinterID = ImportRepository.PrintQueues.InsertGetItem(printer).DatabaseID;

                        ImportRepository.UpdatePrinterSettings(printer);

                        ImportRepository.SetCostProfileModelAssignment(printer);
                    }
                    else
                    {
                        printer.PrinterID = ImportRepository.PrintQueues.InsertGetItem(printer).DatabaseID;
                        ImportRepository.UpdatePrinterSettings(printer);
                    }
                    // Reported only after the printer's branch succeeds, and a false answer stops
                    // the loop with the remaining printers untouched.
                    if (!progress(new Progress()
                        {
                            ItemCount = totalPrinters,
                            ItemNumber = ImportedPrinterCount++,
                            Phase = ImportPhase.ImportPrinters,
                            ObjectName = printer.FullWindowsPath,
                            Step = PhaseStep.Processing
                        }))
                        break;
                } 
                catch( Exception e )
                {
                    FailedPrinterImportCount++;
                    logger.Error("Failure to import printer settings {0} with error: {1}", printer.FullWindowsPath, e.Message);
                }
            }
            return ImportedPrinterCount;
        }

        /// <summary>
        /// Called once per legacy job by LegacyRepository.ImportJobs. Each related server, user,
        /// group/OU, queue, page size and project is passed through InsertGetItem, so repeated
        /// names reuse one cached item. The group/OU and the project stay null when the job has
        /// none.
        /// </summary>
        private PM80JobLogEntry.ImportResult ImportJob( PM80JobLogEntry job )
        {
            Console.WriteLine("Importing Job {0}", job.JobLogID );

            var result = new PM90Job( job )
            {
                Service = ImportRepository.PrintServers.InsertGetItem(new PM80Server() { ServerName = job.PrintServer }),
                User = ImportRepository.Users.InsertGetItem(new PM80User(job.DomainName, job.UserName, job.UserQuotas_UserID != 0)),
                AppliedGroupOU = job.HasAppliedGroupOU ? ImportRepository.GroupOUs.InsertGetItem(PM80GroupOU.Create(job.AppliedGroup_OU_DomainPart, job.AppliedGroup_OU_MembershipPart, job.GroupQuotas_GroupID != 0, job.GroupQuotas_Type )) : null,
                Printer = ImportRepository.PrintQueues.InsertGetItem(new PM80PrintQueue(job.PrintServer, job.Printers_WindowsName, job.PrinterName, job.SerialNumber, job.ModelNumber, !string.IsNullOrEmpty(job.JobUUID), job.Printers_PrinterID != 0)),
                PageSize = ImportRepository.PageSizes.InsertGetItem(new PM80PageSize(job.PaperTypes_Name, job.Width, job.Height)),
                Project = job.HasBilling ? ImportRepository.Billings.InsertGetItem(new PM80Project(job.ProjectName, job.SubProjectName, job.Project_ProjectID != 0)) : null
            };

            // InsertJob returns 0 to signal that the job was not stored.
            var id = ImportRepository.InsertJob(result);
            // An estimate is sent when the number of jobs finished before this one is a nonzero
            // multiple of OnePercent. For example, with 1000 jobs OnePercent is 10, so estimates
            // go out at counts 10, 20 and 30.
            if( ( FailedJobCount + ImportedJobCount >= OnePercent ) && ( (FailedJobCount + ImportedJobCount)%OnePercent == 0 ) )
            {
                // At count 100 with OnePercent 10, percentDone is 10.
                int percentDone = (FailedJobCount + ImportedJobCount)/OnePercent;
                TimeSpan spentSoFar = DateTime.Now - startTime;

                int lowBound = 0;
                // Scales elapsed time to 100 percent; e.g. 30 s at 10 percent gives 300 s from
                // the start. Seconds are truncated to int before the multiply.
                int estimate = (int)spentSoFar.TotalSeconds * (100 - lowBound)/percentDone;
                // Stored as an absolute time measured from the start, and also kept in the field
                // for later reports.
                finishEstimate = startTime.AddSeconds(estimate);
                ImportUpdate(new Progress()
                {
                    ItemCount = jobsToImport,
                    ItemNumber = FailedJobCount + ImportedJobCount,
                    Phase = ImportPhase.ImportJobs,
                    Step = PhaseStep.Processing,
                    FinishEstimate = finishEstimate
                });
            }
            else
            {
                // Reports between boundaries carry no FinishEstimate.
                ImportUpdate(new Progress()
                {
                    ItemCount = jobsToImport,
                    ItemNumber = FailedJobCount + ImportedJobCount,
                    Phase = ImportPhase.ImportJobs,
                    Step= PhaseStep.Processing
                });
            }
            // The counters change only after reporting, so the ItemNumber above is the count of
            // jobs finished before this one.
            if (id == 0 )
                ++FailedJobCount;
            else
                ++ImportedJobCount;

            // FailedJob carries the original entry only when the insert failed.
            return new PM80JobLogEntry.ImportResult()
            {
                JobLogID = job.JobLogID,
                NewJobID = id,
                FailedJob = (id == 0) ? job : null
            };
        }

        /// <summary>
        /// Gives an estimate range built from the server count plus a job-count term, and both
        /// outputs are 0 when the settings are not readable. For example, 4 servers give 1 and 2;
        /// an Access source with 25,000 jobs adds 3 and 5, for 4 and 7. A non-Access source with
        /// 500,000 jobs adds 3 and 7 instead.
        /// </summary>
        public void GetTimeEstimateRange( out double lowEstimate, out double highEstimate )
        {
            if (this.Settings.IsReadable)
            {
                lowEstimate = Math.Ceiling(ImportRepository.PrintServers.Count * 0.25);
                highEstimate = Math.Ceiling(ImportRepository.PrintServers.Count * 0.50);

                if (this.Settings.IsAccess)
                {
                    // Access sources use a job rate per ten thousand, while other sources use a
                    // rate per million.
                    lowEstimate += Math.Ceiling(this.LegacyRepository.GetJobCount(false) / 1e4);
                    highEstimate += Math.Ceiling(this.LegacyRepository.GetJobCount(false) / 1e4 * 2);
                }
                else
                {
                    lowEstimate += Math.Ceiling(this.LegacyRepository.GetJobCount(false) / 1e6 * 6);
                    highEstimate += Math.Ceiling(this.LegacyRepository.GetJobCount(false) / 1e6 * 13);
                }
            }
            else
                lowEstimate = highEstimate = 0.0;
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Sends Start, then stops and disables each distinct server before reporting it with a
        /// one-based number. A false answer ends the loop, but that server has already been
        /// stopped. Finish is always sent, with the number stopped so far.
        /// </summary>
        public void StopServices(Func<PM80Import.Progress, bool> prog)
        {
            int total = ImportRepository.PrintServers.DistinctCount;
            int current = 0;
            prog(new PM80Import.Progress()
                {
                    Phase = ImportPhase.StoppingServices,
                    Step = PhaseStep.Start,
                    ItemNumber = current,
                    ItemCount = total
                });
            foreach( PM80Server server in ImportRepository.PrintServers.Distinct )
            {
                server.StopAndDisableService();
                if (!prog(new PM80Import.Progress()
                    {
                        Phase = ImportPhase.StoppingServices,
                        Step = PhaseStep.Processing,
                        ObjectName = server.Identifier,
                        ItemNumber = ++current,
                        ItemCount = total
                    }))
                    break;
            }
            prog(new PM80Import.Progress()
                {
                    Phase = ImportPhase.StoppingServices,
                    Step = PhaseStep.Finish,
                    ItemNumber = current,
                    ItemCount = total
                });
        }

        /// <summary>
        /// Restarts only the servers whose service was running, and marks each one active by its
        /// ServiceID after the restart. The list is a deferred Where query, so it is evaluated once
        /// by Count() and again by foreach.
        /// </summary>
        public void StartServices(Func<PM80Import.Progress, bool> prog)
        {
            var list = ImportRepository.PrintServers.Distinct.Where(server => server.HadRunningPM9Service);
            int total = list.Count();
            int current = 0;
            prog(new PM80Import.Progress()
            {
                Phase = ImportPhase.StartingServices,
                Step = PhaseStep.Start,
                ItemNumber = current,
                ItemCount = total
            });
            foreach (PM80Server server in list)
            {
                server.RestartService();
                this.ImportRepository.SetServiceAsActive(server.ServiceID);
                if (!prog(new PM80Import.Progress()
                {
                    Phase = ImportPhase.StartingServices,
                    Step = PhaseStep.Processing,
                    ObjectName = server.Identifier,
                    ItemNumber = ++current,
                    ItemCount = total
                }))
                    break;
            }
            // Sent even after a cancelled loop, carrying the number of servers restarted.
            prog(new PM80Import.Progress()
            {
                Phase = ImportPhase.StartingServices,
                Step = PhaseStep.Finish,
                ItemNumber = current,
                ItemCount = total
            });
        }
    }
}
