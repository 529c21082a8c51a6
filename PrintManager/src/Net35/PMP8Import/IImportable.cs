namespace PrintManager.Net35.PMP8Import
{
	/// <summary>
	/// An item an ImportCollection can cache: Identifier is its primary key, and a DatabaseID of 0
	/// means not stored unless AllowNULLDatabaseID is true.
	/// </summary>
	public interface IImportable<T>
	{
		string Identifier { get; }

		int DatabaseID { get; }

		bool AllowNULLDatabaseID { get; }
	}
}
