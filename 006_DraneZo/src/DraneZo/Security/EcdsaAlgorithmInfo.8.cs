namespace DraneZo.Security;

/// <summary>
/// Provides detailed information about algorithm family suitable for verifying ECDSA signatures.
/// </summary>
/// <param name="standard"><inheritdoc cref="KeyedSignatureAlgorithmInfo.Standard"/></param>
/// <param name="hashAlgorithm"><inheritdoc cref="KeyedSignatureAlgorithmInfo.DigestAlgorithm"/></param>
/// <param name="type">Must be <see cref="SignatureAlgorithmType.Ecdsa"/></param>
/// <param name="keySizeBits">
/// <inheritdoc cref="KeyedSignatureAlgorithmInfo.VerificationKeySizeBits"/>
/// </param>
/// <param name="eccName">
/// <inheritdoc cref="EccName"/>
/// </param>
public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
{
    /// <summary>
    /// The type is always Ecdsa and callers cannot pass another. The curve name is not checked.
    /// </summary>
    internal EcdsaAlgorithmInfo(
        CryptographicStandard standard, DigestHashAlgorithm hashAlgorithm,
        int keySizeBits, string eccName
    )
        : base(standard, hashAlgorithm, SignatureAlgorithmType.Ecdsa, keySizeBits)
    {
        // This is stored as given. A null name makes FillText add only the label, since
        // StringBuilder ignores a null string.
        EccName = eccName;
    }

    /// <summary>
    /// Gets the friendly name of elliptic curve used for verifying signatures of this family.
    /// This member is internal-use only.
    /// </summary>
    public readonly string EccName;

    /// <inheritdoc/>
    protected override System.Text.StringBuilder FillText()
        => base.FillText().Append(',').AppendLine().Append(nameof(EccName)).Append(':').Append(' ')
            .Append(EccName);
}
