/*
 * Returns a new instance as a HashAlgorithm, hiding the inherited static Create.
 */
using System.Security.Cryptography;

internal sealed class Sha3384Factory : SizedHashAlgorithm
{
	internal static new HashAlgorithm Create()
	{
		return new Sha3384Factory();
	}
}
