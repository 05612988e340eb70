using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// The three describing fields are fixed at construction. SignatureName is set afterwards
    /// through the internal setter and reads null until then.
    /// </summary>
    public abstract class SignatureAlgorithmInfo
    {
        private string _signatureName;

        /// <summary>
        /// Gets the algorithm type.
        /// </summary>
        public readonly SignatureAlgorithmType AlgorithmType;

        /// <summary>
        /// Gets the cryptographic standard.
        /// </summary>
        public readonly CryptographicStandard CryptographicStandard;

        /// <summary>
        /// Gets the hash algorithm.
        /// </summary>
        public readonly DigestHashAlgorithm DigestHashAlgorithm;

        /// <summary>
        /// Ctor with params.
        /// </summary>
        /// <param name="cryptographicStandard"></param>
        /// <param name="digestHashAlgorithm"></param>
        /// <param name="algorithmType"></param>
        protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, 
            DigestHashAlgorithm digestHashAlgorithm,
            SignatureAlgorithmType algorithmType)
        {
            CryptographicStandard = cryptographicStandard;
            DigestHashAlgorithm = digestHashAlgorithm;
            AlgorithmType = algorithmType;
        }

        /// <summary>
        /// Gets the SignatureName which can be used as the name passed in parameters of the PdfFileSecurity.
        /// </summary>
        public string SignatureName
        {
            get { return _signatureName; }
        }

        internal void SetSignatureName(string value)
        {
            _signatureName = value;
        }

        /// <summary>
        /// Builds "label: value" lines joined by a comma and line break, in this order: type,
        /// standard, hash. It ends without a separator, because each override adds its own comma
        /// and line break before its pair.
        /// </summary>
        protected virtual StringBuilder FillText()
        {
            StringBuilder info = new StringBuilder(ResourceStrings.GetString(644615143))
                                    .Append(':').Append(' ')
                                    .Append(AlgorithmType).Append(',').AppendLine()
                                    .Append(ResourceStrings.GetString(644614156)).Append(':').Append(' ')
                                    .Append(CryptographicStandard).Append(',').AppendLine()
                                    .Append(ResourceStrings.GetString(644614193)).Append(':').Append(' ')
                                    .Append(DigestHashAlgorithm);
            return info;
        }

        public override string ToString()
        {
            // Text is rebuilt on every call through the most derived FillText.
            return FillText().ToString();
        }
    }
}
