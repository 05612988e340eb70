/*
 * Describes a timestamp signature: the standard is always Rfc3161, the type is Timestamp, and a
 * separate content hash algorithm is kept besides the digest. FillText adds a final line for
 * ContentHashAlgorithm.
 */
using System.Text;
namespace DraneZo.Security;

public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
{
	public readonly DigestHashAlgorithm ContentHashAlgorithm;

	internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm, DigestHashAlgorithm contentHashAlgorithm)
		: base(CryptographicStandard.Rfc3161, digestHashAlgorithm, SignatureAlgorithmType.Timestamp)
	{
		ContentHashAlgorithm = contentHashAlgorithm;
	}

	protected override StringBuilder FillText()
	{
		StringBuilder obj = base.FillText().Append(',').AppendLine().Append(ResourceStrings.GetText(-923998049))
			.Append(':')
			.Append(' ');
		return obj.Append((object)ContentHashAlgorithm);
	}
}
