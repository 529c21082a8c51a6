/*
 * Base for importable records: subclasses supply identity, hashing and DatabaseID, and IndexBy
 * marks the string properties that ImportCollection also indexes by.
 */
using System;

namespace PrintManager.Net35.PMP8Import
{
	public abstract class ImportItem<T> : IImportable<T>, IEquatable<T>
	{
		public abstract override int GetHashCode();
		public abstract int DatabaseID { get; }
		public abstract string Identifier { get; }

		public abstract bool Equals(T other);

		public virtual bool AllowNULLDatabaseID
		{
			get
			{
				return false;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class IndexBy : System.Attribute {}

}
