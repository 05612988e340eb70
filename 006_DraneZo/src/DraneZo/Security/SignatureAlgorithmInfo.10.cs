using System.Text;

namespace DraneZo.Security;

/// <summary>
/// Contains a text presentation in English about digital signature algorithm and its characteristics.
/// </summary>
public abstract class SignatureAlgorithmInfo
{
    /// <summary>
    /// Null until SetSignatureName is called. A SignatureName read before then returns null.
    /// </summary>
    private string signatureName;

    /// <summary>
    /// Gets verbal text of signing algorithm. You can specify the own text through instantiating of class <see cref="DraneZo.Facades.PdfFileSignature"/>
    /// and using the <see cref="DraneZo.Facades.PdfFileSignature.VerbalAlgorithmName"/> property.
    /// </summary>
	public string SignatureName => signatureName;

    /// <summary>
    /// Overwrites any earlier name. A null argument resets SignatureName to null.
    /// </summary>
    internal void SetSignatureName(string s) => signatureName = s;

    /// <summary>
    /// Gets a type of signature algorithm.
    /// </summary>
    public readonly SignatureAlgorithmType AlgorithmType;

    /// <summary>
    /// Gets a protocol was used for signature creation.
    /// </summary>
    public readonly CryptographicStandard CryptographicStandard;

    /// <summary>
    /// Gets a hashing algorithm was used for signature creation.
    /// </summary>
    public readonly DigestHashAlgorithm DigestHashAlgorithm;

    protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard,
        DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
    {
        this.CryptographicStandard = cryptographicStandard;
        this.DigestHashAlgorithm = digestHashAlgorithm;
        this.AlgorithmType = algorithmType;
    }

    /// <summary>
    /// Builds three lines in the form "Name: Value,". Enum values appear by their names. The last
    /// line has no trailing comma, so each override must append "," and a line break before its own
    /// entry.
    /// </summary>
    protected virtual StringBuilder FillText()
        => new StringBuilder(nameof(this.AlgorithmType)).Append(':').Append(' ')
            .Append(this.AlgorithmType).Append(',').AppendLine()
            .Append(nameof(this.CryptographicStandard)).Append(':').Append(' ')
            .Append(this.CryptographicStandard).Append(',').AppendLine()
            .Append(nameof(this.DigestHashAlgorithm)).Append(':').Append(' ')
            .Append(this.DigestHashAlgorithm);

    /// <summary>
    /// Gets a string representation that will contain the names of the properties and their values.
    /// </summary>
    public override string ToString() => this.FillText().ToString();
}
