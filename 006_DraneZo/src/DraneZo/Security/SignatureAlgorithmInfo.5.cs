using System;
using System.Text;

namespace DraneZo.Security
{
    /// <summary>
    /// Represents algorithm information for an encryption or signing procedure.
    /// </summary>
    public abstract class SignatureAlgorithmInfo
    {
        /// <summary>
        /// Null until SetSignatureName is called. FillText does not use it, so ToString never
        /// includes it.
        /// </summary>
        private string signatureName;

        /// <summary>
        /// Type of the employed encryption or signing algorithm.
        /// </summary>
        public readonly SignatureAlgorithmType AlgorithmType;

        /// <summary>
        /// A cryptographic standard for the encryption or signing procedure.
        /// </summary>
        public readonly CryptographicStandard CryptographicStandard;

        /// <summary>
        /// An algorithm for calculating a message digest for the encryption or signing procedure.
        /// </summary>
        public readonly DigestHashAlgorithm DigestHashAlgorithm;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureAlgorithmInfo"/> class.
        /// </summary>
        /// <param name="cryptographicStandard">The cryptographic standard for the encryption or signing procedure.</param>
        /// <param name="digestHashAlgorithm">An algorithm for calculating a message digest for the encryption or signing procedure.</param>
        /// <param name="algorithmType">Type of the encryption or signing algorithm.</param>
        protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
        {
            CryptographicStandard = cryptographicStandard;
            DigestHashAlgorithm = digestHashAlgorithm;
            AlgorithmType = algorithmType;
        }

        /// <summary>
        /// Name of the employed algorithm.
        /// </summary>
        public string SignatureName => signatureName;

        /// <summary>
        /// The only setter is internal, so outside the assembly SignatureName is read-only.
        /// </summary>
        internal void SetSignatureName(string name)
        {
            signatureName = name;
        }

        /// <summary>
        /// Returns a StringBuilder containing the string representation of this algorithm information object.
        /// </summary>
        /// <returns>A StringBuilder containing the string representation of this algorithm information object.</returns>
        protected virtual StringBuilder FillText()
        {
            // Produces three "label: value" lines, with a comma ending each line but the last.
            // Enum values print by name. Subclasses append further lines that begin with ',' and a
            // newline, so the separators stay the same.
            return new StringBuilder(StringTable2.GetString2(-1500505720)).Append(':').Append(' ').Append(AlgorithmType).Append(',').AppendLine().Append(StringTable2.GetString2(-1500505665)).Append(':').Append(' ').Append(CryptographicStandard).Append(',').AppendLine().Append(StringTable2.GetString2(-1500505766)).Append(':').Append(' ').Append(DigestHashAlgorithm);
        }

        /// <returns>A <see cref="T:System.String"/> that represents the signature algorithm info.</returns>
        public override string ToString()
        {
            // Builds a new StringBuilder on each call, so the output always includes the lines
            // added by a derived class's FillText.
            return FillText().ToString();
        }
    }
}
