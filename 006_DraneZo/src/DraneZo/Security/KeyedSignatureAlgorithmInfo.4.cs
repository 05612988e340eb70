using System.Text;

namespace DraneZo.Security;

/// <summary>
/// Describes the signature algorithm.
/// </summary>
public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
{
    /// <summary>
    /// Gets the size of the key.
    /// </summary>
    public readonly int KeySize;

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyedSignatureAlgorithmInfo"/> class.
    /// </summary>
    /// <param name="cryptographicStandard">The cryptographic standard.</param>
    /// <param name="digestHashAlgorithm">The digest hash algorithm.</param>
    /// <param name="algorithmType">Type of the algorithm.</param>
    /// <param name="keySize">Size of key in bits.</param>
    protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard,
        DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType, int keySize) : base(
        cryptographicStandard, digestHashAlgorithm, algorithmType)
    {
        // The key size is in bits, for example 2048.
        KeySize = keySize;
    }

    /// <summary>
    /// Writes the whole information, followed by the key size.
    /// </summary>
    /// <returns>
    /// A string builder holding the text that represents the current object.
    /// </returns>
    protected override StringBuilder FillText()
    {
        // This adds one line after the base text, such as ",\nKeySize: 2048". The base text ends
        // without a comma, so the comma is added here.
        return base.FillText().Append(',').AppendLine().Append(nameof(KeySize)).Append(':').Append(' ').Append(KeySize);
    }
}
