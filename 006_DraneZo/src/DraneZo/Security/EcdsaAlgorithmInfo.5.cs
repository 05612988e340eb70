/*
 * Signature algorithm info for ECDSA that also carries a curve name.
 */
using System.Text;
using DraneZo.Security;

namespace DraneZo.Security;

public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
{
	public readonly string EccName;

	internal EcdsaAlgorithmInfo(CryptographicStandard standard, DigestHashAlgorithm hashAlgorithm, int securityBits, string eccName)
		: base(standard, hashAlgorithm, SignatureAlgorithmType.Ecdsa, securityBits)
	{
		EccName = eccName;
	}

	/// <summary>
	/// Adds to the base text a comma, a line break, a table label, a colon, a space and EccName.
	/// </summary>
	protected override StringBuilder FillText()
	{
		return base.FillText().Append(',').AppendLine()
			.Append(StringTable2.GetString2(-1500504759))
			.Append(':')
			.Append(' ')
			.Append(EccName);
	}
}
