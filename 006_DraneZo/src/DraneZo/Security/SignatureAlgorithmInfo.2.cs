/*
 * Base description of a signature algorithm: its type, cryptographic standard and digest hash
 * algorithm are fixed at construction. SignatureName is set afterward through an internal method.
 * ToString returns the text that the overridable FillText builds, so subclasses add lines by
 * appending to the base builder.
 */
using System.Text;

namespace DraneZo.Security
{
    public abstract class SignatureAlgorithmInfo
    {
        protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, 
            DigestHashAlgorithm digestHashAlgorithm, 
            SignatureAlgorithmType algorithmType)
        {
            this.CryptographicStandard = cryptographicStandard;
            this.DigestHashAlgorithm = digestHashAlgorithm;
            AlgorithmType = algorithmType;
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until SetSignatureName is called.
        /// </summary>
        public string SignatureName { get; private set; }

        internal void SetSignatureName(string name)
        {
            SignatureName = name;
        }

        public readonly SignatureAlgorithmType AlgorithmType;
        public readonly CryptographicStandard CryptographicStandard;
        public readonly DigestHashAlgorithm DigestHashAlgorithm;

        protected virtual StringBuilder FillText()
        {
            // Builds three lines joined by a comma and a line break, with no trailing separator,
            // so overrides start their addition with a comma and a line break.
            return new StringBuilder("algorithm type").Append(':').Append(' ').Append(this.AlgorithmType).Append(',').AppendLine()
                .Append("cryptographic standard").Append(':').Append(' ').Append(this.CryptographicStandard).Append(',').AppendLine()
                .Append("digest hash algorithm").Append(':').Append(' ').Append(this.DigestHashAlgorithm);
        }

        public override string ToString()
        {
            return this.FillText().ToString();
        }
    }
}
