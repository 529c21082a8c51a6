/*
 * Models a legacy print server being imported. Its name yields a lowercase identifier that serves
 * as the equality and hash key and as the machine name for remote service control. Its license
 * status string is parsed lazily into feature flags. StopAndDisableService and RestartService act
 * on named Windows services on that machine through ServiceController. ChangeStartMode drops to
 * the Win32 service control manager because ServiceController exposes no start-mode setter.
 * HadRunningPM9Service records what the stop pass found.
 */
namespace PrintManager.Net35.PMP8Import {
	using System.Globalization;
	using System.ServiceProcess;
	using PrintManager.Common;
	using PrintManager.Repositories;
	using System.Runtime.InteropServices;
	using System;



	public class PM80Server : ImportItem<PM80Server> {
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Zero means not yet parsed; a parsed value always carries FullStandard, so it never
		/// returns to zero once computed.
		/// </summary>
		private ServerLicenseFeatures _features;

		/// <summary>
		/// SERVICE_NO_CHANGE tells ChangeServiceConfig to keep that setting; the two service access
		/// bits are exactly what ChangeStartMode requests.
		/// </summary>
		private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
		private const uint SERVICE_QUERY_CONFIG = 0x00000001;
		private const uint SERVICE_CHANGE_CONFIG = 0x00000002;
		private const uint SC_MANAGER_ALL_ACCESS = 0x000F003F;

		[DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool ChangeServiceConfig(IntPtr hService, uint nServiceType, uint nStartType,
				uint nErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId,
				[In] char[] lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);

		[DllImport("advapi32.dll", EntryPoint = "OpenService", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

		[DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

		[DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle")]
		public static extern int CloseServiceHandle(IntPtr hSCObject);



		private string _serviceName { get; set; }
		public override int DatabaseID { get { return ServiceID; } }
		public int ServiceID { get; set; }
		/// <summary>
		/// The text after the last backslash, lowercased and cached on first read: "\\HOST01"
		/// becomes "host01", and a name with no backslash is only lowercased.
		/// </summary>
		public override string Identifier {
			get {
				if (string.IsNullOrEmpty(_serviceName)) {
					int lastIndex = ServerName.LastIndexOf('\\');
					_serviceName = (lastIndex == -1 ? ServerName.ToLower() : ServerName.Substring(lastIndex + 1).ToLower());
				}

				return _serviceName;
			}
		}

		[IndexBy]
		public string ServerName { get; set; }
		/// <summary>
		/// Both identifiers are lowercased, so servers differing only in case or in a leading "\\"
		/// compare equal; GetHashCode uses the same key so hashed collections agree with this.
		/// </summary>
		public override bool Equals(PM80Server other) {

			return Identifier.Equals(other.Identifier);
		}

		public override bool Equals(object other) {
			return other is PM80Server && Equals((PM80Server)other);
		}
		public override int GetHashCode() {
			return this.Identifier.GetHashCode();
		}

		public string LicenseStatus { get; set; }
		public bool IsCluster_JM { get; set; }

		[Flags]
		public enum ServerLicenseFeatures {
			Trial = 0x1,
			SBE = 0x2,
			ClientBilling = 0x4,
			WebAdvantage = 0x8,
			Cluster = 0x10,
			PQM = 0x20,
			NFR = 0x40,
			FullStandard = 0x1000
		}

		public ServerLicenseFeatures Features {
			// Only an OK license is parsed; the eighth space-separated token is read as hex and
			// FullStandard is OR'd in, e.g. token "30" gives 0x30 | 0x1000 = 0x1030, which sets
			// Cluster and PQM; a short or non-hex status logs an error and falls back to
			// FullStandard alone, and a non-OK license returns zero on every read.
			get {
				if (_features == 0 && LicenseOK) {
					var parts = LicenseStatus.Split(' ');
					int i;
					if (parts.Length >= 8 && int.TryParse(parts[7], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out i)) {
						_features = (ServerLicenseFeatures)(i | (int)ServerLicenseFeatures.FullStandard);
					} else {
						logger.Error("License status [{0}] for {1} is unreadable, considering basic server.", LicenseStatus, ServerName);
						_features = ServerLicenseFeatures.FullStandard;
					}
				}

				return _features;
			}

		}
		/// <summary>
		/// Each service sits in its own try block so a missing or unreachable one does not keep the
		/// others from being handled; every error is swallowed, including one thrown by
		/// ChangeStartMode.
		/// </summary>
		public void StopAndDisableService() {
			//the tracking service on PQQuant servers.
			try {
				using var pmps = new ServiceController("PMPrinting", Identifier);

				// Running is 4, so HasFlag also matches ContinuePending (5), PausePending (6) and
				// Paused (7).
				if (pmps.Status.HasFlag(ServiceControllerStatus.Running)) {
					pmps.Stop();
				}
			} catch { }
			try {
				using var pms = new ServiceController("PMTracking", Identifier);

				if (pms.Status.HasFlag(ServiceControllerStatus.Running)) {
					//PQ-Server!
					HadRunningPM9Service = true;
					pms.Stop();
				}
			} catch {
				// A PMTracking query failure resets the flag to false, but a running PQService
				// found next sets it back to true.
				HadRunningPM9Service = false;
			}

			try {
				using var pma = new ServiceController("PQService", Identifier);

				if (pma.Status.HasFlag(ServiceControllerStatus.Running)) {
					//PQ-Server!
					HadRunningPM9Service = true;
					pma.Stop();
					// Only PQService has its start mode changed, to Manual; Stop returns without
					// waiting, so this runs while the service may still be stopping.
					ChangeStartMode(pma, ServiceStartMode.Manual);
				}
			} catch { }
		}

		/// <summary>
		/// Starts PMPrinting on the server unless its status already has the Running bit; any
		/// failure is ignored.
		/// </summary>
		public void RestartService() {
			try {
				using var pmps = new ServiceController("PMPrinting", Identifier);
				if (!pmps.Status.HasFlag(ServiceControllerStatus.Running)) {
					pmps.Start();
				}
			} catch { }
		}


		public bool HadRunningPM9Service { get; set; }

		public bool LicenseOK {
			get {
				// Any status containing "ok" in any letter case counts, wherever in the string it
				// appears.
				return !string.IsNullOrEmpty(LicenseStatus) && LicenseStatus.ToLower().Contains("ok");
			}
		}
		public bool IsCluster {
			get {
				// True when either the separate cluster flag was set or the parsed license
				// includes the Cluster feature.
				return IsCluster_JM || Features.HasFlag(ServerLicenseFeatures.Cluster);
			}
		}

		/// <summary>
		/// Opens the manager and then the service, changes only the start type, and throws
		/// ExternalException if any of the three calls fails.
		/// </summary>
		private void ChangeStartMode(ServiceController svc, ServiceStartMode mode) {
			// Opens the service manager on the machine the service runs on.
			IntPtr scman = OpenSCManager(svc.MachineName, null, SC_MANAGER_ALL_ACCESS);  //lock database during change
			if (scman == IntPtr.Zero)
				throw new ExternalException("Open Service Manager Error");

			IntPtr hSvc = OpenService(scman,
				svc.ServiceName,
				SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG);
			if (hSvc == IntPtr.Zero) {
				CloseServiceHandle(scman);
				throw new ExternalException("Open Service Error");
			}

			// The ServiceStartMode value is cast directly because its numbers match the Win32
			// start types (Manual is 3); the null strings and null dependency array leave those
			// settings untouched.
			if (!ChangeServiceConfig(
				hSvc,
				SERVICE_NO_CHANGE,
				(uint)mode,
				SERVICE_NO_CHANGE,
				null, null, IntPtr.Zero, null, null, null, null)) {

				// The error is captured before the handles are closed so CloseServiceHandle cannot
				// overwrite the last Win32 error.
				var err = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
				CloseServiceHandle(hSvc);
				CloseServiceHandle(scman);
				throw new ExternalException("Could not change service start type: " + err.Message);
			}

			// Handles are released service first, then manager, on every path that opened them.
			CloseServiceHandle(hSvc);
			CloseServiceHandle(scman);
		}
	}
}
