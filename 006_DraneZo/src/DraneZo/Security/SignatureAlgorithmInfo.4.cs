using System.Text;

namespace DraneZo.Security;

/// <summary>
/// Abstract class that describes a signature algorithm.
/// </summary>
public abstract class SignatureAlgorithmInfo
{
    /// <summary>
    /// The name is set only through SetSignatureName and stays null until then. It is not part of
    /// FillText output.
    /// </summary>
    private string signatureName;
        
    /// <summary>
    /// Gets the type of the algorithm.
    /// </summary>
    public readonly SignatureAlgorithmType AlgorithmType;

    /// <summary>
    /// Gets the cryptographic standard.
    /// </summary>
    public readonly CryptographicStandard CryptographicStandard;

    /// <summary>
    /// Gets the digest hash algorithm.
    /// </summary>
    public readonly DigestHashAlgorithm DigestHashAlgorithm;

    /// <summary>
    /// Gets the signature name.
    /// </summary>
    public string SignatureName => signatureName;

    internal void SetSignatureName(string name)
    {
        signatureName = name;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SignatureAlgorithmInfo"/> class.
    /// </summary>
    /// <param name="cryptographicStandard">The cryptographic standard.</param>
    /// <param name="digestHashAlgorithm">The digest hash algorithm.</param>
    /// <param name="algorithmType">Type of the algorithm.</param>
    protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard,
        DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
    {
        CryptographicStandard = cryptographicStandard;
        DigestHashAlgorithm = digestHashAlgorithm;
        AlgorithmType = algorithmType;
    }

    /// <summary>
    /// Writes the whole information depending on the entities.
    /// </summary>
    /// <returns>
    /// A string builder holding the text that represents the current object.
    /// </returns>
    protected virtual StringBuilder FillText()
    {
        // The output is three lines, "AlgorithmType: X," then "CryptographicStandard: Y," then
        // "DigestHashAlgorithm: Z". There is no trailing comma, and derived classes add their own.
        // AppendLine uses Environment.NewLine.
        return new StringBuilder(nameof(AlgorithmType)).Append(':').Append(' ').Append(AlgorithmType).Append(',')
            .AppendLine().Append(nameof(CryptographicStandard)).Append(':').Append(' ').Append(CryptographicStandard)
            .Append(',')
            .AppendLine().Append(nameof(DigestHashAlgorithm)).Append(':').Append(' ').Append(DigestHashAlgorithm);
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// Writes the whole information depending on the entities.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // FillText is virtual, so the lines added by derived classes appear in the result.
        return FillText().ToString();
    }
}
