/*
 * Describes an ECDSA signature algorithm by fixing the base type to Ecdsa and adding the elliptic
 * curve name.
 */
using System.Text;

namespace DraneZo.Security
{
	/// <summary>
	/// <inheritdoc cref="KeyedSignatureAlgorithmInfo"/>
	/// </summary>
	public sealed class EcdsaAlgorithmInfo : KeyedSignatureAlgorithmInfo
	{
		/// <summary>
		/// See elliptic curves information here: https://techcommunity.microsoft.com/t5/iis-support-blog/ecc-curvename-ids-and-curve-description/ba-p/1476828
		/// </summary>
		public readonly string EccName;

		internal EcdsaAlgorithmInfo(CryptographicStandard standard,
			DigestHashAlgorithm hashAlgorithm, int keySize, string curveName) : base(standard, hashAlgorithm, SignatureAlgorithmType.Ecdsa,
			keySize)
		{
			EccName = curveName;
		}

		/// <summary>
		/// Appends a comma, a line break and a labelled "name: value" entry holding EccName after
		/// the base text.
		/// </summary>
		protected override StringBuilder FillText() =>
			base.FillText()
				.Append(',').AppendLine()
				.Append(StringTable.GetString(516775214))
				.Append(':')
				.Append(' ')
				.Append(EccName);
	}
}
