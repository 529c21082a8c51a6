using System;
using System.IO;

namespace PrintManager.Common
{
	/// <summary>
	///  Extensions to the IO methods in System.IO
	/// </summary>
	public static class IOExtensions
	{
		/// <summary>
		/// Same as CopyTo but rejects null streams up front; the default buffer here is 80 KB
		/// (81920 bytes).
		/// </summary>
		public static void CopyToSafe(this Stream source, Stream destination, int bufferSize = 80 * 1024)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}

			CopyTo(source, destination, bufferSize);
		}

		/// <summary>
		/// .NET 2 doesn't have a Stream.CopyTo instance method
		/// </summary>
		/// <param name="input"></param>
		/// <param name="output"></param>
		/// <param name="bufferSize"></param>
		public static void CopyTo(this Stream input, Stream output, int bufferSize = 4096)
		{
			byte[] buffer = new byte[bufferSize];
			int read;
			// Read returning 0 marks end of stream; a short read writes only the bytes read.
			// Neither stream is flushed, closed or rewound.
			while ((read = input.Read(buffer, 0, bufferSize)) > 0)
			{
				output.Write(buffer, 0, read);
			}
		}
	}
}
