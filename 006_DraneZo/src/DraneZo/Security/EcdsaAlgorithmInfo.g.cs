using System.Text;

namespace DraneZo.Security
{
	public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
	{
		public readonly string EccName;

		internal EcdsaAlgorithmInfo(CryptographicStandard standard, DigestHashAlgorithm digestHashAlgorithm, int keySize, string eccName)
			: base(standard, digestHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
		{
			EccName = eccName;
		}

		protected override StringBuilder FillText()
		{
			return base.FillText().Append(',').AppendLine()
				.Append("Ecc Name")
				.Append(':')
				.Append(' ')
				.Append(EccName);
		}
	}
}
