/*
 * Converts a legacy job log entry into the values for one row of the Jobs table, and optionally
 * one row of JobInkUsage. The constructor fixes page counts, job type and state from the source.
 * The other properties derive each column on read, some cached in nullable fields. Properties
 * tagged with the two marker attributes define the columns, and static properties reflect over
 * those tags once to build and cache the parameterized SQL; InsertQuery picks the ink variant when
 * any ink counter is positive. The caller assigns Service, User, Printer and the other references
 * after construction, and JobGUID needs Service whenever the source has no GUID.
 */
namespace PrintManager.Net35.PMP8Import {
	using PrintManager.Common;
	using PrintManager.Repositories;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;

	internal class PM90Job {

		/// <summary>
		/// Reflection tags: a property's name becomes both its column and its parameter name in the
		/// Jobs insert, or in the JobInkUsage insert and update for the second attribute.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public class InsertToJobs : Attribute { }
		[AttributeUsage(AttributeTargets.Property)]
		public class InsertToJobInkUsage : Attribute { }



		private Guid? _guid;
		private string _sourceHost;
		private DateTime? _timeSubmittedUTC;
		private bool? _importInkUsage;
		private static bool CreatedQueryStrings = false;
		/// <summary>
		/// Shared by all instances and built on first read; an empty value means not yet built.
		/// </summary>
		private static string _basicInsertQuery;
		private static string _inkUsageQuery;

		/// <summary>
		/// Counts are fixed here and exposed through private setters, so they can't drift from the
		/// source after construction.
		/// </summary>
		public PM90Job(PM80JobLogEntry source) {
			this.SourceJob = source;
			this.Copies = source.Copies;

			//Testing against PQQuant, you can get into serious trouble if you 
			//have jobs with color page counts and job counts doesnt reflect that.
			if(source.UsingDeepColor) {
				this.ColorPages = source.ColorPages;
				this.MonoPages = source.MonoPages;
				this.Pages = source.Pages;
				this.TotalPages = source.Pages * source.Copies;
				this.ContainsColor = source.ColorPages > 0;
			} else {
				//Old way, fallback.
				this.ColorPages = (source.Color ? source.Pages : 0);
				this.MonoPages = (source.Color ? 0 : source.Pages);
				this.Pages = source.Pages;
				this.TotalPages = source.Pages * source.Copies;
				this.ContainsColor = source.Color;
			}


			//Job Types
			switch(source.JobType) {
				case PM80JobLogEntry.JobTypes.Print:
					this.JobType = PrintManager.Common.JobType.Print;
					break;
				case PM80JobLogEntry.JobTypes.Copy:
					this.JobType = PrintManager.Common.JobType.Copy;
					break;
				case PM80JobLogEntry.JobTypes.Digital:
					this.JobType = PrintManager.Common.JobType.DigitalSend;
					break;
				case PM80JobLogEntry.JobTypes.OutgoingFax:
					this.JobType = PrintManager.Common.JobType.OutgoingFax;
					break;
				case PM80JobLogEntry.JobTypes.Scan:
					this.JobType = PrintManager.Common.JobType.Scan;
					break;
				case PM80JobLogEntry.JobTypes.Email:
					this.JobType = PrintManager.Common.JobType.Email;
					break;
				case PM80JobLogEntry.JobTypes.SendToFolder:
					this.JobType = PrintManager.Common.JobType.SendToFolder;
					break;
				case PM80JobLogEntry.JobTypes.IncomingFax:
					this.JobType = PrintManager.Common.JobType.IncomingFax;
					break;
				case PM80JobLogEntry.JobTypes.DesignJet:
					this.JobType = PrintManager.Common.JobType.DesignJet;
					break;
				case PM80JobLogEntry.JobTypes.PullPrint:
					this.JobType = PrintManager.Common.JobType.PullPrint;
					break;
				case PM80JobLogEntry.JobTypes.PushPrint:
					this.JobType = PrintManager.Common.JobType.PushPrint;
					break;
				case PM80JobLogEntry.JobTypes.DirectPrint:
					this.JobType = PrintManager.Common.JobType.DirectPrint;
					break;
				case PM80JobLogEntry.JobTypes.Unknown:
				default:
					this.JobType = PrintManager.Common.JobType.Unknown;
					break;
			}

			//Job States
			switch(source.PMPJobState) {
				case PM80JobLogEntry.JobStates.Print:
					this.State = JobState.Printed;
					break;
				
				case PM80JobLogEntry.JobStates.Delete:
				case PM80JobLogEntry.JobStates.Pending:
				case PM80JobLogEntry.JobStates.BadPassword:
				case PM80JobLogEntry.JobStates.VerifyPending:
					this.State = JobState.Pending;
					break;

				case PM80JobLogEntry.JobStates.Expired:
					this.State = JobState.Expired;
					break;

				case PM80JobLogEntry.JobStates.HeldForWebRelease:
					this.State = JobState.HoldForWebRelease;
					break;
				// A user delete maps to Deleted here.
				case PM80JobLogEntry.JobStates.UserDelete:
					this.State = JobState.Deleted;
					break;
				case PM80JobLogEntry.JobStates.WalkupCopy:
					this.State = JobState.Printed;

					//But modify the type!
					this.JobType = JobType.Copy;
					break;

				case PM80JobLogEntry.JobStates.Error:
				default:
					this.State = JobState.Unknown;
					break;
			}
		}



		public int JobID { get; set; }

		[InsertToJobs]
		public int? JOB_INFO_JobId {
			get {
				// A WinJobID of zero is written as NULL rather than 0.
				if(this.SourceJob.WinJobID == 0)
					return null;
				return SourceJob.WinJobID;
			}
		}

		//From PM 8: 
		/* GUID Structure
		 * [0-3] - ServiceID
		 * [4-5] - WinJobID
		 * [6-7] - Time Submitted (Year)
		 * [8] - Time Submitted (Month)
		 * [9] - Time Submitted (Day)
		 * [10] - Time Submitted (Hour)
		 * [11] - Time Submitted (Minutes)
		 * [12] - Time Submitted (Seconds)
		 * [13] - Unused
		 * [14] - ByteSize % 255
		 * [15] - RESERVED '1'
		 */

		/// Because we are importing straight to the PM 9 Database, in addition to thinking of ServiceID as the ServerID, 
		/// we have to be cautious about other aspects of the GUID.
		[InsertToJobs]
		public Guid JobGUID {
			get {
				// Built once and cached so every read, and the inserted row, carry the same GUID.
				if(!this._guid.HasValue) {
					if(this.SourceJob.GUID != null) {
						this._guid = this.SourceJob.GUID.Value;
					} else {
						// With no source GUID the bytes follow the layout above:
						// Service.DatabaseID, then WinJobID or else JobLogID % 65535 cast to
						// short, so 70000 becomes 4465 and 40000 wraps to -25536, then the UTC
						// submit time and ByteSize % 255 (1000 gives 235).
						this._guid = new Guid(
							Service.DatabaseID,
							//The below code has each ID (legacy jobinfo.id would have been WinJobID) produce a suedo-unique GUID
							// (Time submitted AND bytesize can still create duplicate guids)
							(short)(
							(this.JOB_INFO_JobId.HasValue && this.JOB_INFO_JobId.Value != 0) 
							    ? this.JOB_INFO_JobId.Value 
							    : this.SourceJob.JobLogID % 65535), 
							(short)this.TimeSubmittedUTC.Year,
							(byte)this.TimeSubmittedUTC.Month, (byte)this.TimeSubmittedUTC.Day, (byte)this.TimeSubmittedUTC.Hour,
							(byte)this.TimeSubmittedUTC.Minute, (byte)this.TimeSubmittedUTC.Second, 0, (byte)(this.ByteSize % 255), 1);
					}
				}

				return this._guid.Value;
			}
		}

		[InsertToJobs]
		public int? UserID { get { return (User != null && User.DatabaseID != 0) ? User.DatabaseID : (int?)null; } }

		[InsertToJobs]
		public int? PrimaryGroupID {
			get {
				// Exactly one of PrimaryGroupID and OrganizationalUnitID is filled, chosen by the
				// applied entry's type; a null entry or any other type leaves both NULL.
				return (AppliedGroupOU != null && AppliedGroupOU.Type == PM80GroupOU.LegacyGroupType.Group) ? AppliedGroupOU.GroupOUID : (int?)null;
			}
		}

		[InsertToJobs]
		public int? OrganizationalUnitID {
			get {
				return (AppliedGroupOU != null && AppliedGroupOU.Type == PM80GroupOU.LegacyGroupType.OrganizationalUnit) ? AppliedGroupOU.GroupOUID : (int?)null;
			}
		}

		///<summary>Always null, department has been removed, departments will be 
		///created like groups for the purpose of modifying this job after import</summary>
		[InsertToJobs]
		public int? DepartmentID { get { return null; } }

		[InsertToJobs]
		public int? PrinterID { get { return (Printer != null && Printer.DatabaseID != 0) ? Printer.DatabaseID : (int?)null; } }

		[InsertToJobs]
		public JobType JobType { get; private set; }

		[InsertToJobs]
		public int ByteSize { get { return SourceJob.JobSize; } }

		[InsertToJobs]
		public string SourceHost {
			get {
				// A null machine name becomes empty and a leading "\\" is stripped, so "\\WS12"
				// becomes "WS12"; an empty result is simply recomputed on the next read.
				if(string.IsNullOrEmpty(_sourceHost)) {
					_sourceHost = SourceJob.MachineName ?? "";

					if(_sourceHost.StartsWith(@"\\"))
						_sourceHost = _sourceHost.Substring(2);
				}

				return _sourceHost;
			}
		}

		[InsertToJobs]
		public string DocumentName { get { return SourceJob.DocumentName; } }

		[InsertToJobs]
		public DateTime TimeSubmittedUTC {
			get {
				// Converted once and cached so the column and the GUID's time bytes agree;
				// ToUniversalTime treats a Local or Unspecified value as local time and leaves a
				// Utc one as it is.
				if(!_timeSubmittedUTC.HasValue)
					_timeSubmittedUTC = SourceJob.TimeSubmitted.ToUniversalTime();
				return _timeSubmittedUTC.Value;
			}
		}

		[InsertToJobs]
		public int ColorPages { get; private set; }
		[InsertToJobs]
		public int MonoPages { get; private set; }
		[InsertToJobs]
		public int Pages { get; private set; }
		[InsertToJobs]
		public int Copies { get; private set; }
		[InsertToJobs]
		public int TotalPages { get; private set; }

		[InsertToJobs]
		public JobState State { get; private set; }

		[InsertToJobs]
		public bool Retracted { get { return false; } }

		[InsertToJobs]
		public int? PageSizeID { get { return (PageSize != null && PageSize.DatabaseID != 0) ? PageSize.DatabaseID : (int?)null; } }

		[InsertToJobs]
		public PrinterCostSettings CostMethod {
			get {
				// UseDefault_Unknown and any unlisted method fall back to PerPage; DesignJet maps
				// to ink-usage costing.
				switch(SourceJob.ChargeMethod) {
					case PM80JobLogEntry.ChargeMethods.UseDefault_Unknown:
					case PM80JobLogEntry.ChargeMethods.PerPage:
						return PrinterCostSettings.PerPage;
					case PM80JobLogEntry.ChargeMethods.PerLength:
						return PrinterCostSettings.Length;
					case PM80JobLogEntry.ChargeMethods.PerArea:
						return PrinterCostSettings.Area;
					case PM80JobLogEntry.ChargeMethods.DesignJet:
						return PrinterCostSettings.InkUsage;
					default:
						return PrinterCostSettings.PerPage;
				}
			}
		}

		[InsertToJobs]
		public double TotalCost { get { return SourceJob.JobCost; } }

		[InsertToJobs]
		public int? BillingID { get { return (Project != null && Project.DatabaseID != 0) ? Project.DatabaseID : (int?)null; } }

		[InsertToJobs]
		public BillableJob Billable { get { return SourceJob.Billable != PM80Project.LegacyBillableOption.Billable ? BillableJob.NonBillable : BillableJob.Billable; } }

		[InsertToJobs]
		public double Markup { get { return SourceJob.Markup; } }

		[InsertToJobs]
		public string Comments { get { return SourceJob.ProjectComments; } }

		[InsertToJobs]
		public bool ContainsColor { get; private set; }


		[InsertToJobs]
		public bool Duplex { get { return SourceJob.Duplex; } }

		[InsertToJobs]
		public int Economode { get { return 0; } }

		public bool ImportInkUsage {
			get {
				// Cached on first read; true when any single ink counter is positive, so a job
				// whose counters are all zero or negative takes the basic insert.
				if(_importInkUsage == null) {
					_importInkUsage = C > 0 || M > 0 || Y > 0 || G > 0
									|| pk > 0 || mk > 0 || LC > 0 || LM > 0
									|| LG > 0 || DG > 0 || R > 0 || GN > 0
									|| B > 0 || K > 0 || TotalInk > 0;
				}

				return _importInkUsage.Value;
			}
		}
		[InsertToJobInkUsage]
		public int C { get { return SourceJob.C; } }
		[InsertToJobInkUsage]
		public int M { get { return SourceJob.M; } }
		[InsertToJobInkUsage]
		public int Y { get { return SourceJob.Y; } }
		[InsertToJobInkUsage]
		public int G { get { return SourceJob.G; } }
		[InsertToJobInkUsage]
		public int pk { get { return SourceJob.pk; } }
		[InsertToJobInkUsage]
		public int mk { get { return SourceJob.mk; } }
		[InsertToJobInkUsage]
		public int LM { get { return SourceJob.LM; } }
		[InsertToJobInkUsage]
		public int LC { get { return SourceJob.LC; } }
		[InsertToJobInkUsage]
		public int LG { get { return SourceJob.LG; } }
		[InsertToJobInkUsage]
		public int DG { get { return SourceJob.DG; } }
		[InsertToJobInkUsage]
		public int R { get { return SourceJob.R; } }
		[InsertToJobInkUsage]
		public int GN { get { return SourceJob.GN; } }
		[InsertToJobInkUsage]
		public int B { get { return SourceJob.B; } }
		[InsertToJobInkUsage]
		public int K { get { return SourceJob.K; } }
		[InsertToJobInkUsage]
		public int TotalInk { get { return SourceJob.TotalInk; } }


		public static string BasicInsertQuery {
			get {
				// Column and value lists come from the same ordered field list, so each column
				// lines up with its parameter whatever order reflection returns; the trailing
				// SELECT hands back the new identity as an int.
				if(string.IsNullOrEmpty(_basicInsertQuery)) {
					var fields = new List<string>();

					foreach(var prop in typeof(PM90Job).GetProperties().Where(p => p.IsDefined(typeof(InsertToJobs), true))) {
						fields.Add(prop.Name);
					}

					if(fields.Count == 0) {
						throw new Exception("No fields available for insert.");
					}


					_basicInsertQuery = string.Format(@"
INSERT INTO [Jobs] ( {0} ) Values ( {1} ) 
SELECT CAST(SCOPE_IDENTITY() as int)
", string.Join(",", fields.Select(field => field.AsDatabaseField()).ToArray())
 , string.Join(",", fields.Select(field => field.AsDatabaseParameter()).ToArray()));
				}
				return _basicInsertQuery;
			}
		}


		public static string InkUsageInsertQuery {
			get {
				if(string.IsNullOrEmpty(_inkUsageQuery)) {
					var fields = new List<string>();

					// The Jobs part repeats the basic insert, but the identity goes into @NewJobID
					// so it can key the ink row.
					foreach(var prop in typeof(PM90Job).GetProperties()
						.Where(p => p.IsDefined(typeof(InsertToJobs), true))) {
						fields.Add(prop.Name);
					}

					var inkFields = new List<string>();
					foreach(var prop in typeof(PM90Job).GetProperties()
						.Where(p => p.IsDefined(typeof(InsertToJobInkUsage), true))) {
						inkFields.Add(prop.Name);
					}

					if(inkFields.Count == 0) {
						throw new Exception("No fields available for insert of advanced ink usage fields");
					}

					// The ink row is written only when @NewJobID is nonzero; it is inserted, or
					// the existing row for that JobID is updated, and the batch ends by selecting
					// @NewJobID.
					_inkUsageQuery = $@"
    Declare @NewJobID int Set @NewJobID = 0
    INSERT INTO [Jobs] ( {string.Join(",", fields.Select(field => field.AsDatabaseField()).ToArray())} ) Values ( {
	    string.Join(",", fields.Select(field => field.AsDatabaseParameter()).ToArray())
	} ) 
    Set @NewJobID = SCOPE_IDENTITY();

    if(@NewJobID != 0) BEGIN

	    if( not exists(Select NULL From JobInkUsage WHERE JobID=@NewJobID)) BEGIN

	    INSERT INTO [JobInkUsage] ([JobID],{string.Join(",", inkFields.Select(inkField => inkField.AsDatabaseField()).ToArray())})
		     VALUES (@NewJobID,{string.Join(",", inkFields.Select(inkField => inkField.AsDatabaseParameter()).ToArray())})

	    END else BEGIN

	    UPDATE [JobInkUsage] SET {string.Join(",", inkFields.Select(inkField => inkField.AsDatabaseUpdate()).ToArray())}
        WHERE JobID=@NewJobID
	
	    END
    END

    Select @NewJobID;

    ";
				}

				return _inkUsageQuery;
			}
		}

		public string InsertQuery {
			get {
				// Evaluating this reads ImportInkUsage, which fixes the choice for this job; the
				// ink query also needs parameters for every ink field.
				return ImportInkUsage ? InkUsageInsertQuery : BasicInsertQuery;
			}
		}


		/// <summary>
		/// JobGUID reads Service.DatabaseID whenever the source job has no GUID, so Service must be
		/// set before that read; the other references may stay null and then give NULL columns.
		/// </summary>
		public PM80Server Service { get; set; }
		public PM80User User { get; set; }
		public PM80GroupOU AppliedGroupOU { get; set; }
		public PM80PrintQueue Printer { get; set; }
		public PM80PageSize PageSize { get; set; }
		public PM80Project Project { get; set; }

		public PM80JobLogEntry SourceJob { get; private set; }


	}
}
