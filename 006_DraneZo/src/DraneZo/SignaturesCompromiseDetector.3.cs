/*
 * Decides whether a PDF's signatures are uncompromised and together reach the end of the file. It
 * either uses a PdfFileSignature it is given or creates and disposes one itself. It marks a
 * signature compromised when DocumentSanitizer finds an embedded CRL for its dictionary entry.
 * When nothing is flagged, it checks the signatures' four-integer ranges against the file length.
 * Findings go into the CompromiseCheckResult that the public Check returns through its out
 * parameter.
 */
using System;
using System.Collections.Generic;
using DraneZo.Facades;
using DraneZo.Signatures;

namespace DraneZo
{
    /// <summary>
    /// Provides capabilities to detect compromised signatures.
    /// </summary>
    public sealed class SignaturesCompromiseDetector
    {
        /// <summary>
        /// Null when built from a Document, which makes Check create and dispose its own
        /// PdfFileSignature; the internal constructor reuses the caller's instance, and Check never
        /// disposes that one.
        /// </summary>
        private readonly PdfFileSignature _signature;
        private readonly Document _document;
        private readonly DocumentSanitizer _revisionsHelper;

        /// <summary>
        /// Creates instance of the <see cref="SignaturesCompromiseDetector"/> class.
        /// </summary>
        /// <param name="document">Document.</param>
        public SignaturesCompromiseDetector(Document document)
        {
            this._document = document;
            this._revisionsHelper = new DocumentSanitizer(document.reader);
        }

        internal SignaturesCompromiseDetector(PdfFileSignature signature)
        {
            this._signature = signature;
            this._document = signature.Document;
            this._revisionsHelper = new DocumentSanitizer(this._document.reader);
        }

        /// <summary>
        /// Checks PDF document on compromise of digital signatures.
        /// </summary>
        /// <param name="compromiseCheckResult"><see cref="CompromiseCheckResult"/> object, which contains information about
        /// certificate compromise.</param>
        /// <returns><c>True</c> if document does not contain compromised signatures; otherwise, <c>false</c>.</returns>
        public bool Check(out CompromiseCheckResult compromiseCheckResult)
        {
            compromiseCheckResult = new CompromiseCheckResult();
            List<INamedObjectCollection> certRevocations = new List<INamedObjectCollection>();

            // CheckSignatures returning true means there are no signature names; Check then
            // reports true with coverage set to Undefined.
            if (this._signature != null)
            {
                if (this.CheckSignatures(compromiseCheckResult, this._signature))
                {
                    return true;
                }

                this.Check(compromiseCheckResult, this._signature, certRevocations);
                
            }
            else
            {
                PdfFileSignature signature = new PdfFileSignature(this._document);
                try
                {
                    if (this.CheckSignatures(compromiseCheckResult, signature))
                    {
                        return true;
                    }

                    this.Check(compromiseCheckResult, signature, certRevocations);
                }
                finally
                {
                    ((IDisposable)signature).Dispose();
                }
            }

            // After a full check, true requires EntirelySigned coverage and no flagged signature.
            // The private Check never sets EntirelySigned itself, so passing byte ranges leave
            // whatever coverage the new CompromiseCheckResult started with.
            if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned)
            {
                return compromiseCheckResult.HasCompromisedSignatures == false;
            }

            return false;
        }

        private bool CheckSignatures(CompromiseCheckResult result, PdfFileSignature signature)
        {
            if (signature.GetSignatureNames(true).Count == 0)
            {
                result.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Entries are collected for every signature name that has one, even after another has been
        /// flagged. Once anything is flagged, coverage becomes Undefined and the byte-range check
        /// is skipped.
        /// </summary>
        private void Check(CompromiseCheckResult result, PdfFileSignature signature, List<INamedObjectCollection> certRevocations)
        {
            foreach (SignatureName name in signature.GetSignatureNames(true))
            {
                INamedObjectCollection pdfSignature = name.GetSignatureDictionaryEntry();
                if (pdfSignature == null)
                {
                    continue;
                }

                certRevocations.Add(pdfSignature);

                if (!this._revisionsHelper.FindEmbeddedCrl(pdfSignature).IsEmpty)
                {
                    result.AddCompromisedSignatureName(name);
                }
            }

            if (result.HasCompromisedSignatures)
            {
                result.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                return;
            }

            // Only a failing byte-range check changes coverage here, to PartiallySigned.
            if (!this.CheckByteRange(certRevocations))
            {
                result.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
            }
        }

        /// <summary>
        /// No collected entries counts as a failure.
        /// </summary>
        private bool CheckByteRange(List<INamedObjectCollection> certRevocations)
        {
            if (certRevocations.Count == 0)
            {
                return false;
            }
            
            IntegerRange[] integerRanges;
            int rangesCounter;
            // The file's data length is the end point the ranges must reach.
            long docLength = _document.reader.GetStreamReader().GetBaseDocument().GetFileData().Length;
            int start;
            int firstLength;
            int secondStart;
            int secondLength;
            int counter;

            // With one signature, its first part must start at byte 0 and its second part must end
            // exactly at the file length; the first length is not read. Example: [0, 1000, 1500,
            // 500] on a 2000-byte file passes, since 1500 + 500 = 2000.
            if (certRevocations.Count == 1)
            {
                IItemList3 range = certRevocations[0][ResourceStrings.GetString(937287336)].GetLayout();
                start = range[0].GetSource().IntegerValue();
                secondStart = range[2].GetSource().IntegerValue();
                secondLength = range[3].GetSource().IntegerValue();

                return start == 0 && secondStart + secondLength == docLength;
            }

            integerRanges = new IntegerRange[certRevocations.Count];
            rangesCounter = 0;

            foreach (INamedObjectCollection certificateRevocation in certRevocations)
            {
                IItemList3 range = certificateRevocation[ResourceStrings.GetString(937287336)].GetLayout();
                start = range[0].GetSource().IntegerValue();
                firstLength = range[1].GetSource().IntegerValue();
                secondStart = range[2].GetSource().IntegerValue();
                secondLength = range[3].GetSource().IntegerValue();

                // With several signatures, each one must also start at byte 0; the first that does
                // not fails the check.
                if (start != 0)
                {
                    return false;
                }

                integerRanges[rangesCounter++] = new IntegerRange(start, firstLength, secondStart, secondLength);
            }

            // After sorting, the last range's GetEnd must equal the file length, and each range's
            // GetEnd must be below the next range's secondStart. Example: ends of 1200 and 2000,
            // with the second range's secondStart at 1500, pass on a 2000-byte file, since 1200 <
            // 1500.
            IntegerRange.Sort(integerRanges);

            if (integerRanges[integerRanges.Length - 1].GetEnd() != docLength)
            {
                return false;
            }

            for (counter = 0; counter < integerRanges.Length - 1; counter++)
            {
                if (integerRanges[counter].GetEnd() >= integerRanges[counter + 1].secondStart)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
