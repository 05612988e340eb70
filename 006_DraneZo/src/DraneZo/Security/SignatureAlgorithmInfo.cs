using System.Text;

namespace DraneZo.Security
{
	/// <summary>
	/// Represents information about a cryptographic signature algorithm and its associated cryptographic standard.
	/// </summary>
	/// <remarks>
	/// This class holds the details of a signature algorithm, its digest hash algorithm, and the related cryptographic standard.
	/// Instances of this class can be used to inspect, compare, and identify cryptographic signature algorithms,
	/// and to determine whether they are "validateble" or considered compromised.
	/// </remarks>
	public abstract class SignatureAlgorithmInfo
	{
		/// <summary>
		/// The type of the signature algorithm (e.g., RSA, ECDSA, PQC, Timestamp).
		/// </summary>
		public readonly SignatureAlgorithmType AlgorithmType;

		/// <summary>
		/// The cryptographic standard used for this signature algorithm (e.g., Cms, Ades, Rfc3161, Adobe).
		/// </summary>
		public readonly CryptographicStandard CryptographicStandard;

		/// <summary>
		/// The hash algorithm used in conjunction with the signature algorithm (e.g., Sha256, Sha512).
		/// </summary>
		public readonly DigestHashAlgorithm DigestHashAlgorithm;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignatureAlgorithmInfo"/> class.
		/// </summary>
		/// <param name="cryptographicStandard">The cryptographic standard used for this signature algorithm.</param>
		/// <param name="digestHashAlgorithm">The hash algorithm used in conjunction with the signature algorithm.</param>
		/// <param name="algorithmType">The type of the signature algorithm (RSA, ECDSA, PQC, Timestamp).</param>
		protected SignatureAlgorithmInfo(CryptographicStandard cryptographicStandard, DigestHashAlgorithm digestHashAlgorithm, SignatureAlgorithmType algorithmType)
		{
			this.CryptographicStandard = cryptographicStandard;
			this.DigestHashAlgorithm = digestHashAlgorithm;
			this.AlgorithmType = algorithmType;
		}

		string __signatureName;
		/// <summary>
		/// Gets the standard OID-defined name of the signature algorithm, if available.
		/// </summary>
		/// <value>
		/// The OID-defined name as a string. Returns <c>null</c> if the signature algorithm was constructed manually.
		/// </value>
		public string SignatureName
		{
			get => this.__signatureName;
		}
		internal void SetSignatureName(string signatureName) => this.__signatureName = signatureName;

		/// <summary>
		/// Builds a multi-line text representation of all properties of this instance.
		/// </summary>
		/// <returns>A <see cref="StringBuilder"/> containing the formatted properties.</returns>
		protected virtual StringBuilder FillText()
				=> new StringBuilder(StringResolver.GetString(1580947754)).Append(':').Append(' ').Append(this.AlgorithmType).Append(',').AppendLine()
						.Append(StringResolver.GetString(1580947761)).Append(':').Append(' ').Append(this.CryptographicStandard).Append(',').AppendLine()
						.Append(StringResolver.GetString(1580947924)).Append(':').Append(' ').Append(this.DigestHashAlgorithm);

		/// <summary>
		/// Returns a string representation of all properties of this instance.
		/// </summary>
		/// <returns>A string with the signature algorithm's properties.</returns>
		public override string ToString() => this.FillText().ToString();
	}

}
