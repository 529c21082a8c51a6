namespace PrintManager.Net35.PMP8Import
{
	/// <summary>
	/// The legacy DenyDuplexSetting column (an int). Only Disabled, no duplex restriction, is named;
	/// any other value is imported as its integer.
	/// </summary>
	public enum DuplexRestriction
	{
		Disabled = 0
	}
}
