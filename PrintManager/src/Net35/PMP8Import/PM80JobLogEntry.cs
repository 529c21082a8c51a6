/*
 * Carries one legacy job log row for import. The QueryFor attribute tags each property with the
 * sources, PMP, JM or both, that supply it. Derived properties parse JobUUID into a GUID, split
 * AppliedGroup_OU into domain and membership parts, and pick a domain name. ImportResult reports
 * the outcome for one job.
 */
using System;

namespace PrintManager.Net35.PMP8Import
{
	public class PM80JobLogEntry
	{
		/// <summary>
		/// Flags lets one property name both sources; PMP | JM has the value 3.
		/// </summary>
		[Flags]
		public enum QueryFlags
		{
			PMP=1,
			JM=2
		}
		
		/// <summary>
		/// Values are explicit and not contiguous, so renumbering a member would change which
		/// member an integer maps to.
		/// </summary>
		public enum JobTypes
		{
			Unknown=0,
			Print=1,
			Copy=10,
			Digital=11,
			OutgoingFax=15,
			Scan=16,
			Email=17,
			SendToFolder=18,
			IncomingFax=19,
			DesignJet=20,
			PullPrint=21,
			PushPrint=22,
			DirectPrint=23
		}

		public enum JobStates
		{
			Error=0,
			Print=1,
			Delete=2,
			Pause=3,
			Pending=4,
			UserDelete=5,
			NoUser=6,
			BadPassword=7,
			WalkupCopy=8,
			HeldForWebRelease=9,
			VerifyPending=10,
			Expired=11
		}

		/// <summary>
		/// Numbered implicitly from 0, UseDefault_Unknown = 0 up to DesignJet = 5; inserting a
		/// member shifts every later value.
		/// </summary>
		public enum ChargeMethods
		{
			UseDefault_Unknown,
			PerPage,
			PerArea,
			PerLength,
			PerSize,
			DesignJet
		}

		
		/// <summary>
		/// Carries no QueryFor attribute, unlike the properties below.
		/// </summary>
		public int DoNotQueryMe { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public int JobLogID { get; set; }

		[QueryFor(QueryFlags.JM)]
		public string JobUUID { get; set; }

		private Guid? _guid;
		public Guid? GUID
		{
			get
			{
				// Parsed on first read once JobUUID is non-empty; the parsed value is kept for
				// later reads.
				if (!_guid.HasValue && !string.IsNullOrEmpty(JobUUID))
				{
					try
					{
						_guid = new Guid(JobUUID);
					}
					catch (Exception)
					{
						// A JobUUID that does not parse is cleared, so later reads return null
						// without retrying; "not-a-guid" yields GUID null and JobUUID null.
						JobUUID = null;
					}
				}
				return _guid;
			}
		}

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public int WinJobID { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public JobTypes JobType { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public int JobSize { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string PrintServer { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string PrinterName { get; set; }
		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string UserName { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string AppliedGroup_OU { get; set; }
		
		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string MachineName { get; set; }
		
		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string DocumentName { get; set; }

		[QueryFor(QueryFlags.JM)]
		public string DeviceIP { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public DateTime TimeSubmitted { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int ColorPages { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int MonoPages { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public int Pages { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public int Copies { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public int TotalPages { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public JobStates PMPJobState { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public ChargeMethods ChargeMethod { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public double JobCost { get; set; }

		[QueryFor(QueryFlags.JM)]
		public string ModelNumber { get; set; }

		[QueryFor(QueryFlags.JM)]
		public string SerialNumber { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public string ProjectName { get; set; }

		[QueryFor(QueryFlags.PMP)]
		public string SubProjectName { get; set; }

		[QueryFor(QueryFlags.PMP)]
		public string ProjectComments { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public PM80Project.LegacyBillableOption Billable { get; set; }

		[QueryFor(QueryFlags.PMP)]
		public double Markup { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public bool Color { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public bool Duplex { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public double Width { get; set; }

		[QueryFor(QueryFlags.PMP | QueryFlags.JM)]
		public double Height { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int C { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int M { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int Y{ get; set; }

		[QueryFor(QueryFlags.JM)]
		public int G { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int pk { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int mk { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int LM { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int LC { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int LG { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int DG { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int R { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int GN { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int B { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int K { get; set; }

		[QueryFor(QueryFlags.JM)]
		public int TotalInk { get; set; }

	
		/// <summary>
		/// True when either the color or the mono page count is positive.
		/// </summary>
		public bool UsingDeepColor {get { return ColorPages > 0 || MonoPages > 0;}}
		
		#region Foreign Keys
		public string UserQuotas_DomainName { get; set; }
		public int UserQuotas_UserID { get; set; }
		public PM80GroupOU.LegacyGroupType? GroupQuotas_Type { get; set; }
		public int GroupQuotas_GroupID { get; set; }
		public string Printers_WindowsName { get; set; }
		public int Printers_PrinterID { get; set; }
		public string PaperTypes_Name { get; set; }
		public int Project_ProjectID { get; set; }

		#endregion

		/// <summary>
		/// Restricted to properties; Flags records which sources supply the tagged property.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public class QueryFor : Attribute
		{
			public QueryFlags Flags { get; private set; }
			
			public QueryFor(QueryFlags flags)
			{
				Flags = flags;
			}
		}

		/// <summary>
		/// True for any non-empty AppliedGroup_OU, even one that does not split into two parts.
		/// </summary>
		public bool HasAppliedGroupOU { get { return !string.IsNullOrEmpty(AppliedGroup_OU);} }
		
		private string _appliedGroup_OU_DomainPart;
		public string AppliedGroup_OU_DomainPart
		{
			get
			{
				ParseAppliedGroup();
				return _appliedGroup_OU_DomainPart;
			}
		}

		private string _appliedGroup_OU_MembershipPart;
		public string AppliedGroup_OU_MembershipPart
		{
			get
			{
				ParseAppliedGroup();
				return _appliedGroup_OU_MembershipPart;
			}
		}

		/// <summary>
		/// Runs once: a null membership part marks "not parsed yet", and every path sets both parts
		/// non-null, so later changes to AppliedGroup_OU are not seen.
		/// </summary>
		protected void ParseAppliedGroup()
		{
			if (_appliedGroup_OU_MembershipPart == null)
			{
				if (string.IsNullOrEmpty(AppliedGroup_OU))
				{
					_appliedGroup_OU_DomainPart = "";
					_appliedGroup_OU_MembershipPart = "";
					return;
				}
				// Empty entries are dropped, so a leading or doubled backslash does not create
				// blank parts; "CORP\Sales" gives domain "CORP" and membership "Sales", and
				// "CORP\Sales\X" keeps only the first two parts.
				string[] parts = AppliedGroup_OU.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts != null && parts.Length > 1)
				{
					_appliedGroup_OU_DomainPart = parts[0];
					_appliedGroup_OU_MembershipPart = parts[1];
					return;
				}
				// A value with no backslash, such as "Sales", leaves both parts empty.
				_appliedGroup_OU_DomainPart = "";
				_appliedGroup_OU_MembershipPart = "";
			}
		}

		public string DomainName
		{
			get
			{
				// Prefers UserQuotas_DomainName even if empty, then a non-empty domain part of the
				// applied group, else null; with no user quota domain and "CORP\Sales" the result
				// is "CORP".
				return UserQuotas_DomainName ?? (!string.IsNullOrEmpty(AppliedGroup_OU_DomainPart) ? AppliedGroup_OU_DomainPart : null);
			}
		}

		public bool HasBilling { get { return !string.IsNullOrEmpty(ProjectName); } }

		public class ImportResult
		{
			public int JobLogID { get; set; }
			public int NewJobID { get; set; }

			/// <summary>
			/// A NewJobID of 0 counts as failure.
			/// </summary>
			public bool Success { get { return NewJobID != 0; } }
			public PM80JobLogEntry FailedJob { get; set; }
		}
	}
}
