using Microsoft.Win32;
using System;

namespace PrintManager.Common
{
	public static class RegistryExtensions
	{
		/// <summary>
		/// Copies keys and values to another registry hive
		/// </summary>
		/// <param name="src">Not null Registry Hive Key</param>
		/// <param name="dst">Not null Registry Hive Key</param>
		public static void CopyTo(this RegistryKey src, RegistryKey dst)
		{
			// Copy Values
			foreach (var value in src.GetValueNames())
			{
				// Passing the source value kind keeps the destination's registry type the same as
				// the source's.
				dst.SetValue(value, src.GetValue(value), src.GetValueKind(value));
			}
			// Copy SubKeys
			foreach (var subKey in src.GetSubKeyNames())
			{
				using (var srcSubKey = src.OpenSubKey(subKey, false))
				{
					// CreateSubKey opens the subkey if it already exists in the destination.
					using (var dstSubKey = dst.CreateSubKey(subKey))
					{
						CopyTo(srcSubKey, dstSubKey);
					}
				}
			}
		}

		/// <summary>
		/// Copies a key from one registry hive to another
		/// </summary>
		/// <param name="src">Not null Registry Hive Key</param>
		/// <param name="dst">Not null Registry Hive Key</param>
		/// <param name="valueName">Not null value name</param>
		public static void CopyValue(this RegistryKey src, RegistryKey dst, String valueName)
		{
			dst.SetValue(valueName, src.GetValue(valueName), src.GetValueKind(valueName));
		}

		/// <summary>
		/// Gets a byte[] value from the registry
		/// </summary>
		/// <param name="root">The root to search from</param>
		/// <param name="path">The path within the root</param>
		/// <param name="value">The value</param>
		/// <param name="defaultValue">An optional default value</param>
		/// <returns>A byte array, or null</returns>
		public static byte[] GetRegistryValueAsBinary(this RegistryKey root, string path, string value, byte[] defaultValue = null)
		{
			// A value of any non-binary registry type also falls back to defaultValue.
			return (root.GetRegistryValueSafe(path, value) as byte[]) ?? defaultValue;
		}

		public static bool GetRegistryValueAsBinaryBool(this RegistryKey root, string path, string value, bool defaultValue = false)
		{
			var bValue = root.GetRegistryValueAsBinary(path, value);
			if (bValue != null)
			{
				foreach (var item in bValue)
				{
					// Any non-zero byte makes the result true; otherwise, including an empty or
					// missing value, defaultValue is returned.
					if (item > 0)
					{
						return true;
					}
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// Gets a value from the registry
		/// </summary>
		/// <param name="root">the root to look for</param>
		/// <param name="path">The sub key -- note that this is the path AFTER the last backslash</param>
		/// <param name="value">The reg value</param>
		/// <returns>An object whose type can be cast dynamically; null on any error</returns>
		private static object GetRegistryValueSafe(this RegistryKey root, string path, string value)
		{
			// Any failure, such as a missing key (null from OpenSubKey) or denied access, yields
			// null.
			try
			{
				using (var regRoot = root.OpenSubKey(path, false))
				{
					return regRoot.GetValue(value);
				}
			}
			catch
			{
				;// Only noop on exception: and probably the exceptions will be ArgumentNullException and ObjectDisposedException
			}

			// Return the default
			return null;
		}
	}
}
