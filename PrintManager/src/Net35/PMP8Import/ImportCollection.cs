/*
 * Caches imported items by case-insensitive key so each item is resolved against the database only
 * once. InsertGetItem first checks the cache. On a miss it calls the subclass's LookupItem to
 * obtain a DatabaseID, then stores the item under its Identifier and under every non-empty string
 * property tagged IndexBy. GetByKey can then find the item by any of those names. Keys are
 * lowercased both when stored and when looked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrintManager.Common;
using PrintManager.Repositories;

namespace PrintManager.Net35.PMP8Import
{
    public abstract class ImportCollection<T> : IEnumerable<T> where T : class, IImportable<T> 
    {
		/// <summary>
		/// One item can sit under several keys, so Values can repeat an item.
		/// </summary>
		private readonly Dictionary<string, T> ItemsByKey = new Dictionary<string, T>();

		protected ImportRepository Repository;

		public ImportCollection(ImportRepository repo)
		{
			Repository = repo;
		}

		protected abstract T LookupItem(T keyItem);

		protected virtual bool AllowNullKeys
		{
			get
			{
				return false;
			}
		}

		protected virtual string DefaultKey
		{
			get
			{
				return ".";
			}
		}

		public T InsertGetItem(T itemKey)
		{
			if (itemKey == null)
			{
				return null;
			}
			
			// An empty Identifier throws in GetByKey unless AllowNullKeys is true.
			T item = GetByKey(itemKey.Identifier.ToLower());

			if (item == null)
			{
				item = LookupItem(itemKey);

				if (item.DatabaseID == 0 && !item.AllowNULLDatabaseID)
				{
					throw new Exception(string.Format("Key {0} was not successfully added to the database, or DatabaseID was not assigned.", itemKey.Identifier));
				}

				// Add throws ArgumentException if the key is already present; the secondary keys
				// below use the indexer and replace whatever item held that key.
				this.ItemsByKey.Add(item.Identifier.Length == 0 ? DefaultKey.ToLower() : item.Identifier.ToLower(), item);

				// index the item for secondary lookups,
				// findng properties that are index-tagged, that are not null, in the item:
				foreach (var indexedProperty
					in typeof(T).GetProperties().Where(
						p => p.IsDefined(typeof(IndexBy), true)
							&& p.PropertyType == typeof(string)))
				{
					var indexValue = indexedProperty.GetValue(item, null) as string;

					if (!string.IsNullOrEmpty(indexValue))
					{
						this.ItemsByKey[indexValue.ToLower()] = item;
					}
				}
			}

			return item;
		}

		public int GetDatabaseID(T itemKey)
		{
			return GetDatabaseIDByKey(itemKey.Identifier.ToLower());
		}

		public T GetByKey(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				if (AllowNullKeys)
				{
					key = DefaultKey;
				}
				else
				{
					throw new ArgumentException("Lookup key cannot be null");
				}
			}
			key = key.ToLower();

			T item;
			if (this.ItemsByKey.TryGetValue(key, out item))
			{
				return item;
			}
			return null;
		}

		public int GetDatabaseIDByKey(string key)
		{
			// GetByKey returns null for an unknown key, so this throws NullReferenceException in
			// that case.
			return GetByKey(key).DatabaseID;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ItemsByKey.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Count
		{
			get
			{
				// Counts keys, not items: an item indexed under three names counts three times.
				return ItemsByKey.Count;
			}
		}

		public int DistinctCount
		{
			get
			{
				return Distinct.Count();
			}
		}

		public IEnumerable<T> Distinct
		{
			get
			{
				return ItemsByKey.Values.Distinct(x => x.DatabaseID);
			}
		}
	}
}
