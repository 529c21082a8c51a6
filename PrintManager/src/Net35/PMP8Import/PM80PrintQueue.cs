/*
 * Holds one legacy print queue or settings profile as read for import, and translates its legacy
 * integer settings into the PrintManager.Common enums for billing, confirmation, costing, tracking
 * and activation. A queue is a profile when ServerName is * or +, and it is then identified by
 * ProfileName rather than server\printer. Static fields hold defaults shared by every instance, so
 * DefaultCostProfileID must be set before CostProfileID is read. Several paths and lists are built
 * on first read and cached.
 */
using PrintManager.Common;
using System.Collections.Generic;
using System.Globalization;

namespace PrintManager.Net35.PMP8Import
{
	public class PM80PrintQueue : ImportItem<PM80PrintQueue>, IPM80Restricted
	{
		/// <summary>
		/// Shared across all queues; CostProfileID treats 0 as unset.
		/// </summary>
		public static int DefaultCostProfileID = 0;
		public static int DefaultPullPrintQueueID = 0;
		public static int DefaultMessagingTimer = 900;

		public static string DefaultConfirmationMessage = "";
		public static string DefaultBillingMessage = "";

		/// <summary>
		/// Like the other statics, these are process-wide and apply to every queue read afterwards.
		/// </summary>
		public static JobState NoClientAction = JobState.UserConfirmation;
		public static JobState ClientTimeoutAction = JobState.Paused;

		#region static values

		public enum LegacyColorOverride
		{
			None,
			TrackAllAsColor,
			TrackAllAsBW
		}

		public enum LegacyType
		{
			WindowsQueue = 0,
			Plotter = 1,
			MFP = 2
		}

		public enum LegacyClientAction
		{
			None = 0,
			Verify = 1,
			UserPassWord = 2,
			UserNameAndPassword = 3,
			ProjectSelection = 4,
			ProjectSelectionWithPassword = 5,
			ProjectWithUserPassword = 6,
			ProjectAndUserNamePassord = 7,
			PincodeOnly = 8
		}

		public enum LegacyReleaseSecurity
		{
			UseGlobal = 0,
			EndUserReleaseAllowed = 1,
			EndUserReleaseDenied = 2
		}

		public enum LegacyCostSettings
		{
			UseDefaultCostProfile = 0,
			CostPerPage = 1,
			CostPerPageSize = 2,
			CostPerArea = 3,
			CostPerLength = 4,
			CostPerInk = 5
		}

		#endregion

		private PM80PrinterGroup _primaryPrinterGroup;
		private string _fullQueueName;
		private string _netBiosQueuePath;
		/// <summary>
		/// Filled lazily by PageCostOverrides; null means not yet built.
		/// </summary>
		private List<PM80PageSize> _pageCostOverrides;

		public override int DatabaseID
		{
			get
			{
				return this.PrinterID;
			}
		}

		public int PrinterID { get; set; }

		public override string Identifier
		{
			get
			{
				return this.FullQueuePath;
			}
		}

		[IndexBy]
		public string FullWindowsPath
		{
			get
			{
				// Service is assigned during the import lookup; before that, and for profiles, the
				// server part is *, giving for example *\Plotter1.
				return string.Format("{0}\\{1}",
					Service == null ? "*" : Service.Identifier,
					this.PrinterName);
			}
		}

		internal PM80Server Service { get; set; }

		/// <summary>
		/// only used by the SQL server
		/// </summary>
		internal PM80PrintQueue()
		{
			// InPrintersTab has a private setter, so this is where this constructor makes it true;
			// left false, Active would always report Disabled.
			this.InPrintersTab = true;
		}

		public PM80PrintQueue(string server,
			string windowsName, string shareName,
			string serial, string model,
			bool hasJobWithUniqueID, bool inPrintersTab)
		{
			ServerName = server;
			PrinterName = (windowsName ?? shareName);
			ShareName = shareName;
			DriverType = model;
			Serial = serial;
			// Any one of a unique job ID, a model or a serial marks the queue as a tracked MFP.
			IsJetmobileTrackedMFP = hasJobWithUniqueID
				|| !string.IsNullOrEmpty(model)
				|| !string.IsNullOrEmpty(serial);
			InPrintersTab = inPrintersTab;
		}

		public string ShareName { get; set; }

		public string PrinterName { get; private set; }

		public string ProfileName { get; set; }

		public string ServerName { get; set; }

		public string PrinterGroup { get; set; }

		public PM80PrinterGroup PrimaryPrinterGroup
		{
			get
			{
				// Created on first read from the PrinterGroup string and kept, so later
				// PrinterGroup changes do not reach it unless the setter replaces the object.
				return _primaryPrinterGroup ?? (_primaryPrinterGroup = new PM80PrinterGroup(this.PrinterGroup));
			}
			set
			{
				_primaryPrinterGroup = value;
			}
		}

		public string Serial { get; set; }
		public string DriverType { get; set; }

		public bool InPrintersTab { get; private set; }

		public string FullQueuePath
		{
			get
			{
				if (this._fullQueueName == null)
				{
					// Cached on first read, and this value is the Identifier used for equality,
					// hashing and the collection key, so ServerName, PrinterName and ProfileName
					// must be set before it is first read.
					_fullQueueName = this.IsProfile
						? ProfileName
						: string.Format("{0}\\{1}",
							this.ServerName,
							this.PrinterName);
				}
				return this._fullQueueName;
			}
		}

		[IndexBy]
		public string NetBiosQueuePath
		{
			get
			{
				// Stays null until Service is set, and ImportCollection skips null index values,
				// so this key is only added once the server has been resolved.
				if (this._netBiosQueuePath == null
					&& Service != null)
				{
					this._netBiosQueuePath = string.Format("{0}\\{1}", Service == null ? "*" : Service.Identifier, this.ShareName);
				}
				return this._netBiosQueuePath;
			}
		}

		public override bool Equals(object other)
		{
			return other is PM80PrintQueue && this.Equals((PM80PrintQueue)other);
		}

		public override bool Equals(PM80PrintQueue other)
		{
			// Compares full queue paths case-sensitively, while ImportCollection matches keys
			// lowercased.
			return this.Identifier.Equals(other.Identifier);
		}

		public override int GetHashCode()
		{
			return this.Identifier.GetHashCode();
		}

		public bool IsDefaultCostProfile
		{
			// Profile names are matched case-sensitively; ImportPrintQueues uses this flag to pick
			// the default pull-print ID.
			get { return IsProfile && this.ProfileName == "DefaultPrinter"; }
		}

		public bool IsDefaultPullPrintQueue
		{
			get { return IsProfile && this.ProfileName == "RetentionCopySettings";	}
		}

		public bool IsDesignjetCostSettings
		{
			get { return IsProfile && this.ProfileName == "DJ"; }
		}

		public bool IsJetmobileCostProfile
		{
			// Every Jetmobile cost profile is also a profile, since IsProfile accepts +.
			get { return this.ServerName == "+"; }
		}

		public bool IsProfile
		{
			get { return this.ServerName == "*" || this.ServerName == "+"; }
		}

		public bool IsJetmobileTrackedMFP { get; set; }

		public int PrinterType { get; set; }

		public LegacyType LegacyPrinterType
		{
			// These are plain casts: an integer outside the enum, such as 7 here, gives an unnamed
			// value that matches no named case and falls to each switch's default.
			get { return (LegacyType)PrinterType; }
		}

		public int CostSettings { get; set; }

		public LegacyCostSettings CostSetting
		{
			get { return (LegacyCostSettings)this.CostSettings; }
		}

		public string PaperCostOverride { get; set; }

		public List<PM80PageSize> PageCostOverrides
		{
			get
			{
				// Built once on first read and only for CostPerPageSize queues; later changes to
				// PaperCostOverride or CostSettings do not rebuild it.
				if (this._pageCostOverrides == null)
				{
					this._pageCostOverrides = new List<PM80PageSize>();

					if (this.CostSetting == LegacyCostSettings.CostPerPageSize
						&& !string.IsNullOrEmpty(PaperCostOverride))
					{
						// Expects entries like A4=0.10,0.20;Letter=0.05,0.15, where splitting on =
						// and , gives name, greyscale cost and colour cost; entries without
						// exactly three parts, including the empty one after a trailing semicolon,
						// are skipped.
						foreach (var pairs in PaperCostOverride.Split(';'))
						{
							var vals = pairs.Split(new char[] { '=', ',' });

							if (vals.Length == 3)
							{
								// The costs are written with a decimal point, whatever the culture.
								try {
									// A value that fails to parse drops only that entry, and the
									// remaining entries are still read.
									var ps = new PM80PageSize() {
										Name = vals[0],
										GreyscaleCost = double.Parse(vals[1], CultureInfo.InvariantCulture),
										ColorCost = double.Parse(vals[2], CultureInfo.InvariantCulture)
									};
									_pageCostOverrides.Add(ps);
								} catch {
									// failed to create override
								}
							}
						}
					}
				}
				return this._pageCostOverrides;
			}
		}

		public bool Watch { get; set; }

		public bool AdvancedCounting {  get; set; }

		public LegacyColorOverride ColorOverride { get; set; }

		public int ClientAction {  get; set; }

		public LegacyClientAction ClientBillingAction
		{
			get { return (LegacyClientAction)this.ClientAction; }
		}

		public bool AllowClientCreation { get; set; }

		public bool Verification { get; set; }

		public bool AllowComments { get; set; }

		public bool AllowBatchPrinting { get; set; }

		/// <summary>
		/// Any project-based client action maps to PromptForSelection and PincodeOnly maps to Pincode; None,
		/// Verify and the user password modes all fall back to None.
		/// </summary>
		public PrintManager.Common.BillingLevel BillingLevel
		{
			get
			{
				switch (ClientBillingAction)
				{
					case LegacyClientAction.PincodeOnly:
						return PrintManager.Common.BillingLevel.Pincode;

					case LegacyClientAction.ProjectSelection:
					case LegacyClientAction.ProjectSelectionWithPassword:
					case LegacyClientAction.ProjectWithUserPassword:
					case LegacyClientAction.ProjectAndUserNamePassord:
						return PrintManager.Common.BillingLevel.PromptForSelection;

					default:
						return PrintManager.Common.BillingLevel.None;
				}
			}
		}

		public bool AllowBatch
		{
			get { return AllowBatchPrinting; }
		}

		public PrintManager.Common.ConfirmationLevel ConfirmationLevel
		{
			get
			{
				// ProjectSelectionWithPassword has no case here and gets None, while
				// ProjectAndUserNamePassord and ProjectWithUserPassword get a confirmation level
				// on top of the selection prompt from BillingLevel.
				switch (ClientBillingAction)
				{
					case LegacyClientAction.Verify:
						return PrintManager.Common.ConfirmationLevel.Verification;

					case LegacyClientAction.UserNameAndPassword:
					case LegacyClientAction.ProjectAndUserNamePassord:
						return PrintManager.Common.ConfirmationLevel.FullAuthentication;

					case LegacyClientAction.UserPassWord:
					case LegacyClientAction.ProjectWithUserPassword:
						return PrintManager.Common.ConfirmationLevel.PasswordVerification;

					default:
						return PrintManager.Common.ConfirmationLevel.None;
				}
			}
		}

		public bool PostConfirmation
		{
			get { return Verification; }
		}

		public bool HoldForRelease { get; set; }

		public bool WebPrintEnabled { get; set; }

		public int ReleaseSecurity {  get; set; }

		public LegacyReleaseSecurity ReleaseSetting
		{
			get { return (LegacyReleaseSecurity)ReleaseSecurity; }
		}

		public double DuplexDiscount { get; set; }
		public bool DenySizeEnabled { get; set; }
		public int DenySizeBytes { get; set; }
		public bool DenyExtensionsEnabled { get; set; }
		public string DenyExtensionsList { get; set; }
		public bool DenyPagesEnabled { get; set; }
		public int DenyPagesCount { get; set; }
		public bool DenyDuplicateEnabled { get; set; }
		public int DenyDuplicateTime { get; set; }
		public bool DenyCopiesEnabled { get; set; }
		public int DenyCopiesCount { get; set; }
		public bool DenyColorEnabled { get; set; }
		public bool DenyBlackWhiteEnabled { get; set; }
		public bool DenyDayTimeEnabled { get; set; }
		public string DenyDayTimeTimes { get; set; }
		public DuplexRestriction DenyDuplexSetting { get; set; }
		public bool DenyJobCostEnabled { get; set; }
		public double DenyJobCost { get; set; }
		public string DatabaseIdentifierName { get { return "PrinterID"; } }
		public string RestrictionsTableName { get { return "RestrictionsByPrinter"; } }

		public double CostPerPage { get; set; }

		public double ColorCostPerPage { get; set; }

		public double CoverageEmpty { get; set; }

		public double CoverageA { get; set; }

		public double CoverageB { get; set; }
		
		public double CoverageC { get; set; }

		public double CoverageD { get; set; }

		public double CoverageE { get; set; }

		public double ColorCostPerUnit
		{
			get { return ColorCostPerPage; }
		}

		public double MonoCostPerUnit
		{
			get { return CostPerPage; }
		}

		public bool IsPlotter
		{
			// Plotter is legacy type 1; CostModel uses this to pick Area pricing.
			get { return this.LegacyPrinterType == LegacyType.Plotter; }
		}

		public PrintManager.Common.PrinterCostSettings CostMethod
		{
			get
			{
				// CostPerInk has no case of its own and gets PerPage here; ink costs are signalled
				// separately by UseDesignJetCosts.
				switch (this.CostSetting)
				{
					case LegacyCostSettings.UseDefaultCostProfile:
					case LegacyCostSettings.CostPerPage:
						return PrintManager.Common.PrinterCostSettings.PerPage;
					case LegacyCostSettings.CostPerPageSize:
						return PrintManager.Common.PrinterCostSettings.PageSize;
					case LegacyCostSettings.CostPerLength:
						return PrintManager.Common.PrinterCostSettings.Length;
					case LegacyCostSettings.CostPerArea:
						return PrintManager.Common.PrinterCostSettings.Area;
					default:
						return PrintManager.Common.PrinterCostSettings.PerPage;
				}
			}
		}

		public PrintManager.Common.PrinterCostModel CostModel
		{
			get
			{
				// The default-profile check comes before the plotter check, so a plotter on the
				// default profile still gets UseProfile.
				if (this.CostSetting == LegacyCostSettings.UseDefaultCostProfile)
				{
					return PrintManager.Common.PrinterCostModel.UseProfile;
				}
				else if (this.IsPlotter)
				{
					return PrintManager.Common.PrinterCostModel.Area;
				}
				else
				{
					return PrintManager.Common.PrinterCostModel.SheetRanges;
				}
			}
		}

		public PrintManager.Common.TrackingMode TrackingMode
		{
			get
			{
				// ColorOverride only matters with AdvancedCounting on; otherwise the Windows page
				// count is used whatever ColorOverride says.
				if (this.AdvancedCounting)
				{
					if (ColorOverride == LegacyColorOverride.TrackAllAsBW)
					{
						return PrintManager.Common.TrackingMode.AllMono;
					}
					else if (ColorOverride == LegacyColorOverride.TrackAllAsColor)
					{
						return PrintManager.Common.TrackingMode.AllColor;
					}
					else
					{
						return PrintManager.Common.TrackingMode.DeepColor;
					}
				}
				return PrintManager.Common.TrackingMode.WindowsCount;
			}
		}

		public PrintManager.Common.ActiveState Active
		{
			get
			{
				// Queues not in the printers tab are Disabled whatever Watch says.
				if (this.InPrintersTab)
				{
					if (!this.Watch)
					{
						return ActiveState.Disabled;
					}
					else
					{
						return ActiveState.Active;
					}
				}
				return ActiveState.Disabled;
			}
		}

		public int? CostProfileID
		{
			get
			{
				// Returns the shared default only for queues set to use the default profile, and
				// null while that default is still 0.
				if (this.CostSetting != LegacyCostSettings.UseDefaultCostProfile
					|| PM80PrintQueue.DefaultCostProfileID == 0)
				{
					return null;
				}
				else
				{
					return PM80PrintQueue.DefaultCostProfileID;
				}
			}
		}

		public bool UseDesignJetCosts
		{
			get
			{
				return CostSetting == LegacyCostSettings.CostPerInk;
			}
		}

		public double C_cost { get; set; }
		public double M_cost { get; set; }
		public double Y_cost { get; set; }
		public double G_cost { get; set; }
		public double pk_cost { get; set; }
		public double mk_cost { get; set; }
		public double LM_cost { get; set; }
		public double LC_cost { get; set; }
		public double LG_cost { get; set; }
		public double DG_cost { get; set; }
		public double R_cost { get; set; }
		public double GN_cost { get; set; }
		public double B_cost { get; set; }
		public double K_cost { get; set; }
	}
}
