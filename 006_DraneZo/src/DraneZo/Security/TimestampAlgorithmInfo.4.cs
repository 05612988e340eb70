using System.Text;

namespace DraneZo.Security;

/// <summary> 
/// Encapsulates a signature algorithm that is digitally signed with timestamp.
/// </summary>
public sealed class TimestampAlgorithmInfo : SignatureAlgorithmInfo
{
    /// <summary>
    /// Gets the digest hash algorithm for content.
    /// </summary>
    public readonly DigestHashAlgorithm ContentHashAlgorithm;

    /// <summary>
    /// The standard is always Rfc3161 and the type is always Timestamp. The base
    /// DigestHashAlgorithm and ContentHashAlgorithm are stored separately and may differ.
    /// </summary>
    internal TimestampAlgorithmInfo(DigestHashAlgorithm digestHashAlgorithm,
        DigestHashAlgorithm contentHashAlgorithm) : base(CryptographicStandard.Rfc3161, digestHashAlgorithm,
        SignatureAlgorithmType.Timestamp)
    {
        ContentHashAlgorithm = contentHashAlgorithm;
    }

    /// <summary>
    /// Writes the whole information, followed by the content hash algorithm.
    /// </summary>
    /// <returns>
    /// A string builder holding the text that represents the current object.
    /// </returns>
    protected override StringBuilder FillText()
    {
        // This adds ",\nContentHashAlgorithm: Z" after the three base lines.
        return base.FillText().Append(',').AppendLine().Append(nameof(ContentHashAlgorithm)).Append(':').Append(' ')
            .Append(ContentHashAlgorithm);
    }
}
