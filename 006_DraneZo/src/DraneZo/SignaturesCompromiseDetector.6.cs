/*
 * Decides whether a file's signatures all verify and together cover every byte of the file,
 * reporting the outcome through a CompromiseCheckResult. It works either on a PdfFileSignature it
 * is given or on one it creates for a Document and disposes afterwards, and both paths go through
 * HasNoSignatures and CollectSignatures. CollectSignatures verifies each signature's data with the
 * SignatureVerifier. It lowers coverage from the EntirelySigned default to Undefined when any
 * signature fails, or to PartiallySigned when CoversWholeFile rejects the ranges. Check returns
 * true only for a file without signatures or one that is entirely signed with no compromised
 * signatures.
 */
using System;
using System.Collections.Generic;
using DraneZo.Facades;
using DraneZo.Signatures;

namespace DraneZo;

/// <summary>
/// Represents signatures compromise detector.
/// </summary>
public sealed class SignaturesCompromiseDetector
{
    private readonly PdfFileSignature fileSignature;

    private readonly Document document;

    private readonly SignatureVerifier verifier;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.SignaturesCompromiseDetector" /> class for the
    /// specified <paramref name="document" />.
    /// </summary>
    /// <param name="document">
    /// <see cref="T:DraneZo.Document" /> object instance that represents the file to check against.
    /// </param>
    public SignaturesCompromiseDetector(Document document)
    {
        this.document = document;
        verifier = new SignatureVerifier(document.Context);
    }

    /// <summary>
    /// Used by UnsignedContentAbsorber; keeping fileSignature lets Check reuse it instead of
    /// creating and disposing its own.
    /// </summary>
    internal SignaturesCompromiseDetector(PdfFileSignature signature)
    {
        fileSignature = signature;
        document = fileSignature.Document;
        verifier = new SignatureVerifier(document.Context);
    }

    /// <summary>
    /// Checks the file for the compromised signatures.
    /// On output, <paramref name="compromiseCheckResult" /> will contain the list of compromised signatures.
    /// </summary>
    /// <param name="compromiseCheckResult">
    /// A <see cref="T:DraneZo.Signatures.CompromiseCheckResult" /> instance that contains the list of compromised signatures.
    /// </param>
    /// <returns><c>true</c> if no compromised signatures were found, <c>false</c> otherwise.</returns>
    public bool Check(out CompromiseCheckResult compromiseCheckResult)
    {
        // The result starts as EntirelySigned with no compromised signatures, and the helpers only
        // lower that.
        compromiseCheckResult = new CompromiseCheckResult();
        List<IPropertyMap> signatures = new List<IPropertyMap>();
        if (fileSignature != null)
        {
            // A file without signatures returns true with coverage Undefined, so callers must read
            // the coverage to tell it apart from a fully signed file.
            if (HasNoSignatures(compromiseCheckResult, fileSignature))
            {
                return true;
            }
            CollectSignatures(compromiseCheckResult, fileSignature, signatures);
        }
        else
        {
            // Created only for this call and disposed in finally, including on the early return.
            PdfFileSignature pdfFileSignature = new PdfFileSignature(document);
            try
            {
                if (HasNoSignatures(compromiseCheckResult, pdfFileSignature))
                {
                    return true;
                }
                CollectSignatures(compromiseCheckResult, pdfFileSignature, signatures);
            }
            finally
            {
                ((IDisposable)pdfFileSignature).Dispose();
            }
        }
        // Any coverage other than EntirelySigned returns false.
        if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned)
        {
            return !compromiseCheckResult.HasCompromisedSignatures;
        }
        return false;
    }

    private bool HasNoSignatures(CompromiseCheckResult result, PdfFileSignature signature)
    {
        if (signature.GetSignatureNames(true).Count == 0)
        {
            result.SetCoverage(SignaturesCoverage.Undefined);
            return true;
        }
        return false;
    }

    private void CollectSignatures(CompromiseCheckResult result, PdfFileSignature signature, List<IPropertyMap> signatures)
    {
        IPropertyMap signatureData = null;
        foreach (SignatureName signatureName in signature.GetSignatureNames(true))
        {
            signatureData = signatureName.GetSignatureData();
            if (signatureData == null)
            {
                continue;
            }
            signatures.Add(signatureData);
            if (!verifier.Verify(signatureData).IsValid)
            {
                result.AddCompromisedSignature(signatureName);
            }
        }
        // Compromised signatures take precedence, and coverage against the file length is not
        // computed for them.
        if (result.HasCompromisedSignatures)
        {
            result.SetCoverage(SignaturesCoverage.Undefined);
        }
        else if (!CoversWholeFile(signatures))
        {
            result.SetCoverage(SignaturesCoverage.PartiallySigned);
        }
    }

    private bool CoversWholeFile(List<IPropertyMap> signatures)
    {
        if (signatures.Count == 0)
        {
            return false;
        }
        // Total file length in bytes, taken from the parser's stream buffer.
        long num = document.Context.GetParser().GetStream()
            .GetBuffer()
            .Length;
        // With one signature, the range must start at 0 and its second segment must end at the
        // file end: for a 1000-byte file, [0, 400, 600, 400] passes because 600 + 400 = 1000,
        // while [0, 400, 600, 300] fails.
        if (signatures.Count == 1)
        {
            INodeList2 range = signatures[0][ResourceStrings.GetString(8487736)].ToArray();
            int num2 = range[0].ToNumber().ToInt32();
            int num3 = range[2].ToNumber().ToInt32();
            int num4 = range[3].ToNumber().ToInt32();
            if (num2 != 0 || num3 + num4 != num)
            {
                return false;
            }
        }
        else
        {
            ByteRange[] array = new ByteRange[signatures.Count];
            int num5 = 0;
            foreach (IPropertyMap signature in signatures)
            {
                INodeList2 range2 = signature[ResourceStrings.GetString(8487736)].ToArray();
                int num6 = range2[0].ToNumber().ToInt32();
                int num7 = range2[1].ToNumber().ToInt32();
                int num8 = range2[2].ToNumber().ToInt32();
                int num9 = range2[3].ToNumber().ToInt32();
                // Every range must start at offset 0; otherwise the file counts as not covered.
                if (num6 != 0)
                {
                    return false;
                }
                array[num5++] = new ByteRange(num6, num7, num8, num9);
            }
            // After sorting, the last range must end at the file length, and each range must end
            // before the next one starts; a range whose end reaches or passes the following start
            // returns false.
            ByteRange.Sort(array);
            if (array[^1].GetEnd() != num)
            {
                return false;
            }
            for (int i = 0; i < array.Length - 1; i++)
            {
                if (array[i].GetEnd() >= array[i + 1].Start)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
