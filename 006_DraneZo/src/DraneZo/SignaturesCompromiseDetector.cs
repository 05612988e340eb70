/*
 * Decides whether a signed PDF's signatures cover the whole file and whether any of them is
 * compromised. Check reuses the PdfFileSignature it was given, or else builds a temporary one over
 * the document and disposes it afterwards. When there are no signature names, Check returns true
 * at once with Undefined coverage. Otherwise FillArrayOfByteRanges marks as compromised every
 * signature whose ByteRange the ResolverChain does not report as DocumentUpdated.
 * CheckSignedCoverage then compares the ranges with the raw stream length, and Check returns true
 * only for EntirelySigned coverage with no compromised signature.
 */
using System.Collections.Generic;
using DraneZo.Facades;
using DraneZo.Sanitization;
using DraneZo.Signatures;

namespace DraneZo;

/// <summary>
/// Signatures, digital signatures and attached signatures, compromise detector.
/// </summary>
public sealed class SignaturesCompromiseDetector
{
    private readonly PdfFileSignature _pdfFileSignature;

    private readonly Document _document;

    private readonly ResolverChain _byteRangeParser;
    
    /// <summary>
    /// Creates new instance of SignaturesCompromiseDetector class.
    /// </summary>
    /// <param name="document">Document given.</param>
    public SignaturesCompromiseDetector(Document document)
    {
       _document = document;
       // This path leaves _pdfFileSignature null, which makes Check create and dispose its own
       // PdfFileSignature.
       _byteRangeParser = new ResolverChain(document.rawDocument);
    }

    internal SignaturesCompromiseDetector(PdfFileSignature pdfFileSignature)
    {
        // The caller keeps ownership of this PdfFileSignature, and Check never disposes it.
        _pdfFileSignature = pdfFileSignature;
        
        _document = pdfFileSignature.Document;
        _byteRangeParser = new ResolverChain(_document.rawDocument);
    }
    
    /// <summary>
    /// Check signatures for compromising.
    /// </summary>
    /// <param name="compromiseCheckResult">Result of check signatures for compromising.</param>
    /// <returns>True, if signatures are not compromised.</returns>
    public bool Check(out CompromiseCheckResult compromiseCheckResult)
    {
        compromiseCheckResult = new CompromiseCheckResult();
        var signedByteRanges = new List<INamedValueMap>();

        if(_pdfFileSignature != null)
        {
            // A true quick check means there are no signatures. Check then reports true with
            // Undefined coverage and collects no ranges.
            if(TryQuickCheck(compromiseCheckResult, _pdfFileSignature))
            {
                return true;
            }
            FillArrayOfByteRanges(compromiseCheckResult, this._pdfFileSignature, signedByteRanges);
        }
        else
        {
            var pdfFileSignatureTemp = new PdfFileSignature(this._document);
            try
            {
                if(TryQuickCheck(compromiseCheckResult, pdfFileSignatureTemp))
                {
                    return true;
                }
                FillArrayOfByteRanges(compromiseCheckResult, pdfFileSignatureTemp, signedByteRanges);
            }
            finally
            {
                pdfFileSignatureTemp.Dispose();
            }   
        }
        
        // FillArrayOfByteRanges sets coverage only to Undefined or PartiallySigned. Otherwise it
        // keeps the value the new CompromiseCheckResult started with.
        if(compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned)
        {
            return !compromiseCheckResult.HasCompromisedSignatures;
        }
        return false;
    }
    
    private bool TryQuickCheck(CompromiseCheckResult compromiseCheckResult, PdfFileSignature pdfFileSignature)
    {
        if(pdfFileSignature.GetSignatureNames(true).Count == 0)
        {
            compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
            return true;
        }

        return false;
    }
    
    private void FillArrayOfByteRanges(CompromiseCheckResult compromiseCheckResult, PdfFileSignature signature, 
        List<INamedValueMap> signedByteRanges)
    {
        foreach (var signatureName in signature.GetSignatureNames(true))
        {
            var singedByteRange = signatureName.GetFieldValue();
            if (singedByteRange == null)
            {
                continue;
            }
            signedByteRanges.Add(singedByteRange);

            // A signature whose resolved range does not report DocumentUpdated is recorded as
            // compromised, and the loop still goes on to the remaining signatures.
            if (!_byteRangeParser.Resolve(singedByteRange).DocumentUpdated)
            {
                compromiseCheckResult.AddCompromisedSignatureName(signatureName);
            }
        }

        // Any compromised signature makes coverage Undefined and skips the coverage test.
        if(compromiseCheckResult.HasCompromisedSignatures)
        {
            compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
            return;
        }
        
        if (!CheckSignedCoverage(signedByteRanges)) 
        {
            compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
        }
    }
    
    private bool CheckSignedCoverage(List<INamedValueMap> signedByteRangeArrays)
    {
        if(signedByteRangeArrays.Count == 0)
        {
            return false;
        }
        var documentLength = this._document.rawDocument.GetParser().GetReader().GetStream().Length;
        // With one signature, the file is covered when the first part starts at 0 and the second
        // part's start plus its length equals the stream length. For example, [0, 100, 200, 50]
        // covers a 250-byte file.
        if (signedByteRangeArrays.Count == 1)
        {
            var sbr = signedByteRangeArrays[0]["ByteRange"].GetSdl();
            var start = sbr[0].GetSm().GetInteger();
            var singleSizeA = sbr[2].GetSm().GetInteger(); 
            var singleSizeB = sbr[3].GetSm().GetInteger();
            return start == 0 && (singleSizeA + singleSizeB == documentLength);
        }

        var signedByteRanges = new OffsetRange[signedByteRangeArrays.Count];
        int index = 0;
        int startA, sizeA, startB, sizeB;
        foreach (var b in signedByteRangeArrays)
        {
            var sbr = b["ByteRange"].GetSdl();
            startA = sbr[0].GetSm().GetInteger();
            sizeA = sbr[1].GetSm().GetInteger(); 
            startB = sbr[2].GetSm().GetInteger();
            sizeB = sbr[3].GetSm().GetInteger();
            // With several signatures, every range must start at 0 or coverage is partial.
            if (startA != 0)
            {
                return false;
            }
            signedByteRanges[index++] = new OffsetRange(startA, sizeA, startB, sizeB);
        }
        
        // Expects all signatures are correct.
        OffsetRange.SortByEnd(signedByteRanges);
        // After sorting by end, the range that ends last must reach exactly the stream length.
        if (signedByteRanges[signedByteRanges.Length-1].GetDataEnd() != documentLength)
        {
            return false;
        }

        // Each range's GetDataEnd value must be below the sectorCount of the next range in end
        // order, or coverage is partial.
        for (int i = 0; i < signedByteRanges.Length-1; i++)
        {
            if (signedByteRanges[i].GetDataEnd() >= signedByteRanges[i + 1].sectorCount)
            {
                return false;
            }
        }
        return true;
    }
}
