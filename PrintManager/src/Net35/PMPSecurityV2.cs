using System.Security.Cryptography;
using PrintManager.Crypt;

namespace PrintManager.Net35
{
	/// <summary>
	/// PMP Security 2.0 -- less flexible algorithms, more compatible though
	/// </summary>
	/// <remarks>
	/// This class is a temporary hack for Net35 only
	/// </remarks>
	internal class PMPSecurityV2 : PMPSecurity
	{

		/// <summary>
		/// Each instance creates its own hash and cipher objects for the base class.
		/// </summary>
		internal PMPSecurityV2()
			: base(new SHA1Cng(), new SHA256Cng(), new AesCryptoServiceProvider())
		{
		}

	}
}
