/*
 * Base description of a signature algorithm: the standard, digest and type are fixed at
 * construction, and the signature name is set afterwards by assembly code. ToString calls the
 * virtual FillText, and each subclass calls base.FillText before adding its own line. The lines
 * therefore come out base first, then each derived level in order. For an ECDSA description that
 * gives type, standard, digest, key size, then curve.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace DraneZo.Security;

public abstract class SignatureAlgorithmInfo
{
	private string signatureName;

	public readonly CryptographicStandard CryptographicStandard;

	public readonly DigestHashAlgorithm DigestHashAlgorithm;

	public readonly SignatureAlgorithmType AlgorithmType;

	public string SignatureName
	{
		get
		{
			return signatureName;
		}
	}

	internal void SetSignatureName(string value)
	{
		signatureName = value;
	}

	protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
	{
		CryptographicStandard = cryptographicStandard;
		DigestHashAlgorithm = digestHashAlgorithm;
		AlgorithmType = algorithmType;
	}

	protected virtual StringBuilder FillText()
	{
		// Writes three "label: value" lines joined by a comma and a newline, with no trailing
		// separator, so an override can add ", " plus a newline and its own line.
		StringBuilder obj = new StringBuilder(ResourceStrings.GetText(-924018974)).Append(':').Append(' ');
		return obj.Append((object)AlgorithmType).Append(',').AppendLine()
			.Append(ResourceStrings.GetText(-924018953))
			.Append(':')
			.Append(' ')
			.Append((object)CryptographicStandard)
			.Append(',')
			.AppendLine()
			.Append(ResourceStrings.GetText(-924018924))
			.Append(':')
			.Append(' ')
			.Append((object)DigestHashAlgorithm);
	}

	public override string ToString()
	{
		// Builds a new StringBuilder on every call, because FillText does not cache its result.
		return FillText().ToString();
	}
}
