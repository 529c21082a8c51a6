namespace PrintManager.Net35.PMP8Import
{
	/// <summary>
	/// A legacy user, group/OU or printer whose restrictions are imported into the table
	/// RestrictionsTableName, keyed by the column DatabaseIdentifierName = DatabaseID.
	/// </summary>
	public interface IPM80Restricted
	{
		string RestrictionsTableName { get; }
		string DatabaseIdentifierName { get; }
		int DatabaseID { get; }

		bool DenyPagesEnabled { get; }
		int DenyPagesCount { get; }

		bool DenySizeEnabled { get; }
		int DenySizeBytes { get; }

		bool DenyDuplicateEnabled { get; }
		int DenyDuplicateTime { get; }

		bool DenyColorEnabled { get; }
		bool DenyBlackWhiteEnabled { get; }

		bool DenyDayTimeEnabled { get; }
		string DenyDayTimeTimes { get; }

		bool DenyCopiesEnabled { get; }
		int DenyCopiesCount { get; }

		DuplexRestriction DenyDuplexSetting { get; }

		bool DenyJobCostEnabled { get; }
		double DenyJobCost { get; }
	}
}
