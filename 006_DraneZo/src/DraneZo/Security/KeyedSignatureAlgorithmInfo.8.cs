/*
 * Adds a key size to the base signature description, and lets derived classes choose the algorithm
 * type. FillText writes a key-size line after the base lines and before any line a subclass adds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace DraneZo.Security;

public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
{
	public readonly int KeySize;

	protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize)
		: base(cryptographicStandard, digestHashAlgorithm, algorithmType)
	{
		KeySize = keySize;
	}

	protected override StringBuilder FillText()
	{
		// Continues the base text with a comma and a newline, then writes a resource-string label
		// and the key size as a number.
		StringBuilder obj = base.FillText().Append(',').AppendLine().Append(ResourceStrings.GetText(-924018989))
			.Append(':')
			.Append(' ');
		return obj.Append(KeySize);
	}
}
