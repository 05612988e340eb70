/*
 * Decides whether the signatures of a PDF cover the whole file with none compromised. Check takes
 * signature names either from the PdfFileSignature given to the internal constructor or from one
 * it creates over the Document and disposes before returning. It returns true at once when there
 * are no signature names. For each signature dictionary, EnabledSanitizer.HasOnlyCorrectByteRange
 * flags compromised signatures. Any flag sets coverage to Undefined; otherwise
 * IsCompleteByteRanges decides whether coverage becomes PartiallySigned. Apart from the
 * no-signature case, Check returns true only for EntirelySigned coverage with no compromised
 * signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Facades;
using DraneZo.Sanitization;
using DraneZo.Signatures;

namespace DraneZo
{
    /// <summary>
    /// Allows checking if the signature has been compromised.
    /// </summary>
    public sealed class SignaturesCompromiseDetector
    {
        private readonly PdfFileSignature pdfFileSignature;
        private readonly Document document;
        /// <summary>
        /// Built over the document dictionary in both constructors, and used only to test each
        /// signature dictionary's byte range.
        /// </summary>
        private readonly EnabledSanitizer detector;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignaturesCompromiseDetector"/> class
        /// specifying the <see cref="Document"/> instance to operate on.
        /// </summary>
        /// <param name="document">The <see cref="Document"/> instance to check.</param>
        public SignaturesCompromiseDetector(Document document)
        {
            this.document = document;
            detector = new EnabledSanitizer(document.Dict);
        }

        internal SignaturesCompromiseDetector(PdfFileSignature pdfFileSignature)
        {
            this.pdfFileSignature = pdfFileSignature;
            this.document = pdfFileSignature.Document;
            detector = new EnabledSanitizer(this.document.Dict);
        }

        /// <summary>
        /// Checks if the signature has been compromised. This method tries to get access to the
        /// document with permissions by taking into account the signatures in the document.
        /// The method will check only original signatures based on ByteRanges.
        /// </summary>
        /// <returns><see langword="true"/> if there is no compromised part in the document, otherwise
        /// returns <see langword="false"/>. The result of verification will be put to
        /// <paramref name="compromiseCheckResult"/> parameter.</returns>
        public bool Check(out CompromiseCheckResult compromiseCheckResult)
        {
            compromiseCheckResult = new CompromiseCheckResult();
            List<INameValueMap> signatureDictionaries = new List<INameValueMap>();

            if (pdfFileSignature != null)
            {
                // No signatures counts as nothing compromised: Check returns true with coverage
                // Undefined, so callers must read the coverage to tell this case apart.
                if (CheckNoSignaturesInDocument(compromiseCheckResult, pdfFileSignature))
                {
                    return true;
                }

                GetSignatureDictionaries(compromiseCheckResult, pdfFileSignature, signatureDictionaries);
            }
            else
            {
                // Exists only for the duration of the check and is disposed by the using block.
                using (PdfFileSignature signature = new PdfFileSignature(document))
                {
                    if (CheckNoSignaturesInDocument(compromiseCheckResult, signature))
                    {
                        return true;
                    }

                    GetSignatureDictionaries(compromiseCheckResult, signature, signatureDictionaries);
                }
            }

            // Any coverage other than EntirelySigned makes Check return false.
            if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned)
            {
                return !compromiseCheckResult.HasCompromisedSignatures;
            }

            return false;
        }

        private bool CheckNoSignaturesInDocument(CompromiseCheckResult result, PdfFileSignature signature)
        {
            if (signature.GetSignatureNames(true).Count == 0)
            {
                result.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                return true;
            }

            return false;
        }

        private void GetSignatureDictionaries(
            CompromiseCheckResult result,
            PdfFileSignature signature,
            List<INameValueMap> signatureDictionaries)
        {
            foreach (SignatureName signName in signature.GetSignatureNames(true))
            {
                INameValueMap sigDict = signName.GetSignatureDictionary();
                if (sigDict != null)
                {
                    signatureDictionaries.Add(sigDict);
                    if (detector.HasOnlyCorrectByteRange(sigDict).Compromised)
                    {
                        // Every compromised signature is recorded, not only the first, before
                        // coverage is decided.
                        result.FillCompromisedSignature(signName);
                    }
                }
            }

            if (result.HasCompromisedSignatures)
            {
                result.SetSignaturesCoverage(SignaturesCoverage.Undefined);
            }
            else if (!IsCompleteByteRanges(signatureDictionaries))
            {
                result.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
            }
        }

        /// <summary>
        /// Checks that the signed ranges run from byte 0 to the end of the document stream. Example
        /// with one signature in a 10000-byte file: ByteRange [0 840 9000 1000] passes, because it
        /// starts at 0 and 9000 + 1000 equals 10000.
        /// </summary>
        private bool IsCompleteByteRanges(List<INameValueMap> signatureDictionaries)
        {
            if (signatureDictionaries.Count == 0)
            {
                return false;
            }

            ByteRange[] byteRanges;
            int range;

            // The file length is the count of bytes returned by ToArray on the document stream.
            long documentLength = document.Dict.GetStream().Stream.ToArray().Length;

            if (signatureDictionaries.Count == 1)
            {
                IItemCollection2 array = signatureDictionaries[0][PdfName.ByteRange].GetArray();

                int start = array[0].GetInt32();
                int range2 = array[2].GetInt32();
                int range3 = array[3].GetInt32();
                // Only the first entry and the end of the second part are checked; the first
                // part's length is not read.
                return start == 0 && range2 + range3 == documentLength;
            }
            else
            {
                byteRanges = new ByteRange[signatureDictionaries.Count];
                range = 0;
                foreach (INameValueMap signatureDictionary in signatureDictionaries)
                {
                    IItemCollection2 array = signatureDictionary[PdfName.ByteRange].GetArray();

                    int start = array[0].GetInt32();
                    int range1 = array[1].GetInt32();
                    int range2 = array[2].GetInt32();
                    int range3 = array[3].GetInt32();

                    // Every signature must start at byte 0. One that does not ends the check with
                    // false.
                    if (start != 0)
                    {
                        return false;
                    }

                    byteRanges[range++] = new ByteRange(start, range1, range2, range3);
                }
            }

            ByteRange.Sort(byteRanges);

            // After ByteRange.Sort, the last range must end exactly at the file length.
            if (byteRanges[byteRanges.Length - 1].End != documentLength)
            {
                return false;
            }

            // Each range's End must be strictly less than the next range's Start. An End equal to
            // or past that Start returns false.
            for (int i = 0; i < byteRanges.Length - 1; i++)
            {
                if (byteRanges[i].End >= byteRanges[i + 1].Start)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
