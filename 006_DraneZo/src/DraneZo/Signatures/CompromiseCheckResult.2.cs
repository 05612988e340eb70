/*
 * Collects the outcome of a compromise check: the names of the signatures found invalid and how
 * far the signatures cover the file.
 */
using System.Collections.Generic;
using DraneZo.Facades;

namespace DraneZo.Signatures
{
    public sealed class CompromiseCheckResult
    {
        public readonly IList<SignatureName> CompromisedSignatures;

        private SignaturesCoverage signaturesCoverage;

        internal CompromiseCheckResult()
        {
            // Coverage starts at EntirelySigned and only changes when the caller lowers it, so a
            // check that never sets it reports full coverage.
            SetSignaturesCoverage(SignaturesCoverage.EntirelySigned);
            CompromisedSignatures = new List<SignatureName>();
        }

        public bool HasCompromisedSignatures
        {
            // Derived from the list on each read, so it stays in step with every addition;
            // duplicate names are not filtered.
            get { return CompromisedSignatures.Count > 0; }
        }

        public SignaturesCoverage SignaturesCoverage
        {
            get
            {
                return signaturesCoverage;
            }
        }

        internal void SetSignaturesCoverage(SignaturesCoverage value)
        {
            signaturesCoverage = value;
        }

        internal void AddCompromisedSignature(SignatureName signatureName)
        {
            CompromisedSignatures.Add(signatureName);
        }
    }
}
