/*
 * Adds a key size to the signature algorithm description and extends the base text with it.
 */
namespace DraneZo.Security
{
    public abstract class KeyedSignatureAlgorithmInfo : SignatureAlgorithmInfo
    {
        public readonly int KeySize;

        protected KeyedSignatureAlgorithmInfo(CryptographicStandard cryptographicStandard,
            DigestHashAlgorithm digestHashAlgorithm, 
            SignatureAlgorithmType algorithmType, 
            int keySize)
            : base(cryptographicStandard, digestHashAlgorithm, algorithmType)
        {
            this.KeySize = keySize;
        }

        protected override System.Text.StringBuilder FillText()
        {
            // Appends to the base text; with KeySize 2048, the text ends with a comma, a line
            // break and "key size: 2048".
            return base.FillText().Append(',').AppendLine().Append("key size").Append(':').Append(' ').Append(this.KeySize);
        }
    }
}
