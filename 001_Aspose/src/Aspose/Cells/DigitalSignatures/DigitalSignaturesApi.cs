/*
 * Hash algorithms and signature key types are both numbered from 1, so the value 0 matches no
 * member.
 */
using System.Resources;
namespace Aspose.Cells.DigitalSignatures
{
	internal enum SignatureHashAlgorithm
	{
		SHA1 = 1,
		SHA256 = 2,
		MD5 = 3
	}
	internal enum SignatureKeyType
	{
		DSA = 1,
		RSA = 2,
		EC = 3
	}
}
