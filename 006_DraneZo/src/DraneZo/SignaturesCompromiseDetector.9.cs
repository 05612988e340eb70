/*
 * Decides whether a document's signatures are intact and whether together they span the whole
 * file. Check verifies each signature's contents through a SignatureSanitizer built once from the
 * same document, and records failures in a CompromiseCheckResult. Only when none fail does it call
 * CoversEntireDocument, which compares each ByteRange with the length of the parser's stream. The
 * result starts as EntirelySigned and drops to Undefined when there are no signatures or any is
 * compromised, or to PartiallySigned when coverage falls short.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Security;
using DraneZo.Signatures;

namespace DraneZo
{
    /// <summary>
    /// Detects whether <see cref="DraneZo.Document"/> contains compromised signatures.
    /// </summary>
    public sealed class SignaturesCompromiseDetector
    {
        private readonly Document document;
        private readonly SignatureSanitizer verificationProvider;

        /// <summary>
        /// Initializes new instance of <see cref="DraneZo.SignaturesCompromiseDetector"/>.
        /// </summary>
        /// <param name="document">Document.</param>
        public SignaturesCompromiseDetector(Document document)
        {
            this.document = document;
            this.verificationProvider = new SignatureSanitizer(document.Impl);
        }

        /// <summary>
        /// Checks document's signatures.
        /// </summary>
        /// <param name="compromiseCheckResult">Result of operation.</param>
        /// <returns>True if document is valid, otherwise false.</returns>
        public bool Check(out CompromiseCheckResult compromiseCheckResult)
        {
            // Created before any work so the out parameter is assigned on every return path,
            // including the early one for an unsigned document.
            compromiseCheckResult = new CompromiseCheckResult();

            var signatures = new List<IDocumentCollection>();

            IList<DraneZo.Facades.SignatureName> allSignatures;

            using (var pdfFileSignature = new DraneZo.Facades.PdfFileSignature(document))
            {
                allSignatures = pdfFileSignature.GetSignatureNames(true);

                // With no signatures, coverage becomes Undefined but the method still returns
                // true, the only path where true comes with a coverage other than EntirelySigned.
                if (allSignatures.Count == 0)
                {
                    compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                    return true;
                }

                foreach (var signature in allSignatures)
                {
                    var signatureContents = signature.GetContents();
                    // Signatures without contents are neither verified nor counted for coverage;
                    // if every one is skipped, the empty list makes CoversEntireDocument return
                    // false.
                    if (signatureContents == null)
                    {
                        continue;
                    }

                    signatures.Add(signatureContents);

                    if (!verificationProvider.VerifySignature(signatureContents).IsValid)
                    {
                        compromiseCheckResult.AddCompromisedSignature(signature);
                    }
                }

                if (compromiseCheckResult.HasCompromisedSignatures)
                {
                    compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                }
                else
                {
                    if (!CoversEntireDocument(signatures))
                    {
                        compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
                    }
                }
            }

            return
                compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned &&
                !compromiseCheckResult.HasCompromisedSignatures;
        }

        /// <summary>
        /// Checks if signatures cover the entire document.
        /// </summary>
        /// <param name="signatures">List of signatures.</param>
        /// <returns>True if signatures cover the entire document.</returns>
        private bool CoversEntireDocument(List<IDocumentCollection> signatures)
        {
            if (signatures.Count == 0)
            {
                return false;
            }

            // Length of the whole file as read by the parser, which the furthest-reaching second
            // byte range must match exactly.
            var documentLength = document.Impl.GetPdfDocumentState().GetParser().GetStream().Length;

            // One signature must start at byte 0 and end its second range at the file's last byte.
            // For example, ByteRange [0, 840, 960, 240] on a 1200-byte file gives 960 + 240 = 1200
            // and passes; its first length is not read.
            if (signatures.Count == 1)
            {
                var range = signatures[0]["ByteRange"].GetVector();
                var start1 = range[0].GetTag().ToInt();
                var start2 = range[2].GetTag().ToInt();
                var length2 = range[3].GetTag().ToInt();
                return start1 == 0 && start2 + length2 == documentLength;
            }
            else
            {
                var byteRanges = new ByteRangeEntry[signatures.Count];
                var index = 0;
                foreach (var signature in signatures)
                {
                    var range = signature["ByteRange"].GetVector();
                    var start1 = range[0].GetTag().ToInt();
                    var length1 = range[1].GetTag().ToInt();
                    var start2 = range[2].GetTag().ToInt();
                    var length2 = range[3].GetTag().ToInt();
                    if (start1 != 0)
                    {
                        return false;
                    }

                    byteRanges[index++] = new ByteRangeEntry(start1, length1, start2, length2);
                }

                SortSignaturesByByteRangeArrays(byteRanges);

                // After sorting, the range that ends last must end exactly at the document length.
                if (byteRanges[byteRanges.Length - 1].GetEnd() != documentLength)
                {
                    return false;
                }

                for (var i = 0; i < byteRanges.Length - 1; i++)
                {
                    // Each signature must end before the next one's first range ends. For example,
                    // ends of 500 and 1200 with the second's Length1 of 800 pass because 500 <
                    // 800, so the later signature's first range, starting at byte 0, spans the
                    // whole earlier signature.
                    if (byteRanges[i].GetEnd() >= byteRanges[i + 1].Length1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Orders entries in place by ascending end offset (Offset2 + Length2), so the last entry
        /// is the one reaching furthest into the file.
        /// </summary>
        private static void SortSignaturesByByteRangeArrays(ByteRangeEntry[] byteRanges)
        {
            Array.Sort
                (
                    byteRanges,
                    (a, b) => (a.Offset2 + a.Length2).CompareTo(b.Offset2 + b.Length2)
                );
        }

        /// <summary>
        /// The four integers of a PDF ByteRange array: the signed bytes before the signature's
        /// contents and the signed bytes after them.
        /// </summary>
        private struct ByteRangeEntry
        {
            internal readonly int Offset1;
            internal readonly int Length1;
            internal readonly int Offset2;
            internal readonly int Length2;


            internal ByteRangeEntry(int offset1, int length1, int offset2, int length2)
            {
                this.Offset1 = offset1;
                this.Length1 = length1;
                this.Offset2 = offset2;
                this.Length2 = length2;
            }

            internal int GetEnd()
            {
                return this.Offset2 + this.Length2;
            }
        }
    }
}
