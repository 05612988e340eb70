/*
 * Checks every signature in a document for compromise and for coverage of the file's bytes. Check
 * lists the signature names, fetches each one's properties dictionary, verifies it with
 * SignatureSanitizer and records every failure in the result. If any signature fails, coverage
 * becomes Undefined. Otherwise IsEntirelySigned compares the stored byte ranges with the file
 * length and may downgrade coverage to PartiallySigned. Check returns true only when coverage is
 * still EntirelySigned and nothing failed, except when there are no signatures at all.
 */
using System;
using System.Collections.Generic;
using DraneZo.Signatures;
using DraneZo.Facades;
using DraneZo.Security;

namespace DraneZo
{
    public sealed class SignaturesCompromiseDetector
    {
        private readonly Document _document;

        private readonly SignatureSanitizer _verifier;

        public SignaturesCompromiseDetector(Document document)
        {
            _document = document;
            // Built once over the document's core object and reused for every signature in each
            // call to Check.
            _verifier = new SignatureSanitizer(document.coreDocument);
        }

        public bool Check(out CompromiseCheckResult compromiseCheckResult)
        {
            compromiseCheckResult = new CompromiseCheckResult();
            IList<DraneZo.Facades.SignatureName> signatureNames;
            List<IDictionaryNode> signatures = new List<IDictionaryNode>();
            using (var pdfFileSignature = new PdfFileSignature(_document))
            {
                signatureNames = pdfFileSignature.GetSignatureNames(true);
                // With no signatures, coverage becomes Undefined and Check returns true here
                // without reaching the final test.
                if (signatureNames.Count == 0)
                {
                    compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                    return true;
                }
                foreach (var signatureDef in signatureNames)
                {
                    IDictionaryNode dict = signatureDef.GetSignatureProperties();
                    // Signatures without a properties dictionary are skipped, so they are neither
                    // verified nor counted toward coverage.
                    if (dict == null)
                    {
                        continue;
                    }
                    signatures.Add(dict);
                    var result = _verifier.Verify(dict);
                    if (!result.IsValid)
                    {
                        compromiseCheckResult.AddCompromisedSignature(signatureDef);
                    }
                }

                // The coverage test runs only when every verified signature passed, so a
                // compromise always leaves coverage Undefined.
                if (compromiseCheckResult.HasCompromisedSignatures)
                {
                    compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                }
                else if (!IsEntirelySigned(signatures))
                {
                    compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
                }
            }
            return compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned && !compromiseCheckResult.HasCompromisedSignatures;
        }

        private bool IsEntirelySigned(List<IDictionaryNode> signatures)
        {
            // Reached when every dictionary was null; that case counts as not entirely signed.
            if (signatures.Count == 0) { return false; }
            ByteRange[] ranges;
            long fileLength = _document.coreDocument.GetParser().GetReader().GetStream().Length;
            if (signatures.Count == 1)
            {
                IObjectList values = signatures[0]["Reference"].GetRect();
                var first = values[0].GetFilter().ToInt32();
                var offset = values[2].GetFilter().ToInt32();
                var length = values[3].GetFilter().ToInt32();
                // For example, values 0, x, 1000, 500 on a 1500-byte file give 0 and 1000 + 500 =
                // 1500, so the result is true.
                return first == 0 && (offset + length) == fileLength;
            }
            ranges = new ByteRange[signatures.Count];
            var index = 0;

            foreach (var sigDict in signatures)
            {
                IObjectList values = sigDict["Reference"].GetRect();
                {
                    var flag = values[0].GetFilter().ToInt32();
                    var start = values[1].GetFilter().ToInt32();
                    var offset = values[2].GetFilter().ToInt32();
                    var length = values[3].GetFilter().ToInt32();
                    // A nonzero first value in any signature makes the whole check fail at once.
                    if (flag != 0)
                    {
                        return false;
                    }
                    ranges[index++] = new ByteRange(flag, start, offset, length);
                }
            }

            SortArrayByEndPosition(ranges);

            if (ranges[ranges.Length - 1].ComputeEnd() != fileLength)
            {
                return false;
            }

            // For example, ranges ending at 150 and 400 on a 400-byte file pass when the second
            // starts at 200, because the last end equals the length and 150 < 200.
            for (var i = 0; i < ranges.Length - 1; i++)
            {
                if (ranges[i].ComputeEnd() >= ranges[i + 1].start)
                {
                    return false;
                }
            }
            return true;
        }

        private static void SortArrayByEndPosition(ByteRange[] ranges)
        {
            // Orders ranges by their end; Array.Sort is unstable, so ranges with equal ends keep
            // no fixed order.
            Array.Sort(ranges, (x, y) => (x.offset + x.length).CompareTo(y.offset + y.length));
        }

        private struct ByteRange
        {
            internal readonly int flag;
            internal readonly int start;
            internal readonly int offset;
            internal readonly int length;

            internal ByteRange(int flag, int start, int offset, int length)
            {
                this.flag = flag;
                this.start = start;
                this.offset = offset;
                this.length = length;
            }

            internal int ComputeEnd()
            {
                return offset + length;
            }
        }
    }
}
