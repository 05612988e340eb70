/*
 * Describes an ECDSA signature: the algorithm type is fixed to Ecdsa, and EccName is added to the
 * key size and base fields. FillText puts a final line for EccName after the lines written by the
 * base classes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace DraneZo.Security;

public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
{
	public readonly string EccName;

	internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, int keySize, string eccName)
		: base(cryptographicStandard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
	{
		EccName = eccName;
	}

	protected override StringBuilder FillText()
	{
		// Adds a comma, a newline, a resource-string label, ": " and the curve name, so the curve
		// name ends up last in ToString output.
		StringBuilder obj = base.FillText().Append(',').AppendLine().Append(ResourceStrings.GetText(-924019870))
			.Append(':')
			.Append(' ');
		return obj.Append(EccName);
	}
}
