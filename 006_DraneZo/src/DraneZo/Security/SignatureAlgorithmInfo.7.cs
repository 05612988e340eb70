using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides description of signature algorithm.
    /// </summary>
    public abstract class SignatureAlgorithmInfo
    {
        /// <summary>
        /// Null until SetSignatureName is called. FillText does not include it, so ToString never
        /// shows the name.
        /// </summary>
        private string signatureName;

        /// <summary>    
        /// Type of the signature algorithm.
        /// </summary>
        public readonly SignatureAlgorithmType AlgorithmType;

        /// <summary>
        /// A standard that this signature algorithm is based on.
        /// </summary>
        public readonly CryptographicStandard CryptographicStandard;

        /// <summary>
        /// The digest hash algorithm used with that signature algorithm.
        /// </summary>
        public readonly DigestHashAlgorithm DigestHashAlgorithm;

        /// <summary>
        /// All three values are fixed at construction and exposed only as readonly fields.
        /// </summary>
        protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
        {
            CryptographicStandard = cryptographicStandard;
            DigestHashAlgorithm = digestHashAlgorithm;
            AlgorithmType = algorithmType;
        }

        /// <summary>
        /// The name of the signature algorithm (is fully described in PDF specification).
        /// </summary>
        public string SignatureName
        {
            get
            {
                return signatureName;
            }
        }

        internal void SetSignatureName(string value)
        {
            signatureName = value;
        }

        /// <summary>
        /// StringBuilder with information about this SignatureAlgorithmInfo.
        /// </summary>
        protected virtual StringBuilder FillText()
        {
            // Builds three lines: "Signature type: …,", "Based on: …," and "Hash: …". Overrides
            // first append "," and a line break, so only the last line has no trailing comma.
            StringBuilder text = new StringBuilder("Signature type");
            return text.Append(':').Append(' ').Append(AlgorithmType).Append(',')
                .AppendLine().Append("Based on").Append(':').Append(' ').Append(CryptographicStandard).Append(',')
                .AppendLine().Append("Hash").Append(':').Append(' ').Append(DigestHashAlgorithm);
        }

        /// <summary>
        /// Information about this SignatureAlgorithmInfo.
        /// </summary>        
        public override string ToString()
        {
            // The text is rebuilt on every call and never cached.
            return FillText().ToString();
        }
    }
}
