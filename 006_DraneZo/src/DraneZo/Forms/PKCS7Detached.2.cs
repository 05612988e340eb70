namespace DraneZo.Forms
{
	/// <summary>
	/// PKCS7 detached object for signing. 
	/// </summary>
	/// <example>
	/// <code source="PKCS7DetachedExample.cs" />
	/// <code source="PKCS7DetachedExample.cs" lang="VB" />
	/// <code source="PKCS7DetachedExample.cs" lang="JS" />
	/// </example>
	public sealed class PKCS7Detached : Signature
	{
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		/// <param name="image">Image for sign appearance. Allocated image will be disposed by this instance. Use stream format for signing in Mono.</param>
		public PKCS7Detached(System.IO.Stream image)
			: base(image)
		{
			// Every constructor gives the instance its own builder, so no two signatures share
			// digest or timestamp state.
			this.signatureContext = new PkcsSignatureBuilder(true);
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		/// <param name="image">Image for sign appearance. Allocated image will be disposed by this instance. Use stream format for signing in Mono.</param>
		/// <param name="digestHashAlgorithm"> Specify algorithm of hash calculation.</param>
		public PKCS7Detached(System.IO.Stream image, DigestHashAlgorithm digestHashAlgorithm)
			: base(image)
		{
			// The digest algorithm is set on the builder before it becomes the signing context, so
			// the context never holds a builder still on its default digest.
			PkcsSignatureBuilder builder = new PkcsSignatureBuilder(true);
			builder.SetDigestHashAlgorithm(digestHashAlgorithm);
			this.signatureContext = builder;
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		public PKCS7Detached()
		{
			// With no image or certificate, only the builder is set here; the rest of the signing
			// data comes from the base class later.
			this.signatureContext = new PkcsSignatureBuilder(true);
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		/// <param name="digestHashAlgorithm"> Specify algorithm of hash calculation.</param>
		public PKCS7Detached(DigestHashAlgorithm digestHashAlgorithm)
		{
			PkcsSignatureBuilder builder = new PkcsSignatureBuilder(true);
			builder.SetDigestHashAlgorithm(digestHashAlgorithm);
			this.signatureContext = builder;
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		/// <param name="pfx"> You can specify path to *.cer, *.pem, *.pfx (certificate must contain private key). On Windows platform *.cer is supported too.</param>
		/// <param name="password"> Password for cryptographic file.</param>
		public PKCS7Detached(string pfx, string password)
			: base(pfx, password)
		{
			// The certificate path and password go to the base constructor. This class only
			// chooses the detached PKCS#7 builder.
			this.signatureContext = new PkcsSignatureBuilder(true);
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		/// <param name="pfx"> You can specify path to *.cer, *.pem, *.pfx (certificate must contain private key). On Windows platform *.cer is supported too.</param>
		/// <param name="password"> Password for cryptographic file.</param>
		/// <param name="digestHashAlgorithm"> Specify algorithm of hash calculation.</param>
		public PKCS7Detached(string pfx, string password, DigestHashAlgorithm digestHashAlgorithm)
			: base(pfx, password)
		{
			PkcsSignatureBuilder builder = new PkcsSignatureBuilder(true);
			builder.SetDigestHashAlgorithm(digestHashAlgorithm);
			this.signatureContext = builder;
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance.
		/// </summary>
		/// <param name="pfx">Stream with certificate (certificate must contain private key).</param>
		/// <param name="password">Password for cryptographic file.</param>
		public PKCS7Detached(System.IO.Stream pfx, string password)
			: base(pfx, password)
		{
			// The certificate stream goes to the base constructor with the password. The builder
			// keeps its default digest algorithm.
			this.signatureContext = new PkcsSignatureBuilder(true);
		}
		/// <summary>
		/// Creates a new PKCS7Detached instance with time-stamp settings.
		/// </summary>
		/// <param name="timestampSettings">See <see cref="TimestampSettings"/></param>
		public PKCS7Detached(TimestampSettings timestampSettings)
		{
			// The builder is created before the timestamp settings are stored, so the settings are
			// assigned on an instance that already has its signing context.
			this.signatureContext = new PkcsSignatureBuilder(true);
			this.TimestampSettings = timestampSettings;
		}

		/// <summary>
		/// Creates a new PKCS7Detached instance with certificate.
		/// </summary>
		/// <param name="pfx">Stream with certificate (certificate must contain private key).</param>
		/// <param name="password">Password for cryptographic file.</param>
		/// <param name="digestHashAlgorithm"> Specify algorithm of hash calculation.</param>
		public PKCS7Detached(System.IO.Stream pfx, string password, DigestHashAlgorithm digestHashAlgorithm)
			: base(pfx, password)
		{
			PkcsSignatureBuilder builder = new PkcsSignatureBuilder(true);
			builder.SetDigestHashAlgorithm(digestHashAlgorithm);
			this.signatureContext = builder;
		}
	}
}
