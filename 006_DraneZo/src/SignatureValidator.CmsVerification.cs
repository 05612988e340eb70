/*
 * Reads, verifies and produces CMS SignedData structures held as DER node trees. Initialize
 * decodes an existing blob into its version, digest algorithms, content info, optional
 * certificates and revocation data, and one SignerInfo per signer. VerifyData then works on the
 * first signer only: it finds that signer's certificate, picks a hash, builds a DSA, ECDSA or RSA
 * PKCS#1 verifier, and checks one of three things. These are the embedded content, the signed
 * attributes, or a plain hash of the data. The Sign overloads all lead to BuildSignature, which
 * hashes the data, signs it with a private key or the SignHash callback, and assembles a new
 * SignedData tree. SignerInfo parses and builds the same field layout, so changes to one side must
 * be mirrored on the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed partial class SignatureValidator
{
	/// <summary>
	/// Wraps an AsymmetricSignatureDeformatter so the DSA and RSA paths expose the same Verify call
	/// as EcdsaVerifier. The deformatter must already have its hash algorithm set, because Verify
	/// passes the hash through unchanged.
	/// </summary>
	private sealed class DeformatterVerifier : SignatureVerifier
	{
		private readonly AsymmetricSignatureDeformatter deformatter;
		internal DeformatterVerifier(AsymmetricSignatureDeformatter deformatter)
		{
			this.deformatter = deformatter;
		}
		public bool Verify(byte[] hash, byte[] signature)
		{
			return this.deformatter.VerifySignature(hash, signature);
		}
	}
	/// <summary>
	/// One signer entry. The first constructor parses an existing node by position. The second
	/// constructor builds a fresh SEQUENCE in the same order.
	/// </summary>
	internal sealed class SignerInfo : DerNode
	{
		private int version;
		private DerNode issuerAndSerial;
		private AlgorithmIdentifier digestAlgorithm;
		private DerNode signedAttributes;
		private AlgorithmIdentifier signatureAlgorithm;
		private byte[] signature;
		private DerNode unsignedAttributes;
		public SignerInfo(DerNode node) : base(node)
		{
			// Only the first content byte of the version integer is read, so the version always
			// comes out in the range 0–255.
			this.version = this[ResourceStrings.GetString(-347153589)].GetValue()[0];
			this.issuerAndSerial = this[ResourceStrings.GetString(-347153634)];
			this.digestAlgorithm = new AlgorithmIdentifier(this[ResourceStrings.GetString(-347152479)]);
			// The fourth slot is either the optional [0] signed-attributes block or the signature
			// algorithm. A tag number of 0 means attributes are present, and every later field
			// then sits one slot further on.
			DerNode attributes = this[ResourceStrings.GetString(-347152472)];
			if (attributes.GetTagNumber() != 0)
			{
				this.signatureAlgorithm = new AlgorithmIdentifier(attributes);
				// For this OID the signature is stored as an octet string that wraps a DER
				// sequence of two integers. Their contents are joined as stored: two 20-byte
				// integers give a 40-byte array, and any leading zero byte is kept.
				if (this.signatureAlgorithm.GetOid() == ResourceStrings.GetString(-347154296))
				{
					DerNode pair = new DerNode(this[ResourceStrings.GetString(-347153321)].GetValue());
					byte[] combined = new byte[pair[0].GetValue().Length + pair[1].GetValue().Length];
					Array.Copy(pair[0].GetValue(), 0, combined, 0, pair[0].GetValue().Length);
					Array.Copy(pair[1].GetValue(), 0, combined, pair[0].GetValue().Length, pair[1].GetValue().Length);
					this.signature = combined;
				}
				else
				{
					this.signature = this[ResourceStrings.GetString(-347153321)].GetValue();
				}
				// Without signed attributes, the slot right after the signature holds the unsigned
				// attributes.
				this.unsignedAttributes = this[ResourceStrings.GetString(-347153314)];
				return;
			}
			// Attributes were present, so signature algorithm, signature and unsigned attributes
			// are read from the next three slots.
			this.signedAttributes = attributes;
			this.signatureAlgorithm = new AlgorithmIdentifier(this[ResourceStrings.GetString(-347153321)]);
			this.signature = this[ResourceStrings.GetString(-347153314)].GetValue();
			this.unsignedAttributes = this[ResourceStrings.GetString(-347153339)];
		}
		/// <summary>
		/// Emits version 1, issuerAndSerial, digest algorithm, an optional empty [0] attributes
		/// node, signature algorithm and signature, in that order. Only signedAttributes is stored
		/// in a field here; the other getters return their defaults on a built instance. Keeping
		/// the attributes node lets BuildSignature add attributes to it afterwards.
		/// </summary>
		public SignerInfo(DerNode issuerAndSerial, AlgorithmIdentifier digestAlgorithm, AlgorithmIdentifier signatureAlgorithm, byte[] signature, bool withSignedAttributes)
		{
			this.SetTag(48);
			this.Add(new DerNode(Asn1Tag.Integer, new byte[]
			{
				1
			}));
			this.Add(issuerAndSerial);
			this.Add(digestAlgorithm);
			if (withSignedAttributes)
			{
				this.signedAttributes = new DerNode(Asn1Tag.ContextSpecific0);
				this.Add(this.signedAttributes);
			}
			this.Add(signatureAlgorithm);
			if (signatureAlgorithm.GetOid() == ResourceStrings.GetString(-347154296))
			{
				// Mirrors the parsing constructor: the flat signature is cut into two halves, each
				// half becomes an INTEGER, and the pair is wrapped as a SEQUENCE inside an OCTET
				// STRING (tag 4). A 40-byte signature yields two 20-byte integers.
				DerNode pair = new DerNode((byte)48);
				byte[] array = new byte[signature.Length / 2];
				Array.Copy(signature, 0, array, 0, array.Length);
				pair.Add(new DerNode(Asn1Tag.Integer, array));
				byte[] array2 = new byte[signature.Length / 2];
				Array.Copy(signature, signature.Length / 2, array2, 0, array2.Length);
				pair.Add(new DerNode(Asn1Tag.Integer, array2));
				this.Add(new DerNode((byte)4, pair));
				return;
			}
			if (signatureAlgorithm.GetOid() == ResourceStrings.GetString(-347152746))
			{
				this.Add(new DerNode(Asn1Tag.OctetString, signature));
				return;
			}
			this.Add(new DerNode(Asn1Tag.OctetString, signature));
		}
		public int GetVersion()
		{
			return this.version;
		}
		public DerNode GetIssuerAndSerial()
		{
			return this.issuerAndSerial;
		}
		public AlgorithmIdentifier GetDigestAlgorithm()
		{
			return this.digestAlgorithm;
		}
		public DerNode GetSignedAttributes()
		{
			return this.signedAttributes;
		}
		public AlgorithmIdentifier GetSignatureAlgorithm()
		{
			return this.signatureAlgorithm;
		}
		public byte[] GetSignature()
		{
			return this.signature;
		}
		public DerNode GetUnsignedAttributes()
		{
			return this.unsignedAttributes;
		}
	}
	/// <summary>
	/// Converts a DER sequence of two integers into the fixed-width concatenated form that
	/// ECDsa.VerifyHash expects. Any other element count throws, and VerifyData turns that into
	/// false.
	/// </summary>
	private sealed class EcdsaVerifier : SignatureVerifier
	{
		private readonly ECDsa ecdsa;
		internal EcdsaVerifier(ECDsa ecdsa)
		{
			this.ecdsa = ecdsa;
		}
		public bool Verify(byte[] hash, byte[] signature)
		{
			DerNode node = new DerNode(signature);
			if (node.GetCount() != 2L)
			{
				throw new DraneZo.PdfException(ResourceStrings.GetString(-347153417));
			}
			// This is the byte width of each half, rounded up from the key size: 256 bits give 32
			// bytes, and 521 bits give (521+7)/8 = 66 bytes.
			int size = (this.ecdsa.KeySize + 7) / 8;
			byte[] combined = new byte[2 * size];
			CopyInteger(node[0].GetValue(), combined, 0, size);
			CopyInteger(node[1].GetValue(), combined, size, size);
			return this.ecdsa.VerifyHash(hash, combined);
		}
		/// <summary>
		/// Strips leading zero bytes, including the sign padding DER adds, then right-aligns the
		/// rest inside its slot. A 33-byte value 00‖32 bytes fills the slot exactly. A 31-byte
		/// value lands one byte in, and the zero left in front comes from the new array. A value
		/// still longer than size gives a negative index, and Array.Copy throws.
		/// </summary>
		private static void CopyInteger(byte[] value, byte[] target, int offset, int size)
		{
			int start = 0;
			while (start < value.Length && value[start] == 0)
			{
				start++;
			}
			int length = value.Length - start;
			Array.Copy(value, start, target, offset + size - length, length);
		}
	}
	/// <summary>
	/// A CMS signature container that can be parsed for verification or left empty and filled by
	/// Sign. The detached flag affects both the Location value and how BuildSignature lays out the
	/// content info.
	/// </summary>
	internal sealed class CmsSignature : DerNode, ISignatureContainer
	{
		private string location;
		private byte[] contents;
		private bool detached;
		private int version;
		private AlgorithmIdentifierList digestAlgorithms;
		private AlgorithmIdentifier contentInfo;
		private X509CertificateCollection certificates;
		private DerNode revocationInfo;
		private List<SignatureValidator.SignerInfo> signerInfos;
		private DraneZo.Forms.SignHash signHash;
		/// <summary>
		/// Stores an explicit location, which then takes priority in the Location property.
		/// </summary>
		public CmsSignature(string encoded, string location, bool detached) : this(encoded, detached)
		{
			this.location = location;
		}
		/// <summary>
		/// Decodes the string into bytes and parses them immediately. Malformed input throws from
		/// the constructor.
		/// </summary>
		public CmsSignature(string encoded, bool detached)
		{
			this.Initialize(DerNode.Decode(encoded));
			this.detached = detached;
		}
		public CmsSignature(byte[] data, bool detached)
		{
			this.Initialize(data);
			this.detached = detached;
		}
		/// <summary>
		/// Creates an unparsed instance for signing. All parsed fields stay null, so VerifyData on
		/// it returns false.
		/// </summary>
		public CmsSignature(bool detached)
		{
			this.detached = detached;
		}
		public byte[] GetContents()
		{
			return this.contents;
		}
		public bool IsDetached()
		{
			return this.detached;
		}
		public int GetVersion()
		{
			return this.version;
		}
		public AlgorithmIdentifierList GetDigestAlgorithms()
		{
			return this.digestAlgorithms;
		}
		public AlgorithmIdentifier GetContentInfo()
		{
			return this.contentInfo;
		}
		public X509CertificateCollection GetCertificates()
		{
			return this.certificates;
		}
		public DerNode GetRevocationInfo()
		{
			return this.revocationInfo;
		}
		public List<SignatureValidator.SignerInfo> GetSignerInfos()
		{
			return this.signerInfos;
		}
		/// <summary>
		/// Each child is first read from its content bytes. If that constructor throws, the child
		/// is retried with its full encoding. A child that fails both ways lets the exception
		/// escape.
		/// </summary>
		private X509CertificateCollection ReadCertificates(DerNode node)
		{
			if (!node.IsConstructed())
			{
				throw new Exception(ResourceStrings.GetString(-347153515));
			}
			X509CertificateCollection x509CertificateCollection = new X509CertificateCollection();
			for (int i = 0; i < node.GetCount(); i++)
			{
				try
				{
					x509CertificateCollection.Add(new X509Certificate(node[i].GetValue()));
				}
				catch (Exception)
				{
					x509CertificateCollection.Add(new X509Certificate(node[i].GetEncoded()));
				}
			}
			return x509CertificateCollection;
		}
		/// <summary>
		/// A missing node gives a null list. VerifyData then fails when it indexes the list and
		/// returns false.
		/// </summary>
		private List<SignatureValidator.SignerInfo> ReadSignerInfos(DerNode node)
		{
			if (node == null)
			{
				return null;
			}
			if (!node.IsConstructed())
			{
				throw new Exception(ResourceStrings.GetString(-347153494));
			}
			List<SignatureValidator.SignerInfo> list = new List<SignatureValidator.SignerInfo>();
			for (int i = 0; i < node.GetCount(); i++)
			{
				list.Add(new SignatureValidator.SignerInfo(node[i]));
			}
			return list;
		}
		private bool BytesEqual(byte[] first, byte[] second)
		{
			if (first.Length != second.Length)
			{
				return false;
			}
			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// VerifyData compares this value with a keyed string to decide whether to check the
		/// embedded digest against the signed attributes.
		/// </summary>
		public string Location
		{
			get
			{
				if (!string.IsNullOrEmpty(this.location))
				{
					return this.location;
				}
				if (!this.detached)
				{
					return ResourceStrings.GetString(-347987794);
				}
				return ResourceStrings.GetString(-347154312);
			}
		}
		public DraneZo.Forms.SignHash SignHashCallback
		{
			get
			{
				return this.signHash;
			}
			set
			{
				this.signHash = value;
			}
		}
		/// <summary>
		/// The order matters: the raw bytes are kept for GetContents, Read fills this node's
		/// children, and the keyed lookups below depend on that tree. A content-info OID outside
		/// the two accepted values throws.
		/// </summary>
		private void Initialize(byte[] data)
		{
			this.contents = data;
			this.Read(data);
			this.version = this[ResourceStrings.GetString(-347154410)].GetValue()[0];
			this.digestAlgorithms = new AlgorithmIdentifierList(this[ResourceStrings.GetString(-347154431)]);
			this.contentInfo = new AlgorithmIdentifier(this[ResourceStrings.GetString(-347154420)]);
			if (this.contentInfo.GetOid() != ResourceStrings.GetString(-347155962) && this.contentInfo.GetOid() != ResourceStrings.GetString(-347156147))
			{
				throw new Exception(ResourceStrings.GetString(-347154369));
			}
			// The slot after the content info holds certificates ([0]), revocation data ([1]) or
			// the signer infos themselves. The tag number decides how the later slots are read.
			DerNode node = this[ResourceStrings.GetString(-347154201)];
			switch (node.GetTagNumber())
			{
			case 0:
				this.certificates = this.ReadCertificates(node);
				this.revocationInfo = this[ResourceStrings.GetString(-347154286)];
				this.signerInfos = this.ReadSignerInfos(this[ResourceStrings.GetString(-347154275)]);
				break;
			// No certificates are present here. With certificates null, FindCertificate throws
			// during VerifyData, which then returns false.
			case 1:
				this.certificates = null;
				this.revocationInfo = node;
				this.signerInfos = this.ReadSignerInfos(this[ResourceStrings.GetString(-347154286)]);
				break;
			default:
				this.certificates = null;
				this.revocationInfo = null;
				this.signerInfos = this.ReadSignerInfos(this[ResourceStrings.GetString(-347154201)]);
				break;
			}
			// The slot guessed as revocation data may really be the signer-info SET, for example
			// when certificates are present but no CRLs. That SET has tag number 17, so the guess
			// is dropped and the signer infos are re-read from that slot.
			if (this.revocationInfo != null && this.revocationInfo.GetTagNumber() != 1)
			{
				this.revocationInfo = null;
				this.signerInfos = this.ReadSignerInfos(this[ResourceStrings.GetString(-347154286)]);
			}
		}
		/// <summary>
		/// Returns true only if the first signer's signature checks out. Any exception along the
		/// way is caught and turns into false, including a missing signer, certificate or
		/// attribute, or an unsupported curve.
		/// </summary>
		public bool VerifyData(byte[] data)
		{
			SignatureValidator.SignerInfo signerInfo = null;
			HashAlgorithm hashAlgorithm = null;
			SignatureVerifier verifier = null;
			bool mismatch = false;
			bool result;
			try
			{
				signerInfo = this.signerInfos[0];
				X509Certificate certificate = this.FindCertificate(signerInfo);
				string hashName;
				hashAlgorithm = this.GetHashAlgorithm(signerInfo, out hashName);
				// The verifier is chosen by the signature algorithm OID: one value selects DSA,
				// four select ECDSA, and anything else falls back to RSA PKCS#1.
				if (signerInfo.GetSignatureAlgorithm().GetOid() == ResourceStrings.GetString(-347154296))
				{
					// Rebuilds a DSA public key from the certificate's key parameters and public
					// key bytes under a keyed algorithm OID.
					DSASignatureDeformatter dsaSignatureDeformatter = new DSASignatureDeformatter(new PublicKey(new Oid(ResourceStrings.GetString(-347154272)), new AsnEncodedData(certificate.GetKeyAlgorithmParameters()), new AsnEncodedData(certificate.GetPublicKey())).Key);
					dsaSignatureDeformatter.SetHashAlgorithm(hashName);
					verifier = new SignatureValidator.DeformatterVerifier(dsaSignatureDeformatter);
				}
				else if (signerInfo.GetSignatureAlgorithm().GetOid() == ResourceStrings.GetString(-347154088) || signerInfo.GetSignatureAlgorithm().GetOid() == ResourceStrings.GetString(-347154058) || signerInfo.GetSignatureAlgorithm().GetOid() == ResourceStrings.GetString(-347154068) || signerInfo.GetSignatureAlgorithm().GetOid() == ResourceStrings.GetString(-347154166))
				{
					verifier = this.CreateEcdsaVerifier(certificate);
				}
				else
				{
					// The modulus and exponent are decoded from the certificate's public key bytes
					// and imported into a fresh RSA provider.
					RsaPublicKey publicKey = new RsaPublicKey(certificate.GetPublicKey());
					RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider();
					RSAParameters parameters = default(RSAParameters);
					parameters.Modulus = publicKey.GetModulus();
					parameters.Exponent = publicKey.GetExponent();
					rsaCryptoServiceProvider.ImportParameters(parameters);
					RSAPKCS1SignatureDeformatter rsaPkcs1SignatureDeformatter = new RSAPKCS1SignatureDeformatter(rsaCryptoServiceProvider);
					rsaPkcs1SignatureDeformatter.SetHashAlgorithm(hashName);
					verifier = new SignatureValidator.DeformatterVerifier(rsaPkcs1SignatureDeformatter);
				}
				byte[] digest;
				// There are three cases. With encapsulated content, the content is checked against
				// the data or the attributes. Without content but with signed attributes, the
				// attributes are checked. With neither, the data is hashed directly.
				if (this.contentInfo.GetParameters() != null)
				{
					digest = hashAlgorithm.ComputeHash(this.contentInfo.GetParameters()[0].GetValue());
					// In this mode, a signed attribute whose value equals the digest of the
					// embedded content is looked for. If one matches, the attribute set is
					// verified. If none matches, control falls through to the final check, which
					// uses the content digest.
					if (this.Location == ResourceStrings.GetString(-347260695))
					{
						DerNode signedAttributes;
						if (this.signerInfos != null && this.signerInfos[0] != null && (signedAttributes = this.signerInfos[0].GetSignedAttributes()) != null)
						{
							for (int i = 0; i < signedAttributes.GetCount(); i++)
							{
								if (OidResolver.GetName(signedAttributes[i][0].GetOid()) == ResourceStrings.GetString(-347154435) && this.BytesEqual(signedAttributes[i][1][0].GetValue(), digest))
								{
									byte[] encodedAttributes = signedAttributes.GetEncoded();
									// The attributes are stored under an implicit [0] tag, but the
									// signature covers them as a SET, so the first byte is
									// rewritten to 49 before hashing.
									encodedAttributes[0] = 49;
									return verifier.Verify(hashAlgorithm.ComputeHash(encodedAttributes), signerInfo.GetSignature());
								}
							}
						}
					}
					else
					{
						// BuildSignature embeds the data's hash as the content. This check
						// therefore expects the embedded bytes to equal the hash of data, and any
						// difference fails the final check.
						mismatch = !this.BytesEqual(this.contentInfo.GetParameters()[0].GetValue(), hashAlgorithm.ComputeHash(data));
					}
				}
				else if (this.signerInfos != null && this.signerInfos[0] != null && this.signerInfos[0].GetSignedAttributes() != null)
				{
					// The encoding is copied and retagged from [0] to SET (49) so the hash matches
					// what was signed over the attributes.
					DerNode signedAttributes = this.signerInfos[0].GetSignedAttributes();
					byte[] encoded = signedAttributes.GetEncoded();
					encoded[0] = 49;
					digest = hashAlgorithm.ComputeHash(encoded);
					for (int i = 0; i < signedAttributes.GetCount(); i++)
					{
						// The attribute value is compared with the hash of data. A mismatch keeps
						// scanning; a match verifies the signature over the attributes right away.
						// If the loop ends, the last comparison's result decides the final check.
						if (OidResolver.GetName(signedAttributes[i][0].GetOid()) == ResourceStrings.GetString(-347154435))
						{
							byte[] dataHash = hashAlgorithm.ComputeHash(data);
							mismatch = !this.BytesEqual(signedAttributes[i][1][0].GetValue(), dataHash);
							if (mismatch)
							{
								continue;
							}
							return verifier.Verify(digest, signerInfo.GetSignature());
						}
						// Timestamp-token attributes are parsed and each entry is read. A parse
						// failure throws, which makes the method return false.
						if (OidResolver.GetName(signedAttributes[i][0].GetOid()) == ResourceStrings.GetString(-347155438))
						{
							TimestampToken token = new TimestampToken(signedAttributes[i][1]);
							if (token.GetEntries() != null)
							{
								for (int j = 0; j < token.GetEntries().GetCount(); j++)
								{
									RevocationEntry entry = new RevocationEntry(token.GetEntries()[j]);
									entry.Read();
								}
							}
						}
					}
				}
				else
				{
					digest = hashAlgorithm.ComputeHash(data);
				}
				// This is reached when no early return happened. The digest here is whichever of
				// the three branches above last set it.
				result = !mismatch && verifier.Verify(digest, signerInfo.GetSignature());
			}
			catch
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Requires the certificate's key algorithm to equal a keyed value. It maps the curve OID
		/// from the key parameters to a named curve and splits the public point into X and Y.
		/// Parameters that fail validation throw ArgumentException.
		/// </summary>
		private SignatureVerifier CreateEcdsaVerifier(X509Certificate certificate)
		{
			string keyAlgorithm = certificate.GetKeyAlgorithm();
			if (keyAlgorithm != ResourceStrings.GetString(-347154144))
			{
				throw new ArgumentException(string.Format(ResourceStrings.GetString(-347153960), keyAlgorithm));
			}
			DerNode node = new DerNode(certificate.GetKeyAlgorithmParameters());
			string text = node.GetOid();
			ECCurve curve = this.GetCurve(text);
			byte[] publicKey = certificate.GetPublicKey();
			byte[] x;
			byte[] y;
			this.SplitPoint(publicKey, out x, out y);
			ECParameters parameters = new ECParameters
			{
				Curve = curve,
				Q = new ECPoint
				{
					X = x,
					Y = y
				}
			};
			try
			{
				parameters.Validate();
			}
			catch (Exception)
			{
				throw new ArgumentException(ResourceStrings.GetString(-347154030));
			}
			return new SignatureValidator.EcdsaVerifier(ECDsa.Create(parameters));
		}
		/// <summary>
		/// Sha1Hash is the default, under a keyed default name. Recognised digest OIDs switch to
		/// Sha256Hash, Sha384Hash, Sha512Hash or AltHashFactory. The name is upper-cased for
		/// SetHashAlgorithm, except when the digest algorithm has no name; then the default name is
		/// returned without upper-casing.
		/// </summary>
		private HashAlgorithm GetHashAlgorithm(SignatureValidator.SignerInfo signerInfo, out string hashName)
		{
			string text = signerInfo.GetDigestAlgorithm().GetName();
			string oid = signerInfo.GetDigestAlgorithm().GetOid();
			HashAlgorithm hashAlgorithm = Sha1Hash.Create();
			if (string.IsNullOrEmpty(text))
			{
				text = ResourceStrings.GetString(-347983891);
			}
			else
			{
				if (oid == ResourceStrings.GetString(-347155558) || oid == ResourceStrings.GetString(-347154296) || oid == ResourceStrings.GetString(-347155752))
				{
					text = ResourceStrings.GetString(-347983891);
				}
				else if (oid == ResourceStrings.GetString(-347155570))
				{
					hashAlgorithm = Sha256Hash.Create();
				}
				else if (oid == ResourceStrings.GetString(-347155543))
				{
					hashAlgorithm = Sha384Hash.Create();
				}
				else if (oid == ResourceStrings.GetString(-347156412))
				{
					hashAlgorithm = Sha512Hash.Create();
				}
				else if (oid == ResourceStrings.GetString(-347155667))
				{
					hashAlgorithm = AltHashFactory.Create();
				}
				else
				{
					text = ResourceStrings.GetString(-347983891);
				}
				text = text.ToUpper();
			}
			hashName = text;
			return hashAlgorithm;
		}
		/// <summary>
		/// Expects an uncompressed point: 0x04 followed by X and Y of equal length, which makes the
		/// total length odd. A 65-byte P-256 point gives num = 32, so X is bytes 1–32 and Y is
		/// bytes 33–64.
		/// </summary>
		private void SplitPoint(byte[] point, out byte[] x, out byte[] y)
		{
			if (point[0] != 4)
			{
				throw new ArgumentException(ResourceStrings.GetString(-347153992));
			}
			if ((point.Length & 1) != 1)
			{
				throw new ArgumentException(ResourceStrings.GetString(-347152822));
			}
			int num = point.Length / 2;
			x = new byte[num];
			y = new byte[num];
			Array.Copy(point, 1, x, 0, num);
			Array.Copy(point, 1 + num, y, 0, num);
		}
		/// <summary>
		/// Only three named NIST curves are supported. Any other OID throws with that OID in the
		/// message.
		/// </summary>
		private ECCurve GetCurve(string oid)
		{
			if (oid == ResourceStrings.GetString(-347152791))
			{
				return ECCurve.NamedCurves.nistP256;
			}
			if (oid == ResourceStrings.GetString(-347152889))
			{
				return ECCurve.NamedCurves.nistP384;
			}
			if (oid == ResourceStrings.GetString(-347152844))
			{
				return ECCurve.NamedCurves.nistP521;
			}
			throw new ArgumentException(string.Format(ResourceStrings.GetString(-347152855), oid));
		}
		/// <summary>
		/// The signer's serial, as an Int32, is compared with the first four bytes of each
		/// certificate's serial. X509Certificate.GetSerialNumber returns those bytes little-endian,
		/// and shorter serials are zero-padded to four bytes. If nothing matches, the first
		/// certificate is returned.
		/// </summary>
		private X509Certificate FindCertificate(SignatureValidator.SignerInfo signerInfo)
		{
			int num = signerInfo.GetIssuerAndSerial()[1].GetInt32();
			foreach (X509Certificate x509Certificate in this.certificates)
			{
				byte[] serialNumber = x509Certificate.GetSerialNumber();
				if (serialNumber.Length < 4)
				{
					Array.Resize<byte>(ref serialNumber, 4);
				}
				if (BitConverter.ToInt32(serialNumber, 0) == num)
				{
					return x509Certificate;
				}
			}
			return this.certificates[0];
		}
		/// <summary>
		/// Walks the TBSCertificate children in X.509 order: [0] version, serial INTEGER, signature
		/// AlgorithmIdentifier SEQUENCE, then issuer Name SEQUENCE. The first SEQUENCE is skipped
		/// and the second is taken as the issuer, which ends the loop.
		/// </summary>
		private DerNode BuildIssuerAndSerial(X509Certificate certificate)
		{
			DerNode issuer = null;
			DerNode serial = null;
			DerNode certificateNode = new DerNode(certificate.GetRawCertData());
			bool sequenceSeen = false;
			bool found = false;
			for (int i = 0; i < certificateNode[0].GetCount() && !found; i++)
			{
				DerNode child = certificateNode[0][i];
				if (child.GetTag() == Asn1Tag.Integer)
				{
					serial = child;
				}
				else if (child.GetTagByte() == 48)
				{
					if (sequenceSeen)
					{
						issuer = child;
						found = true;
					}
					else
					{
						sequenceSeen = true;
					}
				}
			}
			DerNode result = new DerNode((byte)48);
			result.Add(issuer);
			result.Add(serial);
			return result;
		}
		/// <summary>
		/// Builds a SignedData tree for data. If timestamp settings are given, it returns the
		/// timestamp token instead. The certificate argument, when non-null, replaces source for
		/// the key, certificates and issuer, and it turns off OCSP embedding.
		/// </summary>
		private SignatureResult BuildSignature(byte[] data, CertificateSource source, DraneZo.OcspSettings ocspSettings, DraneZo.TimestampSettings timestampSettings, bool useSha256, X509Certificate2 certificate)
		{
			DerNode signedData = new DerNode((byte)48);
			signedData.Add(new DerNode(Asn1Tag.Integer, new byte[]
			{
				1
			}));
			AlgorithmIdentifierList digestAlgorithmList = new AlgorithmIdentifierList();
			AlgorithmIdentifier digestAlgorithm = new AlgorithmIdentifier(useSha256 ? ResourceStrings.GetString(-347155570) : ResourceStrings.GetString(-347155558), new DerNode(Asn1Tag.Null));
			digestAlgorithmList.Add(digestAlgorithm);
			signedData.Add(digestAlgorithmList);
			DerNode signerInfoSet = new DerNode((byte)49);
			AsymmetricSignatureFormatter asymmetricSignatureFormatter = null;
			AsymmetricAlgorithm asymmetricAlgorithm = null;
			// With a certificate lacking a private key, asymmetricAlgorithm stays null. That path
			// then relies on SignHashCallback being set.
			if (certificate != null)
			{
				if (certificate.HasPrivateKey)
				{
					asymmetricAlgorithm = certificate.PrivateKey;
				}
			}
			else
			{
				asymmetricAlgorithm = source.GetPrivateKeys()[0];
			}
			// This hash name is passed to the formatter, and it also selects signingHash below.
			string text = ResourceStrings.GetString(-347983891);
			AlgorithmIdentifier signatureAlgorithm;
			if (asymmetricAlgorithm is DSA)
			{
				signatureAlgorithm = new AlgorithmIdentifier(ResourceStrings.GetString(-347154296), new DerNode(Asn1Tag.Null));
				asymmetricSignatureFormatter = new DSASignatureFormatter(asymmetricAlgorithm);
				if (useSha256)
				{
					text = ResourceStrings.GetString(-347983974);
				}
			}
			else
			{
				// For a 2048-bit key with a matching exchange algorithm in provider type 1, the
				// fixed algorithm id is used and the name stays at its default. That key is then
				// hashed with Sha1Hash even when useSha256 is set.
				if (asymmetricAlgorithm != null && asymmetricAlgorithm.KeyExchangeAlgorithm == ResourceStrings.GetString(-347152644) && asymmetricAlgorithm.KeySize == 2048 && (asymmetricAlgorithm as RSACryptoServiceProvider).CspKeyContainerInfo.ProviderType == 1)
				{
					signatureAlgorithm = new AlgorithmIdentifier(ResourceStrings.GetString(-347155752), new DerNode(Asn1Tag.Null));
				}
				else
				{
					signatureAlgorithm = new AlgorithmIdentifier(useSha256 ? ResourceStrings.GetString(-347152746) : ResourceStrings.GetString(-347155752), new DerNode(Asn1Tag.Null));
					if (useSha256)
					{
						text = ResourceStrings.GetString(-347983974);
					}
				}
				if (asymmetricAlgorithm != null)
				{
					asymmetricSignatureFormatter = new RSAPKCS1SignatureFormatter(asymmetricAlgorithm);
				}
			}
			// This replaces normal signing. The data is hashed with the hash chosen in the
			// settings, the token from the response is returned, and TimestampException is wrapped
			// in SignatureException. An unsupported hash choice throws NotSupportedException,
			// which is not wrapped.
			if (timestampSettings != null)
			{
				try
				{
					TimestampRequestBuilder timestampRequestBuilder = new TimestampRequestBuilder(timestampSettings);
					DraneZo.DigestHashAlgorithm digestHashAlgorithm = timestampSettings.DigestHashAlgorithm;
					HashAlgorithm hashAlgorithm;
					switch (digestHashAlgorithm)
					{
					case DraneZo.DigestHashAlgorithm.Sha1:
						hashAlgorithm = Sha1Hash.Create();
						break;
					case DraneZo.DigestHashAlgorithm.Sha256:
						hashAlgorithm = Sha256Hash.Create();
						break;
					case DraneZo.DigestHashAlgorithm.Sha512:
						hashAlgorithm = Sha512Hash.Create();
						break;
					default:
						throw new NotSupportedException(ResourceStrings.GetString(-347152718));
					}
					byte[] hash = hashAlgorithm.ComputeHash(data);
					TimestampResponse response = timestampRequestBuilder.Request(hash);
					if (response.GetToken() != null)
					{
						return response.GetToken();
					}
					throw new TimestampException(ResourceStrings.GetString(-347152545));
				}
				catch (TimestampException ex)
				{
					throw new SignatureException(ResourceStrings.GetString(-347152581), ex);
				}
			}
			HashAlgorithm signingHash;
			if (text == ResourceStrings.GetString(-347983974))
			{
				signingHash = Sha256Hash.Create();
			}
			else
			{
				signingHash = Sha1Hash.Create();
			}
			byte[] digest = signingHash.ComputeHash(data);
			AlgorithmIdentifier contentInfoNode;
			byte[] signature;
			// Detached: the content info carries no content, and the signature covers the data's
			// digest. Attached: the digest is embedded as [0] OCTET STRING, and the formatter
			// signs the hash of that digest, while the callback receives the digest itself.
			// VerifyData's content check relies on this layout.
			if (this.IsDetached())
			{
				contentInfoNode = new AlgorithmIdentifier(ResourceStrings.GetString(-347155962), (DerNode)null);
				if (this.SignHashCallback != null)
				{
					signature = this.SignHashCallback(digest);
				}
				else
				{
					asymmetricSignatureFormatter.SetHashAlgorithm(text);
					signature = asymmetricSignatureFormatter.CreateSignature(digest);
				}
			}
			else
			{
				DerNode content = new DerNode((byte)160, new DerNode(Asn1Tag.OctetString, digest));
				contentInfoNode = new AlgorithmIdentifier(ResourceStrings.GetString(-347155962), content);
				if (this.SignHashCallback != null)
				{
					signature = this.SignHashCallback(contentInfoNode.GetParameters()[0].GetValue());
				}
				else
				{
					asymmetricSignatureFormatter.SetHashAlgorithm(text);
					signature = asymmetricSignatureFormatter.CreateSignature(signingHash.ComputeHash(contentInfoNode.GetParameters()[0].GetValue()));
				}
			}
			signedData.Add(contentInfoNode);
			// The signer gets an empty signed-attributes node only when OCSP settings are present,
			// so that response data can be added further down.
			SignatureValidator.SignerInfo signerInfo = new SignatureValidator.SignerInfo(this.BuildIssuerAndSerial((certificate != null) ? certificate : source.GetCertificates()[0]), digestAlgorithm, signatureAlgorithm, signature, ocspSettings != null);
			DerNode certificateSet = new DerNode((byte)49);
			// Certificates come from source, or from the chain that CertificateSource builds from
			// the given certificate's raw data.
			if (certificate == null)
			{
				for (int i = 0; i < source.GetCertificates().Count; i++)
				{
					certificateSet.Add(new DerNode(source.GetCertificates()[i].GetRawCertData()));
				}
			}
			else
			{
				CertificateSource chain = new CertificateSource(certificate.GetRawCertData(), (string)null);
				for (int j = 0; j < chain.GetCertificates().Count; j++)
				{
					certificateSet.Add(new DerNode(chain.GetCertificates()[j].GetRawCertData()));
				}
			}
			// The SET's content is re-wrapped under tag 160, the implicit [0] used for the
			// certificates field.
			DerNode certificatesNode = new DerNode((byte)160, certificateSet.GetValue());
			signedData.Add(certificatesNode);
			// OCSP responses are fetched only on the source path. If any come back, they are added
			// to the signer's signed attributes under a keyed OID.
			if (ocspSettings != null && certificate == null)
			{
				DerNode responses = this.RequestOcspResponses(source, ocspSettings);
				if (responses.GetCount() > 0L)
				{
					TimestampToken archival = new TimestampToken((DerNode)null, responses, (DerNode)null);
					if (signerInfo.GetSignedAttributes() != null)
					{
						signerInfo.GetSignedAttributes().Add(new AlgorithmIdentifier(ResourceStrings.GetString(-347155685), archival.ToNode()));
					}
				}
			}
			signerInfoSet.Add(signerInfo);
			signedData.Add(signerInfoSet);
			// The SignedData is wrapped in an explicit [0] and paired with a keyed content-type
			// OID.
			DerNode wrapper = new DerNode((byte)160);
			wrapper.Add(signedData);
			return new SignatureResult(ResourceStrings.GetString(-347155822), wrapper);
		}
		/// <summary>
		/// The key-file overloads end here with no certificate, so BuildSignature takes its key,
		/// certificates and issuer from source.
		/// </summary>
		private string Sign(byte[] data, CertificateSource source, DraneZo.OcspSettings ocspSettings, DraneZo.TimestampSettings timestampSettings, bool useSha256)
		{
			return this.BuildSignature(data, source, ocspSettings, timestampSettings, useSha256, null).ToEncodedString(0);
		}
		/// <summary>
		/// Defaults to no OCSP, no timestamp and useSha256 false, as do the other short overloads.
		/// </summary>
		public string Sign(byte[] data, Stream keyStream, string password)
		{
			return this.Sign(data, keyStream, password, null, null);
		}
		public string Sign(byte[] data, Stream keyStream, string password, DraneZo.OcspSettings ocspSettings, DraneZo.TimestampSettings timestampSettings)
		{
			return this.Sign(data, keyStream, password, ocspSettings, timestampSettings, false);
		}
		public string Sign(byte[] data, Stream keyStream, string password, DraneZo.OcspSettings ocspSettings, DraneZo.TimestampSettings timestampSettings, bool useSha256)
		{
			return this.Sign(data, new CertificateSource(keyStream, password), ocspSettings, timestampSettings, useSha256);
		}
		public string Sign(byte[] data, X509Certificate2 certificate)
		{
			return this.Sign(data, certificate, null, null);
		}
		public string Sign(byte[] data, X509Certificate2 certificate, DraneZo.OcspSettings ocspSettings)
		{
			return this.Sign(data, certificate, ocspSettings, null);
		}
		public string Sign(byte[] data, X509Certificate2 certificate, DraneZo.OcspSettings ocspSettings, DraneZo.TimestampSettings timestampSettings)
		{
			return this.Sign(data, certificate, ocspSettings, timestampSettings, false);
		}
		public string Sign(byte[] data, X509Certificate2 certificate, DraneZo.OcspSettings ocspSettings, DraneZo.TimestampSettings timestampSettings, bool useSha256)
		{
			return this.BuildSignature(data, null, ocspSettings, timestampSettings, useSha256, certificate).ToEncodedString(0);
		}
		/// <summary>
		/// The result holds at most two lists: the OCSP responses' encoded content, only when
		/// settings are given, followed by every certificate's raw bytes from the key file.
		/// </summary>
		public IList<List<byte[]>> BuildValidationData(Stream keyStream, string password, DraneZo.OcspSettings ocspSettings)
		{
			CertificateSource source = new CertificateSource(keyStream, password);
			IList<List<byte[]>> list = new List<List<byte[]>>();
			if (ocspSettings != null)
			{
				DerNode responses = this.RequestOcspResponses(source, ocspSettings);
				list.Add(new List<byte[]>
				{
					responses.GetValue()
				});
			}
			List<byte[]> list2 = new List<byte[]>();
			foreach (X509Certificate current in source.GetCertificates())
			{
				list2.Add(current.GetRawCertData());
			}
			list.Add(list2);
			return list;
		}
		/// <summary>
		/// Collects every response into one SEQUENCE. An OcspException is rethrown as
		/// SignatureException with the original kept as the inner exception.
		/// </summary>
		private DerNode RequestOcspResponses(CertificateSource source, DraneZo.OcspSettings ocspSettings)
		{
			DerNode result;
			try
			{
				OcspRequestBuilder builder = new OcspRequestBuilder(ocspSettings);
				OcspResponseData responseData = builder.Request(source);
				DerNode responses = new DerNode(Asn1Tag.Sequence);
				OcspResponse[] array = responseData.GetResponses();
				int num = 0;
				while (num < array.Length)
				{
					OcspResponse response = array[num];
					responses.Add(response.ToNode());
					num++;
				}
				result = responses;
			}
			catch (OcspException ex)
			{
				throw new SignatureException(ResourceStrings.GetString(-347152392), ex);
			}
			return result;
		}
	}
}
