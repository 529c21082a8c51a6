/*
 * Holds one legacy project or sub-project row for import and maps its legacy status, billable
 * option, markup and password to the current settings. Its identity is FullProjectName, the
 * project name or "Project\Sub", which drives Equals and GetHashCode.
 */
using System;
using PrintManager.Crypt;

namespace PrintManager.Net35.PMP8Import
{
	public class PM80Project: ImportItem<PM80Project>
	{


		public enum LegacyBillableOption
		{
			NonBillable=0,
			Billable=1,
			UserChoice=2
		}

		public enum LegacyStatus
		{
			Inactive=0,
			Active=1
		}

		public override int DatabaseID { get { return BillingID; } }
		public override string Identifier{get { return FullProjectName; }}

		#region TABLE UserQuotas
		
		public string ProjectName { get; private set; }
		public int BillingID { get; set; }
		public string SubProjectName { get; private set; }
		/// <summary>
		/// An empty or null sub-project name marks a top-level project.
		/// </summary>
		public bool IsSubProject { get { return !string.IsNullOrEmpty(SubProjectName); } }
		public LegacyStatus Status { get; set; }
		public PrintManager.Common.ActiveState Active
		{
			get
			{
				return Status == LegacyStatus.Active ? PrintManager.Common.ActiveState.Active : PrintManager.Common.ActiveState.Disabled;
			}
		}
		public LegacyBillableOption LegacyBillable { get; set; }
		public PrintManager.Common.BillableOption Billable
		{
			get
			{
				// Any value outside the three known members also maps to Billable, through the
				// default label.
				switch (LegacyBillable)
				{
					case LegacyBillableOption.NonBillable:
						return PrintManager.Common.BillableOption.NonBillable;
					case LegacyBillableOption.UserChoice:
						return PrintManager.Common.BillableOption.UserChoice;
					case LegacyBillableOption.Billable:
					default:
						return PrintManager.Common.BillableOption.Billable;
				}
			}
		}
		public double JobMarkup { get; set; }
		/// <summary>
		/// Scales by 100, so a JobMarkup of 0.15 reads as 15.
		/// </summary>
		public double Markup{get{return JobMarkup*100;}}
		public string ProjectPassword { get; set; }
		
		public PrintManager.Common.PasswordOption PasswordOption 
		{
			// Any non-empty project password means the user is prompted.
			get { return string.IsNullOrEmpty(ProjectPassword) ? PrintManager.Common.PasswordOption.None : PrintManager.Common.PasswordOption.Prompt; }
		}

		private string _EncryptedPassword;
		public string Password
		{
			get
			{
				// Only for prompted projects, the MD5 hash is computed on the first read and kept
				// in _EncryptedPassword, so later changes to ProjectPassword are not rehashed; if
				// hashing reports failure, that read returns null.
				if (PasswordOption == PrintManager.Common.PasswordOption.Prompt
						&& (_EncryptedPassword != null
						|| new PMPSecurityV2().GeneratePasswordHash(ProjectPassword, out _EncryptedPassword, PMPSecurity.PMP_HASH_TYPE.MD5)))
					return _EncryptedPassword;
				return null;
			}
		}
		#endregion

		#region These are not in the actual table
		
		private string _fullProjectName;

		[IndexBy]
		public string FullProjectName
		{
			get
			{
				// Cached on first read, like the other derived names.
				if (_fullProjectName == null)
				{
					if (string.IsNullOrEmpty(SubProjectName))
					{
						_fullProjectName = ProjectName;
					}
					else
					{
						// Project "Print" with sub-project "Q1" gives "Print\Q1".
						_fullProjectName = string.Format("{0}\\{1}", ProjectName, SubProjectName);
					}
				}
				return _fullProjectName;
			}
		}

		public PM80Project Parent { get; set; }
		
		public bool InProjectTable { get; set; }

		#endregion
		
		/// <summary>
		/// Instances built without arguments count as present in the project table.
		/// </summary>
		internal PM80Project()
		{
			InProjectTable = true;
		}

		public PM80Project(string projectName, string subProjectName, bool inProjectTable)
		{
			if(string.IsNullOrEmpty(projectName))
			{
				throw new ArgumentNullException("projectName");
			}
			ProjectName=projectName;
			SubProjectName=subProjectName;
			InProjectTable = inProjectTable;
		}


		/// <summary>
		/// Compares identifiers with ordinal, case-sensitive string equality, so sub-projects under
		/// different parents stay distinct.
		/// </summary>
		public override bool Equals(PM80Project other)
		{
			return Identifier.Equals(other.Identifier);
		}

		public override bool Equals(Object other)
		{
			return other is PM80Project && Equals((PM80Project)other);
		}

		public override int GetHashCode()
		{
			return Identifier.GetHashCode();
		}


	}
}
