using System.Collections.Generic;
using DraneZo.Facades;
using DraneZo.Signatures;

namespace DraneZo.Signatures
{
    /// <summary>
    /// Result of operation.
    /// </summary>
    public sealed class CompromiseCheckResult
    {
        /// <summary>
        /// Compromised signatures.
        /// </summary>
        public readonly IList<DraneZo.Facades.SignatureName> CompromisedSignatures;

        /// <summary>
        /// Initializes new instance of <see cref="CompromiseCheckResult"/>.
        /// </summary>
        internal CompromiseCheckResult()
        {
            // Coverage starts as EntirelySigned. Check lowers it to PartiallySigned or Undefined
            // when its tests fail.
            this.SetSignaturesCoverage(SignaturesCoverage.EntirelySigned);
            // The list is created here and only grows through AddCompromisedSignature. Callers
            // also get it through the public field.
            this.CompromisedSignatures = new List<SignatureName>();
        }

        /// <summary>
        /// Indicates whether there are one or more compromised signatures.
        /// </summary>
        public bool HasCompromisedSignatures
        {
            // This is computed from the list on each read, so it is true as soon as one name is
            // added.
            get { return CompromisedSignatures.Count > 0; }
        }

        /// <summary>
        /// Signatures coverage.
        /// </summary>
        public SignaturesCoverage SignaturesCoverage { get; private set; }

        /// <summary>
        /// Sets signatures coverage.
        /// </summary>
        /// <param name="signaturesCoverage">Signatures coverage.</param>
        internal void SetSignaturesCoverage(SignaturesCoverage signaturesCoverage)
        {
            this.SignaturesCoverage = signaturesCoverage;
        }

        /// <summary>
        /// Registers compromised signature name.
        /// </summary>
        /// <param name="signatureName">Signature name.</param>
        internal void AddCompromisedSignature(SignatureName signatureName)
        {
            this.CompromisedSignatures.Add(signatureName);
        }
    }
}
