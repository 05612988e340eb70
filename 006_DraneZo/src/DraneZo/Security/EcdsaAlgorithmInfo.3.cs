/*
 * Describes an ECDSA signing algorithm. It adds the EccName value to what the keyed base class
 * already records.
 */
using System.Security.Cryptography;
using System.Text;

namespace DraneZo.Security
{
	public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
	{
		public readonly string EccName;

		internal EcdsaAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm signingHashAlgorithm, int keySize, string eccName)
			: base(cryptographicStandard, signingHashAlgorithm, SignatureAlgorithmType.Ecdsa, keySize)
		{
			EccName = eccName;
		}

		/// <summary>
		/// Builds on the base text by adding a comma, a line break, a resource label, ": " and then
		/// EccName.
		/// </summary>
		protected override StringBuilder FillText()
		{
			StringBuilder text = base.FillText().Append(',').AppendLine()
				.Append(ResourceStrings.ezih(936944823))
				.Append(':')
				.Append(' ');
			return text.Append(EccName);
		}
	}
}
