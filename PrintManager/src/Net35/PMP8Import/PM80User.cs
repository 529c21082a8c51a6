/*
 * Holds one legacy user row for import with its quota restrictions and custom password. Its
 * identity is FullyQualifiedName, user@domain identifier, which drives Equals and GetHashCode. The
 * public constructor substitutes "." for a missing domain name. GetEncryptedPassword hashes the
 * custom password with a type chosen by whether entropy is given, and keeps the first result.
 */
using PrintManager.Crypt;

namespace PrintManager.Net35.PMP8Import
{
	public class PM80User : ImportItem<PM80User>, IPM80Restricted
	{
		#region TABLE UserQuotas

		/// <summary>
		/// Set by the constructor or the Domain setter, or built lazily from DomainName.
		/// </summary>
		protected PM80Domain       _domain;
		private   string           _fullyQualifiedName;
		private   string           _netBiosName;
		/// <summary>
		/// Holds the first hash produced by GetEncryptedPassword.
		/// </summary>
		private   string           _EncryptedPassword;

		public override int DatabaseID { get { return UserID; } }
		public override string Identifier { get { return FullyQualifiedName; } }

		/// <summary>
		/// Instances built without arguments count as present in the user quotas table.
		/// </summary>
		internal PM80User()
		{
			ExistsInUserQuotas = true;
		}

		public PM80User(string domain, string userName, bool existInUserQuotas)
		{
			if(string.IsNullOrEmpty(userName))
			{
				throw new System.ArgumentNullException("userName");
			}
			
			// A null domain name becomes "."; an empty string is passed through unchanged.
			Domain = new PM80Domain(domain??".");
			UserName = userName;
			ExistsInUserQuotas = existInUserQuotas;
		}

		public string             DomainName { get; set; }

		public PM80Domain Domain
		{
			// Built from DomainName on first read only when no domain was set, and then kept.
			get { return _domain ?? (_domain = new PM80Domain(DomainName)); }
			set { _domain = value; }
		}

		public string UserName { get; private set; }

		public int UserID { get; set; }

		public bool ExistsInUserQuotas { get; private set; }

		[IndexBy]
		public string FullyQualifiedName
		{
			get
			{
				// Cached on first read; UserName "user1" with Domain.Identifier "corp" gives
				// "user1@corp", and later changes to Domain are not reflected.
				if (_fullyQualifiedName == null)
				{
					_fullyQualifiedName = string.Format("{0}@{1}", UserName, Domain.Identifier);
				}
				return _fullyQualifiedName;
			}
		}
		[IndexBy]
		public string NetBIOS
		{
			get
			{
				if (_netBiosName == null)
				{
					_netBiosName = string.Format("{0}\\{1}", Domain.NetBIOS, UserName);
				}
				return _netBiosName;
			}
		}

		#endregion

		#region RestrictionsByUser
		public bool					BalanceEnabled				   { get; set; }
		/// <summary>
		/// Always the inverse of BalanceEnabled.
		/// </summary>
		public bool					Unlimited					     	{ get { return !BalanceEnabled; } }
		public double				Balance							     { get; set; }
		public double				PaidBalance						   { get; set; }

		public bool					DenySizeEnabled				   { get; set; }
		public int					DenySizeBytes					   { get; set; }

		public bool					DenyExtensionsEnabled	   { get; set; }
		public string				DenyExtensionsList				 { get; set; }

		public bool					DenyPagesEnabled			     { get; set; }
		public int					DenyPagesCount				     { get; set; }

		public bool					DenyDuplicateEnabled		   { get; set; }
		public int					DenyDuplicateTime				   { get; set; }

		public bool					DenyCopiesEnabled			     { get; set; }
		public int					DenyCopiesCount				     { get; set; }

		public bool					DenyColorEnabled			     { get; set; }
		public bool					DenyBlackWhiteEnabled		   { get; set; }

		public bool					DenyDayTimeEnabled			   { get; set; }
		public string				DenyDayTimeTimes			     { get; set; }

		public DuplexRestriction		DenyDuplexSetting		{ get; set; }

		public bool					DenyJobCostEnabled			   { get; set; }
		public double 			DenyJobCost						   	{ get; set; }
		#endregion

		#region UserCustom
		public string				ADUserField01				     { get; set; }

		public string				Password							     { get; set; }
		/// <summary>
		/// An int flag: 1 for any non-empty Password, otherwise 0.
		/// </summary>
		public int 					UseCustomPassword					{ get { return string.IsNullOrEmpty(Password)?0:1;} }
		public string GetEncryptedPassword(string entropy)
		{
			// No entropy selects PMH_1 and any entropy selects PMH_1_DBE; once a hash is stored,
			// later calls return it whatever entropy they pass, so a first call with null entropy
			// fixes the PMH_1 hash.
			if (UseCustomPassword == 1
					&& (_EncryptedPassword != null
					|| new PMPSecurityV2().GeneratePasswordHash(Password, out _EncryptedPassword, entropy == null ? PMPSecurity.PMP_HASH_TYPE.PMH_1 : PMPSecurity.PMP_HASH_TYPE.PMH_1_DBE, null, entropy)))
				return _EncryptedPassword;
			// Users without a custom password, or whose hashing reports failure, get null.
			return null;
		}

		#endregion

		#region IMPORT PROPERTIES

		/// <summary>
		/// Compares identifiers with ordinal, case-sensitive string equality.
		/// </summary>
		public override bool Equals(PM80User other)
		{
			return Identifier.Equals(other.Identifier);
		}

		public override bool Equals(object other)
		{
			return other is PM80User && Equals((PM80User) other);
		}

		public override int GetHashCode()
		{
			return Identifier.GetHashCode();
		}
		
		public string DatabaseIdentifierName{get{return "UserID";}}

		public string RestrictionsTableName{get{return "RestrictionsByUser";}}

		#endregion
	}
}
