using System.Collections.Generic;
using DraneZo.Facades;

namespace DraneZo.Signatures;

/// <summary>
/// Represents compromise check result.
/// </summary>
public sealed class CompromiseCheckResult
{
    private SignaturesCoverage signaturesCoverage;

    /// <summary>
    /// Gets a <see cref="T:System.Collections.Generic.IList`1" /> of compromised signatures.
    /// </summary>
    public readonly IList<SignatureName> CompromisedSignatures;

    /// <summary>
    /// Gets a value indicating whether this instance has compromised signatures.
    /// </summary>
    public bool HasCompromisedSignatures => CompromisedSignatures.Count > 0;

    /// <summary>
    /// Gets signatures coverage.
    /// </summary>
    public SignaturesCoverage SignaturesCoverage => signaturesCoverage;

    internal CompromiseCheckResult()
    {
        // Coverage starts as EntirelySigned, and the detector only ever downgrades it. The list is
        // created empty, so HasCompromisedSignatures is false until a signature is added.
        SetCoverage(SignaturesCoverage.EntirelySigned);
        CompromisedSignatures = new List<SignatureName>();
    }

    internal void SetCoverage(SignaturesCoverage value)
    {
        signaturesCoverage = value;
    }

    internal void AddCompromisedSignature(SignatureName signature)
    {
        CompromisedSignatures.Add(signature);
    }
}
