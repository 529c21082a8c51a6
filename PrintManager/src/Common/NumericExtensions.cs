/*
 * Converts counts of megabytes or gigabytes to bytes using binary multiples of 1024.
 */
namespace PrintManager.Common
{
	public static class NumericExtensions
	{
		/* NOTE: We're using 1024 instead of 1000 because of standard definitions for bytes/kilobytes */
		const long kilobyte = 1024;
		const long megabyte = 1024 * kilobyte;
		const long gigabyte = 1024 * megabyte;
		const long terabyte = 1024 * gigabyte;
		const long petabyte = 1024 * terabyte;
		const long exabyte = 1024 * petabyte;


		public static long Megabytes(this long value)
		{
			return value * megabyte;
		}

		/// <summary>
		/// The int is widened to long before multiplying, so 5.Megabytes() gives 5,242,880 without
		/// int overflow.
		/// </summary>
		public static long Megabytes(this int value)
		{
			return value * megabyte;
		}

		/// <summary>
		/// Inputs above about 8.6 billion overflow the long result.
		/// </summary>
		public static long Gigabytes(this long value)
		{
			return value * gigabyte;
		}

		public static long Gigabytes(this int value)
		{
			return value * gigabyte;
		}
	}
}
