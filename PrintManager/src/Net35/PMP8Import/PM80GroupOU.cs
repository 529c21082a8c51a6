/*
 * Holds one legacy group or OU row together with its restriction settings for import. Its identity
 * is FullyQualifiedName, name@domain identifier, which drives Equals and GetHashCode, so two
 * entries with the same name and domain match even when their types differ. Create returns null
 * for an empty name, while the private constructor throws.
 */
using System;
using PrintManager.Crypt;

namespace PrintManager.Net35.PMP8Import
{
	public class PM80GroupOU : ImportItem<PM80GroupOU>, IPM80Restricted
	{
		public enum LegacyGroupType
		{
			Group=0,
			OrganizationalUnit=1
		}

		#region TABLE UserQuotas

		/// <summary>
		/// Filled either by the constructor or lazily from DomainName by the Domain getter.
		/// </summary>
		protected PM80Domain _domain;
		private string _fullyQualifiedName;
		private string _netBiosName;

		public override int DatabaseID { get { return GroupOUID; } }
		public override string Identifier { get { return FullyQualifiedName; } }

		public bool InGroupQuotas { get; private set; }

		/// <summary>
		/// Instances built without arguments count as present in the group quotas table.
		/// </summary>
		internal PM80GroupOU()
		{
			InGroupQuotas = true;
		}

		/// <summary>
		/// An empty or null name yields null, so callers must check the result before using it.
		/// </summary>
		public static PM80GroupOU Create(string domain, string groupOU, bool inGroupQuotas, LegacyGroupType? groupType)
		{
			if (string.IsNullOrEmpty(groupOU))
			{
				return null;
			}
			return new PM80GroupOU(domain,groupOU, inGroupQuotas, groupType);
		}
		
		private PM80GroupOU(string domain, string groupOU, bool inGroupQuotas, LegacyGroupType? groupType)
		{
			if (string.IsNullOrEmpty(groupOU))
			{
				throw new ArgumentNullException("groupOU");
			}

			// DomainName is not set here; the domain is built straight from the given string.
			_domain = new PM80Domain(domain);
			GroupName = groupOU;
			Type= groupType;
			InGroupQuotas = inGroupQuotas;
		}

		public PM80Domain Domain
		{
			// Built from DomainName on first read only when no domain was set, and then kept.
			get { return _domain ?? (_domain = new PM80Domain(DomainName)); }
			set { _domain = value; }
		}

		public string GroupName { get; set; }

		public string DomainName { get; set; }

		public int GroupOUID { get; set; }

		public LegacyGroupType? Type { get; internal set; }

		[IndexBy]
		public string FullyQualifiedName
		{
			get
			{
				// Cached on first read, so later changes to GroupName or Domain are not reflected;
				// GroupName "Staff" with Domain.Identifier "corp" gives "Staff@corp".
				if (_fullyQualifiedName == null)
				{
					_fullyQualifiedName = string.Format("{0}@{1}", GroupName, Domain.Identifier);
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
					// Also cached; Domain.NetBIOS "CORP" and GroupName "Staff" give "CORP\Staff".
					_netBiosName = string.Format("{0}\\{1}", Domain.NetBIOS, GroupName);
				}
				return _netBiosName;
			}
		}

		#endregion

		#region RestrictionsByGroup
		public bool					BalanceEnabled					{ get; set; }
		/// <summary>
		/// Always the inverse of BalanceEnabled.
		/// </summary>
		public bool					Unlimited								{ get { return !BalanceEnabled; } }
		public double				Balance									{ get; set; }

		public bool					DenySizeEnabled				  { get; set; }
		public int					DenySizeBytes						  { get; set; }

		public bool					DenyExtensionsEnabled		  { get; set; }
		public string				DenyExtensionsList			  { get; set; }

		public bool					DenyPagesEnabled			    { get; set; }
		public int					DenyPagesCount					  { get; set; }

		public bool					DenyDuplicateEnabled		  { get; set; }
		public int					DenyDuplicateTime					{ get; set; }

		public bool					DenyCopiesEnabled			    { get; set; }
		public int					DenyCopiesCount						{ get; set; }

		public bool					DenyColorEnabled			    { get; set; }
		public bool					DenyBlackWhiteEnabled		  { get; set; }

		public bool					DenyDayTimeEnabled			  { get; set; }
		public string				DenyDayTimeTimes			    { get; set; }

		public DuplexRestriction		DenyDuplexSetting		  { get; set; }

		public bool					DenyJobCostEnabled			  { get; set; }
		public double 				DenyJobCost					  		{ get; set; }
		#endregion

		#region IMPORT PROPERTIES

		public string DatabaseIdentifierName{get{return "GroupOUID";}}

		public string RestrictionsTableName{get{return "RestrictionsByGroupOU";}}

		/// <summary>
		/// Compares identifiers with ordinal, case-sensitive string equality.
		/// </summary>
		public override bool Equals(PM80GroupOU other)
		{
			return Identifier.Equals(other.Identifier);
		}

		public override bool Equals(object other)
		{
			return other is PM80GroupOU && Equals((PM80GroupOU)other);
		}

		public override int GetHashCode()
		{
			return Identifier.GetHashCode();
		}

		#endregion
	}
}
