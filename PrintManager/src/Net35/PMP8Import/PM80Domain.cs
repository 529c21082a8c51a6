/*
 * Represents a domain read during import, keyed by its lowercased FQDN, and answers whether users,
 * groups and OUs exist in it through System.DirectoryServices. The constructor maps the special
 * name *PMP to the local workgroup name, which marks the domain as builtin and blocks user and
 * group queries. A failed directory lookup clears DomainIsReachable, after which DoesUserExist and
 * DoesGroupExist return false without querying. The NetBIOS name is either fetched through
 * DsGetDcName or taken as the leftmost FQDN label.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace PrintManager.Net35.PMP8Import
{
	public class PM80Domain : ImportItem<PM80Domain>
    {
		#region Workgroup stuff
		/// <summary>
		/// Same value as ImportCollection's DefaultKey, so the builtin domain's key matches the
		/// fallback used for empty identifiers.
		/// </summary>
		public const string WORKGROUP_LOCAL_DOMAIN_NAME = "."; // or just local
		#endregion

		#region dllimports

		#region structs and values
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class DomainControllerInfo
		{
			public string DomainControllerName;
			public string DomainControllerAddress;
			public int DomainControllerAddressType;
			public Guid DomainGuid;
			public string DomainName;
			public string DnsForestName;
			public int Flags;
			public string DcSiteName;
			public string ClientSiteName;
		}

		[Flags]
		private enum DSGETDCNAME_FLAGS : uint
		{
			DS_FORCE_REDISCOVERY = 0x00000001,
			DS_DIRECTORY_SERVICE_REQUIRED = 0x00000010,
			DS_DIRECTORY_SERVICE_PREFERRED = 0x00000020,
			DS_GC_SERVER_REQUIRED = 0x00000040,
			DS_PDC_REQUIRED = 0x00000080,
			DS_BACKGROUND_ONLY = 0x00000100,
			DS_IP_REQUIRED = 0x00000200,
			DS_KDC_REQUIRED = 0x00000400,
			DS_TIMESERV_REQUIRED = 0x00000800,
			DS_WRITABLE_REQUIRED = 0x00001000,
			DS_GOOD_TIMESERV_PREFERRED = 0x00002000,
			DS_AVOID_SELF = 0x00004000,
			DS_ONLY_LDAP_NEEDED = 0x00008000,
			DS_IS_FLAT_NAME = 0x00010000,
			DS_IS_DNS_NAME = 0x00020000,
			DS_RETURN_DNS_NAME = 0x40000000,
			DS_RETURN_FLAT_NAME = 0x80000000
		}

		private const int ERROR_SUCCESS = 0;
		#endregion

		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
		private static extern int DsGetDcName([In] string computerName, [In] string domainName,
			[In] IntPtr domainGuid, [In] string siteName, [In] DSGETDCNAME_FLAGS flags,
			out IntPtr domainControllerInfo);

		[DllImport("Netapi32.dll")]
		private static extern int NetApiBufferFree([In] IntPtr buffer);
		#endregion
		private string _fqdn;
		private string _netbios;

		public override int DatabaseID
		{
			get
			{
				return this.DomainID;
			}
		}

		public override string Identifier
		{
			get
			{
				return this.FQDN;
			}
		}

		/// <summary>
		/// Cleared by any failed lookup and set back to true by a successful user or group query;
		/// while false, user and group checks skip the directory entirely.
		/// </summary>
		private bool DomainIsReachable = true;

		public PM80Domain(string fqdn)
		{
			if (string.IsNullOrEmpty(fqdn))
			{
				throw new ArgumentNullException("fqdn");
			}

			// Case-insensitive, so *PMP and *pmp both become the workgroup name.
			if (string.Compare(fqdn, "*PMP", true) == 0)
			{
				fqdn = PM80Domain.WORKGROUP_LOCAL_DOMAIN_NAME;
			}

			// Sets both DomainName and the cached FQDN, so the FQDN getter returns this value
			// directly; Sales.Local gives sales.local for both.
			DomainName = this._fqdn = fqdn.ToLower();

			if (fqdn == PM80Domain.WORKGROUP_LOCAL_DOMAIN_NAME)
			{
				IsBuiltin = true;
			}
		}

		[IndexBy]
		public string DomainName { get; private set; }

		public bool IsBuiltin { get; private set; }

		public int DomainID { get; set;	}

		public bool IsLocalDomain { get; set; }

		public bool Reachable
		{
			get
			{
				return DomainIsReachable;
			}
		}

		public bool DoesUserExist(string userName)
		{
			if (IsBuiltin)
			{
				throw new InvalidOperationException("Workgroup users cannot be queried");
			}

			// An unreachable domain is not queried again and every name is reported as absent.
			if (DomainIsReachable)
			{
				try {
					using (var ctx = new PrincipalContext(ContextType.Domain, FQDN))
					{
						using (var queryUser = UserPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, userName))
						{
							DomainIsReachable = true;
							return queryUser != null;
						}
					}
				}
				catch (PrincipalException)
				{
					// can't find netbios, or unable to lookup user
					this.DomainIsReachable = false;
					logger.Debug("{0} is unreachable, not using for any further lookups.", FQDN);
				}
				catch (Exception ex)
				{
					// Any other error also marks the domain unreachable but is rethrown to the
					// caller.
					this.DomainIsReachable = false;
					logger.Error("Could not lookup user in domain {0}, with unexpected error {1}", this.FQDN, ex.Message);
					throw ex;
				}
			}
			return false;
		}

		public bool DoesGroupExist(string groupName)
		{
			if (IsBuiltin)
			{
				throw new InvalidOperationException("Workgroups cannot be queried");
			}

			if (DomainIsReachable)
			{
				try {
					using (var ctx = new PrincipalContext(ContextType.Domain, FQDN))
					{
						using (var queryGroup = GroupPrincipal.FindByIdentity(ctx, IdentityType.SamAccountName, groupName))
						{
							DomainIsReachable = true;
							return queryGroup != null;
						}
					}
				}
				catch (PrincipalException)
				{
					// can't find netbios, or unable to lookup group
					this.DomainIsReachable = false;
					logger.Debug("{0} is unreachable, not using for any further lookups.", FQDN);
				}
				catch (Exception ex)
				{
					this.DomainIsReachable = false;
					logger.Error("Could not lookup group in domain {0}, with unexpected error {1}", this.FQDN, ex.Message);
					throw ex;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds an LDAP path from the domain's distinguished name and the OU; it runs whatever
		/// DomainIsReachable or IsBuiltin hold, though its failures still clear the flag.
		/// </summary>
		public bool DoesOUExist(string ou)
		{
			try {
				String domaindn = Domain.GetDomain(
					new DirectoryContext(
						DirectoryContextType.Domain,
						this.FQDN)
					).GetDirectoryEntry().Properties["DistinguishedName"].Value.ToString();

				if (ou.Contains('/'))
				{
					// For example, Sales/Printers becomes OU=Printers,OU=Sales, so the last
					// segment is the innermost OU.
					ou = @"OU=" + string.Join(@",OU=", ou.Split('/').Reverse().ToArray()); // nested OUs, second representation
				}
				else
				{
					ou = @"OU=" + ou;	// simple OU
				}

				return System.DirectoryServices.DirectoryEntry.Exists(
					string.Format(
						@"LDAP://{0}/{1},{2}",
						this.FQDN,
						ou,
						domaindn
					)
				);
			}
			catch (ActiveDirectoryObjectNotFoundException)
			{
				// can't find netbios, or unable to lookup OU
				this.DomainIsReachable = false;
				logger.Debug("{0} is unreachable, not using for any further lookups.", this.FQDN);
				return false;
			}
			catch (Exception ex)
			{
				this.DomainIsReachable = false;
				logger.Error("Could not lookup ou in domain {0}, with unexpected error {1}", this.FQDN, ex.Message);
				throw ex;
			}
		}

		[IndexBy]
		public string FQDN
		{
			get
			{
				if (this._fqdn == null)
				{
					// With no cached FQDN, a dotted DomainName is lowercased and also used to
					// fetch the NetBIOS name from a domain controller; otherwise FQDN becomes
					// empty.
					if (!string.IsNullOrEmpty(DomainName) && DomainName.Contains('.'))
					{
						_fqdn = DomainName.ToLower();
						_netbios = PM80Domain.GetNetbiosNameForDomain(this._fqdn);
					}
					else
					{
						_fqdn = "";
					}
				}
				return this._fqdn;
			}
		}

		[IndexBy]
		public string NetBIOS
		{
			get
			{
				if (this._netbios == null)
				{
					// With nothing fetched, the leftmost label is used: sales.local gives sales,
					// and a name without a dot gives an empty string.
					if (string.IsNullOrEmpty(this.FQDN))
					{
						_netbios = "";
					}
					else if (string.IsNullOrEmpty(_netbios))
					{
						// if the FQDN has a domain name, and the NetbiosName doesn't
						int i = FQDN.IndexOf('.');
						if (i != -1)
							_netbios = FQDN.Substring(0, i); // leftmost label of the FQDN
						else
							_netbios = "";
					}
				}
				return this._netbios;
			}
		}

		public int ImportedDatabaseID { get; set; }

		public override bool Equals(object other)
		{
			return other is PM80Domain && Equals((PM80Domain)other);
		}

		public override bool Equals(PM80Domain other)
		{
			// FQDN is lowercased at construction, so this comparison ignores the case of the
			// original input.
			return other.FQDN == this.FQDN;
		}

		public override int GetHashCode()
		{
			// Hashes the same lowercased FQDN that Equals compares, keeping the two consistent.
			return _fqdn.GetHashCode();
		}

		#region logger
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
		#endregion

		#region helpers
		internal static string GetNetbiosNameForDomain(string dns)
		{
			IntPtr pDCI = IntPtr.Zero;
			// DS_IS_DNS_NAME declares the input a DNS name and DS_RETURN_FLAT_NAME asks for the
			// flat name in the returned DomainName.
			int err = DsGetDcName(null, dns, IntPtr.Zero, null, DSGETDCNAME_FLAGS.DS_IS_DNS_NAME | DSGETDCNAME_FLAGS.DS_RETURN_FLAT_NAME, out pDCI);
			try
			{
				// A nonzero result becomes a Win32Exception carrying the Windows error code; the
				// finally block still frees any returned buffer.
				if (err != ERROR_SUCCESS)
					throw new Win32Exception(err);
				DomainControllerInfo dci = new DomainControllerInfo();
				Marshal.PtrToStructure(pDCI, dci);
				return dci.DomainName;
			}
			finally
			{
				//if API call succeeded, clean up buffer memory
				if (pDCI != IntPtr.Zero)
					NetApiBufferFree(pDCI);
			}
		}
		#endregion
	}
}
