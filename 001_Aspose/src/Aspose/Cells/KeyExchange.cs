/*
 * Runs one side of a key agreement for the algorithm codes 21 to 23. A server instance, built from
 * KeyMaterial2, sends its domain values, salt and an ephemeral modulus, optionally signed, and
 * later reads the client's number. A client instance, built from credentials and a verifier, reads
 * and checks those parameters, then answers with an exponentiated value. Both sides end in
 * GeneratePremasterSecret, which needs the fields their earlier steps filled.
 */
using System;
using System.IO;
using Org.BouncyCastle.Math;

namespace Aspose.Cells
{
	internal sealed class KeyExchange : CipherBase4
	{
		protected PasswordCredentials credentials;

		protected IParameterVerifier verifier;

		protected CertificateSource RemoteKey;

		protected byte[] SharedSecret;

		protected IModularExponentiator exponentiator;

		protected KeyMaterial2 keyMaterial;

		protected ICipherStream Certificate;

		protected IModulusHolder EphemeralPair;

		protected BigInteger SecretValue;

		public KeyExchange(int algorithm, PasswordCredentials credentials, IParameterVerifier verifier)
			: base(CheckAlgorithm(algorithm))
		{
			this.credentials = credentials;
			this.verifier = verifier;
		}

		public KeyExchange(int algorithm, KeyMaterial2 keyMaterial)
			: base(CheckAlgorithm(algorithm))
		{
			this.keyMaterial = keyMaterial;
		}

		private static int CheckAlgorithm(int algorithm)
		{
			// Unsigned subtraction accepts exactly 21, 22 and 23; anything below 21 wraps to a
			// large value and fails.
			if ((uint)(algorithm - 21) <= 2u)
			{
				return algorithm;
			}
			throw new ArgumentException(StringTable.Get(-301648005), StringTable.Get(-301659078));
		}

		/// <summary>
		/// Algorithm 21 runs without server credentials or a certificate, and the other two require
		/// them; the methods below enforce this both ways.
		/// </summary>
		public override void SkipServerCredentials()
		{
			if (KeyExchangeAlgorithm != 21)
			{
				throw new ShortCodeException(80);
			}
		}

		public override void ProcessServerCredentials(ISourceAdapter serverCredentials)
		{
			if (KeyExchangeAlgorithm == 21)
			{
				throw new ShortCodeException(80);
			}
			Certificate = BinaryHelper3.CreateSigner(serverCredentials);
		}

		public override void ProcessServerCertificate(EncryptionOptions serverCertificate)
		{
			if (KeyExchangeAlgorithm == 21)
			{
				throw new ShortCodeException(80);
			}
			RemoteKey = serverCertificate.GetCertificate(0);
		}

		public override bool RequiresServerKeyExchange()
		{
			return true;
		}

		public override byte[] GenerateServerKeyExchange()
		{
			DomainParameters2 domain = keyMaterial.GetDomain();
			EphemeralPair = Context.GetCrypto().Create(domain, keyMaterial.GetSecretValue());
			BigInteger modulus = EphemeralPair.Modulus();
			BigInteger[] values = domain.GetValues();
			DomainParameters parameters = new DomainParameters(values[0], values[1], keyMaterial.GetSalt(), modulus);
			BufferStream buffer = new BufferStream();
			parameters.WriteTo(buffer);
			// Signing happens only when ProcessServerCredentials has supplied a signer.
			if (Certificate != null)
			{
				BinaryHelper3.SignParameters(Context, Certificate, buffer);
			}
			return buffer.ToArray();
		}

		public override void ProcessServerKeyExchange(Stream input)
		{
			BufferStream buffer = null;
			Stream source = input;
			// For algorithms other than 21, the parameters are read through a CipherStream that is
			// also given buffer. VerifyParameters then checks buffer against RemoteKey, so
			// ProcessServerCertificate must run first.
			if (KeyExchangeAlgorithm != 21)
			{
				buffer = new BufferStream();
				source = new CipherStream(input, buffer);
			}
			DomainParameters parameters = DomainParameters.ReadFrom(source);
			if (buffer != null)
			{
				BinaryHelper3.VerifyParameters(Context, input, RemoteKey, buffer);
			}
			DomainParameters2 domain = new DomainParameters2();
			domain.SetValues(new BigInteger[2]
			{
				parameters.GetPrime(),
				parameters.GetGenerator()
			});
			// The received prime and generator must pass the verifier before any secret is
			// derived.
			if (!verifier.Accepts(domain))
			{
				throw new ShortCodeException(71);
			}
			SharedSecret = parameters.GetSeed();
			// Stores the received order reduced modulo the prime; a result of zero aborts the
			// exchange.
			SecretValue = ReduceModulo(parameters.GetPrime(), parameters.GetOrder());
			exponentiator = Context.GetCrypto().Create(domain);
		}

		public override void ProcessClientCredentials(ISourceAdapter clientCredentials)
		{
			throw new ShortCodeException(80);
		}

		public override void GenerateClientKeyExchange(Stream output)
		{
			byte[] identity = credentials.PublicKey();
			byte[] password = credentials.PrivateKey();
			KeyConverter.WriteBigInteger(exponentiator.Exponentiate(SharedSecret, identity, password), output);
			Context.GetSecurityParameters().Identity = ArrayCopier.Clone(identity);
		}

		public override void ProcessClientKeyExchange(Stream input)
		{
			// The client's number is reduced modulo the first domain value, with zero rejected the
			// same way.
			SecretValue = ReduceModulo(keyMaterial.GetDomain().GetValues()[0], KeyConverter.ReadBigInteger(input));
			Context.GetSecurityParameters().Identity = ArrayCopier.Clone(keyMaterial.GetSeed());
		}

		public override Decoder GeneratePremasterSecret()
		{
			// A server has EphemeralPair from GenerateServerKeyExchange, and a client has
			// exponentiator from ProcessServerKeyExchange. Calling this before the matching step
			// throws NullReferenceException.
			BigInteger secret = ((EphemeralPair != null) ? EphemeralPair.Modulus(SecretValue) : exponentiator.Exponentiate(SecretValue));
			return Context.GetCrypto().Create(BigIntegerGenerator.ToUnsignedBytes(secret));
		}

		protected static BigInteger ReduceModulo(BigInteger modulus, BigInteger value)
		{
			value = value.Mod(modulus);
			if (value.Equals(BigInteger.Zero))
			{
				throw new ShortCodeException(47);
			}
			return value;
		}
	}
}
