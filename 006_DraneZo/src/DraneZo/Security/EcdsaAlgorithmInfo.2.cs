/*
 * Describes an ECDSA signature algorithm. It passes Ecdsa as the type to the base and records the
 * curve name.
 */
using System.Text;

namespace DraneZo.Security;

public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
{
	public readonly string EccName;

	internal EcdsaAlgorithmInfo(CryptographicStandard standard, DigestHashAlgorithm hashAlgorithm, int keyLength, string eccName)
		: base(standard, hashAlgorithm, SignatureAlgorithmType.Ecdsa, keyLength)
	{
		EccName = eccName;
	}

	/// <summary>
	/// Extends the base text with a comma, a line break, a looked-up label, a colon, a space and
	/// then EccName.
	/// </summary>
	protected override StringBuilder FillText()
	{
		return base.FillText().Append(',').AppendLine()
			.Append(StringTable5.Lookup(-844442334))
			.Append(':')
			.Append(' ')
			.Append(EccName);
	}
}
