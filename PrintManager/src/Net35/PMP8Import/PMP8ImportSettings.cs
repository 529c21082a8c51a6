namespace PrintManager.Net35.PMP8Import {
	using System;

	/// <summary>
	/// Describes the legacy database to import from and which parts of it to bring over.
	/// </summary>
	public class PMP8ImportSettings {

		public PMP8ImportSettings() {
			UsingODBC = false;
			IsReadable = false;
			IsAccess = false;
		}

        public static readonly Version MinimumUpgradeVersion_PMP = new Version("8.0.137.209");
        public static readonly Version MinimumUpgradeVersion_TGS = new Version("8.0.137.213");
		/// <summary>
		/// Database versions 8900 to 8999 are treated as the OEM line and need at least 8918; all
		/// others need 8013.
		/// </summary>
		public static readonly int MimimumDatabaseVersion_PMP = 8013;
        public static readonly int MimimumDatabaseVersion_TGS = 8918;

        /// <summary>
        /// Applicable options for how the import should procede.
        /// </summary>
        [Flags]
        public enum ImportOptions {
            /// <summary>
            /// Flags combine, e.g. ImportHistory | ImportPrinters = 0x5.
            /// </summary>
            ImportNone = 0,
            ImportHistory = 0x1,
            ImportDirectory = 0x2,
            ImportPrinters = 0x4,
            ImportMisc = 0x8,
            ImportBillings = 0x10
        }

		/// <summary>
		/// How to process a situation where a historical user has no SID, but, has a DOMAIN where the 
		/// users domain would be (this is not NULL, PQ will accept this as a workgroup user)
		/// </summary>
		public enum NoDomainOption {
			ImportAsDomain = 0, //(ie. as microsoft would name the user)
			ImportAsWorkgroup, //as PQQuant would name the user
			LookupWithWorkgroupFallBack, //attempt lookup as workgroup, then as domain
			LookupWithDomainFallback //attempt lookup as a domain, then as a workgroup
		}

		/// <summary>
		/// If the PM80 Host name is unknown, we can't determine if it's a department or group, unless we check the originating PQ Server to see if
		/// it was a 'Department' or a 'Group' - this option was introduced because we want to give this choice to the Installer
		/// </summary>
		public enum UnknownGroupTypeOption : int {
			ImportAsGroup = 0,
			ImportAsOU
		}
		public ImportOptions Options { get; set; }
		public NoDomainOption UserWithoutDomainAction { get; set; }
        public UnknownGroupTypeOption GroupWithoutTypeAction { get; set; }

		public bool UsingODBC { get; set; }
		public bool IsAccess { get; set; }
		public string DatabaseLocation { get; set; }
		public bool IsLorrobexOEM {
			get {
				// Inclusive range, so both 8900 and 8999 count as OEM.
				return DatabaseVersion >= 8900 && DatabaseVersion <= 8999;
			}
		}
		public bool IsUpgradable {
			get {
				// A database that cannot be read is never upgradable, whatever its version.
				if(IsLorrobexOEM)
					return IsReadable && DatabaseVersion >= MimimumDatabaseVersion_TGS;
				else
					return IsReadable && DatabaseVersion >= MimimumDatabaseVersion_PMP;
			}
		}
		public bool IsReadable { get; set; }
        public Version LocalServerVersion { get; set; }
		public int DatabaseVersion { get; set; }
		public DateTime? CreatedOn {get; set;}
		public string ConnectionString { get; set; }
	}
}
