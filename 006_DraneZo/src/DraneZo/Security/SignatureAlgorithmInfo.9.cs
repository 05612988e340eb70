using System.Linq;
using System.Text;
using DraneZo;
using DraneZo.Security;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides information about cryptographic algorithm used for signing/verifying.
    /// </summary>
    public abstract class SignatureAlgorithmInfo
    {
        /// <summary>
        /// Signature name.
        /// </summary>
        public string SignatureName { get; private set; }

        /// <summary>
        /// Sets signature name.
        /// </summary>
        /// <param name="signatureName">Signature name.</param>
        internal void SetSignatureName(string signatureName)
        {
            // SignatureName stays null until this is called. The constructor never sets it.
            this.SignatureName = signatureName;
        }

        /// <summary>
        /// Signature algorithm type.
        /// </summary>
        public readonly SignatureAlgorithmType AlgorithmType;

        /// <summary>
        /// Cryptographic standard.
        /// </summary>
        public readonly CryptographicStandard CryptographicStandard;

        /// <summary>
        /// Digest hash algorithm.
        /// </summary>
        public readonly DigestHashAlgorithm DigestHashAlgorithm;

        /// <summary>
        /// Initializes new instance of <see cref="SignatureAlgorithmInfo"/>.
        /// </summary>
        /// <param name="cryptographicStandard">Cryptographic standard.</param>
        /// <param name="digestHashAlgorithm">Digest hash algorithm.</param>
        /// <param name="algorithmType">Signature algorithm type.</param>
        protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
        {
            // These three fields are fixed at construction. Only SignatureName can change later.
            this.CryptographicStandard = cryptographicStandard;
            this.DigestHashAlgorithm = digestHashAlgorithm;
            this.AlgorithmType = algorithmType;
        }

        /// <summary>
        /// Fills info text.
        /// </summary>
        /// <returns>Info text.</returns>
        protected virtual StringBuilder FillText()
        {
            // Builds the shared prefix: the algorithm type, then the standard, then the digest.
            // Each entry is separated by a comma and a line break. Overrides call this first and
            // append their fields after it, so each level adds ", <newline>Name: value".
            return new StringBuilder(nameof(this.AlgorithmType)).Append(':').Append(' ').Append(this.AlgorithmType).Append(',').AppendLine().Append(nameof(this.CryptographicStandard)).Append(':').Append(' ').Append(this.CryptographicStandard).Append(',').AppendLine().Append(nameof(this.DigestHashAlgorithm)).Append(':').Append(' ').Append(this.DigestHashAlgorithm);
        }

        /// <summary>
        /// Returns text representation of <see cref="SignatureAlgorithmInfo"/>.
        /// </summary>
        /// <returns>Info text.</returns>
        public override string ToString()
        {
            // The text is rebuilt on every call from the current field values. Nothing is cached.
            return FillText().ToString();
        }
    }
}
