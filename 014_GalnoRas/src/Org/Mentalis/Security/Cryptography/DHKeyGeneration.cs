using System;

namespace Org.Mentalis.Security.Cryptography
{
#region DHKeyGeneration

    /// <summary>
	/// Indicates the DH key generation method. 
	/// </summary>
	internal enum DHKeyGeneration {
		/// <summary>
		/// Use a new, random DH key pair.
		/// </summary>
		Random = 0,
		/// <summary>
		/// Use a static, precalced public/private key pair.
		/// </summary>
		Static = 1
	}

#endregion
}
