/*
 * Decides whether a document's signatures are intact and together span the whole file. Check uses
 * either the signature set it was given or a temporary one it creates and disposes. It returns
 * true early when there are no signatures, leaving coverage Undefined. Otherwise each signature
 * dictionary goes through the ActiveSanitizer and is collected. Any invalid one marks the result
 * compromised with Undefined coverage. If none is invalid, IsSignedDocument compares the ByteRange
 * entries with the file length and sets PartiallySigned when they fall short.
 */
using System;
using DraneZo.Facades;
using System.Collections.Generic;
using DraneZo.Operators;
using DraneZo.Signatures;

namespace DraneZo
{
    /// <summary>
    /// Signatures compromise detector.
    /// </summary>
    public sealed class SignaturesCompromiseDetector
    {
        private readonly PdfFileSignature _FileSignature;
        private readonly Document _Document;
        private readonly ActiveSanitizer _Validator;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="document">Document to check.</param>
        public SignaturesCompromiseDetector(Document document)
        {
            _Document = document;
            _Validator = new ActiveSanitizer(document.EngineDocument);
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="fileSignature">Signature to check.</param>
        internal SignaturesCompromiseDetector(PdfFileSignature fileSignature)
        {
            _FileSignature = fileSignature;
            _Document = _FileSignature.Document;
            _Validator = new ActiveSanitizer(_Document.EngineDocument);
        }

        /// <summary>
        /// Detects signatures compromising.
        /// </summary>
        /// <returns>Result of checking.</returns>
        public bool Check(out CompromiseCheckResult compromiseCheckResult)
        {
            compromiseCheckResult = new CompromiseCheckResult();
            var coordinates = new List<PdfDictionary>();

            // _FileSignature is null only when the public Document constructor was used; then a
            // PdfFileSignature is built over the document and disposed when the checks end.
            if (_FileSignature != null)
            {
                if (IsMissingSignature(compromiseCheckResult, _FileSignature))
                {
                    // An unsigned document passes the check: true comes back with coverage
                    // Undefined, so only SignaturesCoverage tells this case apart from a fully
                    // signed file.
                    return true;
                }
                EvaluateSignatures(compromiseCheckResult, _FileSignature, coordinates);
            }
            else
            {
                using (var fileSignature = new PdfFileSignature(_Document))
                {
                    if (IsMissingSignature(compromiseCheckResult, fileSignature))
                    {
                        return true;
                    }
                    EvaluateSignatures(compromiseCheckResult, fileSignature, coordinates);
                }
            }

            // Any coverage other than EntirelySigned yields false, even when no signature was
            // compromised.
            return compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.EntirelySigned
                ? !compromiseCheckResult.HasCompromisedSignatures
                : false;
        }

        private bool IsMissingSignature(CompromiseCheckResult compromiseCheckResult, PdfFileSignature fileSignature)
        {
            if (fileSignature.GetSignatureNames(true).Count == 0)
            {
                compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
                return true;
            }
            return false;
        }

        private void EvaluateSignatures(CompromiseCheckResult compromiseCheckResult, PdfFileSignature fileSignature, List<PdfDictionary> coordinates)
        {
            foreach (SignatureName signName in fileSignature.GetSignatureNames(true))
            {
                PdfDictionary signatureDictionary = signName.GetSignatureDictionary();
                if (signatureDictionary != null)
                {
                    coordinates.Add(signatureDictionary);
                    // Dictionaries are collected before validation, so coordinates holds every
                    // non-null dictionary, invalid ones included; signatures whose dictionary is
                    // null are neither validated nor counted.
                    var validationResult = _Validator.Validate(signatureDictionary);
                    if (!validationResult.IsValid)
                    {
                        compromiseCheckResult.AddCompromisedSignature(signName);
                    }
                }
            }

            // A compromised signature overrides coverage: it is set to Undefined and the byte
            // ranges are never examined.
            if (compromiseCheckResult.HasCompromisedSignatures)
            {
                compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.Undefined);
            }
            else if (!IsSignedDocument(coordinates))
            {
                // When the ranges do span the file, coverage keeps whatever value the result
                // already had; this method never sets EntirelySigned itself.
                compromiseCheckResult.SetSignaturesCoverage(SignaturesCoverage.PartiallySigned);
            }
        }

        private bool IsSignedDocument(List<PdfDictionary> coordinates)
        {
            if (coordinates.Count == 0)
                return false;

            ValidYandCoordinates[] coords;
            // The whole file is read as bytes only to get its length, which the range values are
            // compared against.
            long fileLen = _Document.EngineDocument.GetFile().GetStream().GetBytes().Length;
            int x, y, w, h;
            if (coordinates.Count == 1)
            {
                // With one signature only ByteRange elements 0, 2 and 3 are read: element 0 must
                // be 0 and elements 2 and 3 must sum to the file length, so [0, 1000, 5000, 3000]
                // passes for an 8000-byte file.
                INodeList ta = coordinates[0]["ByteRange"].ToNodeList();
                x = ta[0].ToNumber().GetInt();
                w = ta[2].ToNumber().GetInt();
                h = ta[3].ToNumber().GetInt();
                return x == 0 && w + h == fileLen;
            }

            coords = new ValidYandCoordinates[coordinates.Count];
            int i = 0;

            foreach (PdfDictionary sign in coordinates)
            {
                INodeList ta = sign["ByteRange"].ToNodeList();
                x = ta[0].ToNumber().GetInt();
                y = ta[1].ToNumber().GetInt();
                w = ta[2].ToNumber().GetInt();
                h = ta[3].ToNumber().GetInt();
                // Every signature's first value must be 0; one starting anywhere else makes the
                // document count as not fully signed.
                if (x == 0)
                {
                    coords[i++] = new ValidYandCoordinates(x, y, w, h);
                }
                else
                {
                    return false;
                }
            }

            // After sorting, the GetEnd value of the last element must equal the file length.
            ValidYandCoordinates.Sort(coords);

            //First signature should start with file beginning. last one should end at the file end.
            if (coords[coords.Length - 1].GetEnd() != fileLen)
            {
                return false;
            }

            for (int j = 0; j < coords.Length - 1; j++)
            {
                // Each range's end must lie strictly before the next range's Y; an end equal to or
                // past it fails the check.
                if (coords[j].GetEnd() >= coords[j + 1].Y)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
