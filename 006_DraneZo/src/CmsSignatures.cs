/*
 * Reads, verifies and builds CMS SignedData structures held in the project's own ASN.1 Sequence
 * tree. PdfSignature.Load splits an encoded structure into version, digest algorithms, content
 * info, certificates, CRLs and SignerInfo entries. VerifySignature works only on the first signer:
 * it picks a DSA, ECDSA or RSA verifier behind ISignatureVerifier, chooses what to hash from the
 * encapsulated content and the signed attributes, and returns false on any exception.
 * CreateSignedData builds a new structure from an X509Certificate2 or a CertificateBundle, and
 * every public Sign overload ends there. The isDetached, reason and signHash fields, set before
 * these calls, change what gets hashed and how it gets signed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Forms;

internal sealed class CmsSignatures
{
  /// <summary>
  /// Checks ECDSA signatures stored as a two-integer sequence. It converts them to the fixed-width
  /// r||s byte layout that ECDsa.VerifyHash expects.
  /// </summary>
  private sealed class EcdsaSignatureVerifier : CmsSignatures.ISignatureVerifier
  {
    private readonly ECDsa ecdsa;

    internal EcdsaSignatureVerifier(ECDsa key) => ecdsa = key;

    public bool Verify(byte[] hash, byte[] signature)
    {
      Sequence sequence = new Sequence(signature);
      // Exactly two integers (r and s) are accepted. Any other count throws before any key work is
      // done.
      if (sequence.dwih() != 2L)
        throw new PdfException(StringTable.bjbg(391912462));
      // Each half is the key size rounded up to whole bytes. For example, 256 bits gives 32 and
      // 521 bits gives 66, so a P-521 signature buffer is 132 bytes.
      int size = (ecdsa.KeySize + 7) / 8;
      byte[] data = new byte[2 * size];
      CopyInteger(sequence[0].dwia(), data, 0, size);
      CopyInteger(sequence[1].dwia(), data, size, size);
      return ecdsa.VerifyHash(hash, data);
    }

    /// <summary>
    /// Strips leading zero bytes and right-aligns the rest in its slot. The unused front bytes stay
    /// zero from array creation. A 33-byte value starting with 0x00 becomes 32 bytes at offset+0,
    /// and a 31-byte value lands at offset+1. A value still longer than size after stripping gives
    /// a negative copy index, and Array.Copy throws.
    /// </summary>
    private static void CopyInteger(byte[] value, byte[] target, int offset, int size)
    {
      int start = 0;
      while (start < value.Length && value[start] == (byte) 0)
        ++start;
      int length = value.Length - start;
      Array.Copy((Array) value, start, (Array) target, offset + size - length, length);
    }
  }

  /// <summary>
  /// A CMS SignerInfo entry that is parsed from an existing Sequence or built for signing. The
  /// accessors return what the parsing constructor extracted.
  /// </summary>
  internal sealed class SignerInfo : Sequence
  {
    private int version;
    private Sequence sid;
    private mta digestAlgorithm;
    private Sequence signedAttributes;
    private mta signatureAlgorithm;
    private byte[] signature;
    private Sequence unsignedAttributes;

    /// <summary>
    /// Reads the fields by key. Signed attributes are optional, so the element after the digest
    /// algorithm decides which key holds each later field.
    /// </summary>
    public SignerInfo(Sequence source)
      : base(source)
    {
      this.version = this[StringTable.bjbg(391912818)].dwia()[0];
      this.sid = this[StringTable.bjbg(391912871)];
      this.digestAlgorithm = new mta(this[StringTable.bjbg(391913560)]);
      Sequence element = this[StringTable.bjbg(391913553)];
      // When dwil reports a non-zero value, the element is the signature algorithm itself. There
      // are no signed attributes, and the signature and unsigned attributes come from the next two
      // keys.
      if (element.dwil() != (byte) 0)
      {
        this.signatureAlgorithm = new mta(element);
        // This identifier is the one CreateSignedData writes for DSA keys. Its signature value is
        // a nested pair of integers, which is repacked into equal-width r||s for
        // DSASignatureDeformatter.
        if (this.signatureAlgorithm.dgbv() == StringTable.bjbg(391914289))
        {
          Sequence pair = new Sequence(this[StringTable.bjbg(391913582)].dwia());
          byte[] r = ByteArrays.TrimLeadingZeros(pair[0].dwia());
          byte[] s = ByteArrays.TrimLeadingZeros(pair[1].dwia());
          // Both halves take the width of the longer integer. With r at 20 bytes and s at 19, the
          // buffer is 40 bytes, r fills bytes 0 to 19 and s starts at byte 21.
          int size = Math.Max(r.Length, s.Length);
          byte[] destinationArray1 = new byte[2 * size];
          Array.Copy((Array) r, 0, (Array) destinationArray1, size - r.Length, r.Length);
          Array.Copy((Array) s, 0, (Array) destinationArray1, 2 * size - s.Length, s.Length);
          this.signature = destinationArray1;
        }
        else
          this.signature = this[StringTable.bjbg(391913582)].dwia();
        this.unsignedAttributes = this[StringTable.bjbg(391913575)];
      }
      else
      {
        // Here the element is the signed attributes, so every later field is read from the key one
        // position further on than in the branch above.
        this.signedAttributes = element;
        this.signatureAlgorithm = new mta(this[StringTable.bjbg(391913582)]);
        this.signature = this[StringTable.bjbg(391913575)].dwia();
        this.unsignedAttributes = this[StringTable.bjbg(391913596)];
      }
    }

    /// <summary>
    /// Builds a SignerInfo for output in field order: version 1, signer id, digest algorithm,
    /// optional signed attributes, signature algorithm, then the signature value.
    /// </summary>
    public SignerInfo(Sequence signerId, mta digestAlgorithm, mta signatureAlgorithm, byte[] signatureValue, bool hasSignedAttributes)
    {
      // 48 is 0x30, the DER SEQUENCE tag.
      this.dwij((byte) 48);
      this.dwjh(new Sequence(ConstraintKind.Integer, new byte[1]{ (byte) 1 }));
      this.dwjh(signerId);
      this.dwjh(digestAlgorithm);
      if (hasSignedAttributes)
      {
        // An empty context-specific container is stored in the field so that CreateSignedData can
        // append attributes to it after construction.
        this.signedAttributes = new Sequence(ConstraintKind.ContextSpecific0);
        this.dwjh(this.signedAttributes);
      }
      this.dwjh(signatureAlgorithm);
      // For the DSA identifier the flat value is split into equal halves. A 40-byte value becomes
      // two 20-byte INTEGERs inside a SEQUENCE, which is wrapped under tag 4 (OCTET STRING). Any
      // other algorithm stores the raw bytes as an octet string.
      if (signatureAlgorithm.dgbv() == StringTable.bjbg(391914289))
      {
        Sequence data = new Sequence((byte) 48);
        byte[] destinationArray = new byte[signatureValue.Length / 2];
        Array.Copy((Array) signatureValue, 0, (Array) destinationArray, 0, destinationArray.Length);
        data.dwjh(new Sequence(ConstraintKind.Integer, destinationArray));
        byte[] source = new byte[signatureValue.Length / 2];
        Array.Copy((Array) signatureValue, signatureValue.Length / 2, (Array) source, 0, source.Length);
        data.dwjh(new Sequence(ConstraintKind.Integer, source));
        this.dwjh(new Sequence((byte) 4, data));
      }
      else if (signatureAlgorithm.dgbv() == StringTable.bjbg(391913775))
        this.dwjh(new Sequence(ConstraintKind.OctetString, signatureValue));
      else
        this.dwjh(new Sequence(ConstraintKind.OctetString, signatureValue));
    }

    public int GetVersion() => this.version;

    public Sequence GetSid() => this.sid;

    public mta GetDigestAlgorithm() => this.digestAlgorithm;

    public Sequence GetSignedAttributes() => this.signedAttributes;

    public mta GetSignatureAlgorithm() => this.signatureAlgorithm;

    public byte[] GetSignature() => this.signature;

    public Sequence GetUnsignedAttributes() => this.unsignedAttributes;
  }

  /// <summary>
  /// Adapts a framework AsymmetricSignatureDeformatter, already set up with its hash name, to
  /// ISignatureVerifier.
  /// </summary>
  private sealed class AsymmetricSignatureVerifier : CmsSignatures.ISignatureVerifier
  {
    private readonly AsymmetricSignatureDeformatter deformatter;

    internal AsymmetricSignatureVerifier(AsymmetricSignatureDeformatter signatureDeformatter) => this.deformatter = signatureDeformatter;

    public bool Verify(byte[] hash, byte[] signature) => this.deformatter.VerifySignature(hash, signature);
  }

  /// <summary>
  /// Holds one CMS SignedData structure. Once loaded it answers verification queries, and when
  /// built empty it produces new encoded signatures through Sign.
  /// </summary>
  internal sealed class PdfSignature : Sequence, ISignatureHandler
  {
    private string reason;
    private byte[] content;
    private bool isDetached;
    private int version;
    private xis digestAlgorithms;
    private mta contentInfo;
    private X509CertificateCollection certificates;
    private Sequence crls;
    private List<CmsSignatures.SignerInfo> signerInfos;
    private SignHash signHash;

    public PdfSignature(string encoded, string signReason, bool detached)
      : this(encoded, detached)
    {
      this.reason = signReason;
    }

    /// <summary>
    /// The string is first decoded by Sequence.dwir into bytes, then parsed by Load.
    /// </summary>
    public PdfSignature(string encoded, bool detached)
    {
      this.Load(Sequence.dwir(encoded));
      this.isDetached = detached;
    }

    public PdfSignature(byte[] data, bool detached)
    {
      this.Load(data);
      this.isDetached = detached;
    }

    /// <summary>
    /// Creates an empty instance with nothing loaded, for use with Sign and GetCertificateData.
    /// </summary>
    public PdfSignature(bool detached) => this.isDetached = detached;

    public byte[] GetContent() => this.content;

    public bool GetIsDetached() => this.isDetached;

    public int GetVersion() => this.version;

    public xis GetDigestAlgorithms() => this.digestAlgorithms;

    public mta GetContentInfo() => this.contentInfo;

    public X509CertificateCollection GetCertificates() => this.certificates;

    public Sequence GetCrls() => this.crls;

    public List<CmsSignatures.SignerInfo> GetSignerInfos() => this.signerInfos;

    /// <summary>
    /// Reads every element of the certificate set into an X509Certificate. If dwim returns false,
    /// it throws.
    /// </summary>
    private X509CertificateCollection ReadCertificates(Sequence source)
    {
      if (!source.dwim())
        throw new Exception(StringTable.bjbg(391912492));
      X509CertificateCollection certificateCollection = new X509CertificateCollection();
      for (int index = 0; (long) index < source.dwih(); ++index)
      {
        try
        {
          certificateCollection.Add(new X509Certificate(source[index].dwia()));
        }
        catch (Exception)
        {
          // If building a certificate from the dwia bytes fails, it is retried from the bytes that
          // dwie returns for the same element.
          certificateCollection.Add(new X509Certificate(source[index].dwie()));
        }
      }
      return certificateCollection;
    }

    /// <summary>
    /// A missing signer set yields null, not an empty list. VerifySignature then fails inside its
    /// catch block and returns false.
    /// </summary>
    private List<CmsSignatures.SignerInfo> ReadSignerInfos(Sequence source)
    {
      if (source == null)
        return (List<CmsSignatures.SignerInfo>) null;
      if (!source.dwim())
        throw new Exception(StringTable.bjbg(391912531));
      List<CmsSignatures.SignerInfo> signerInfoList = new List<CmsSignatures.SignerInfo>();
      for (int index = 0; (long) index < source.dwih(); ++index)
        signerInfoList.Add(new CmsSignatures.SignerInfo(source[index]));
      return signerInfoList;
    }

    /// <summary>
    /// Compares length first, then compares byte by byte and stops at the first difference.
    /// </summary>
    private bool BytesEqual(byte[] left, byte[] right)
    {
      if (left.Length != right.Length)
        return false;
      for (int index = 0; index < left.Length; ++index)
      {
        if ((int) left[index] != (int) right[index])
          return false;
      }
      return true;
    }

    [SpecialName]
    public string GetFilter() => StringTable.bjbg(391913358);

    [SpecialName]
    public string GetReason()
    {
      if (!string.IsNullOrEmpty(this.reason))
        return this.reason;
      return this.isDetached ? StringTable.bjbg(391912577) : StringTable.bjbg(391179040);
    }

    /// <summary>
    /// Always reports true, whether or not anything has been loaded or signed.
    /// </summary>
    [SpecialName]
    public bool IsSigned() => true;

    [SpecialName]
    public SignHash GetSignHash() => this.signHash;

    /// <summary>
    /// When set, CreateSignedData calls this delegate to produce the signature bytes instead of the
    /// local key formatter.
    /// </summary>
    [SpecialName]
    public void SetSignHash(SignHash value) => this.signHash = value;

    /// <summary>
    /// Parses the encoded bytes and keeps them in content. The content type must match one of two
    /// identifiers, or an exception is thrown.
    /// </summary>
    private void Load(byte[] data)
    {
      this.content = data;
      this.dwjd(data);
      this.version = this[StringTable.bjbg(391912623)].dwia()[0];
      this.digestAlgorithms = new xis(this[StringTable.bjbg(391912632)]);
      this.contentInfo = new mta(this[StringTable.bjbg(391912629)]);
      if (this.contentInfo.dgbv() != StringTable.bjbg(391911103) && this.contentInfo.dgbv() != StringTable.bjbg(391912308))
        throw new Exception(StringTable.bjbg(391912646));
      Sequence source = this[StringTable.bjbg(391914270)];
      // The element after the content info is classified by dwil. A 0 means certificates followed
      // by a provisional CRL element and then signers. A 1 means CRLs with no certificates.
      // Anything else is taken as the signer set itself.
      switch (source.dwil())
      {
        case 0:
          this.certificates = this.ReadCertificates(source);
          this.crls = this[StringTable.bjbg(391914283)];
          this.signerInfos = this.ReadSignerInfos(this[StringTable.bjbg(391914276)]);
          break;
        case 1:
          this.certificates = (X509CertificateCollection) null;
          this.crls = source;
          this.signerInfos = this.ReadSignerInfos(this[StringTable.bjbg(391914283)]);
          break;
        default:
          this.certificates = (X509CertificateCollection) null;
          this.crls = (Sequence) null;
          this.signerInfos = this.ReadSignerInfos(this[StringTable.bjbg(391914270)]);
          break;
      }
      // A CRL element not reported as 1 is really the signer set. For example, with certificates
      // followed directly by signers, crls first holds the signers, is then discarded, and the
      // signers are re-read from that key.
      if (this.crls == null || this.crls.dwil() == (byte) 1)
        return;
      this.crls = (Sequence) null;
      this.signerInfos = this.ReadSignerInfos(this[StringTable.bjbg(391914283)]);
    }

    /// <summary>
    /// Returns true only when the first signer's signature checks out and no digest comparison has
    /// failed. Any exception, including missing signers or certificates, yields false.
    /// </summary>
    public bool VerifySignature(byte[] data)
    {
      try
      {
        // Only the first SignerInfo is checked, so any further signers are ignored.
        CmsSignatures.SignerInfo signerInfo = this.signerInfos[0];
        X509Certificate certificate = this.FindSignerCertificate(signerInfo);
        string hashName;
        HashAlgorithm hashAlgorithm = this.GetHashAlgorithm(signerInfo, out hashName);
        CmsSignatures.ISignatureVerifier verifier;
        // For the DSA identifier, the key is rebuilt from the certificate's key parameters and
        // public key under a fixed Oid. Four other identifiers go to CreateEcdsaVerifier, and
        // everything else is handled as RSA.
        if (signerInfo.GetSignatureAlgorithm().dgbv() == StringTable.bjbg(391914289))
        {
          PublicKey objPublicKey = new PublicKey(new Oid(StringTable.bjbg(391914329)), new AsnEncodedData(certificate.GetKeyAlgorithmParameters()), new AsnEncodedData(certificate.GetPublicKey()));
          DSASignatureDeformatter dsaSignatureDeformatter = new DSASignatureDeformatter(objPublicKey.Key);
          dsaSignatureDeformatter.SetHashAlgorithm(hashName);
          verifier = (CmsSignatures.ISignatureVerifier) new CmsSignatures.AsymmetricSignatureVerifier((AsymmetricSignatureDeformatter) dsaSignatureDeformatter);
        }
        else if (signerInfo.GetSignatureAlgorithm().dgbv() == StringTable.bjbg(391914337) || signerInfo.GetSignatureAlgorithm().dgbv() == StringTable.bjbg(391914383) || (signerInfo.GetSignatureAlgorithm().dgbv() == StringTable.bjbg(391914389) || signerInfo.GetSignatureAlgorithm().dgbv() == StringTable.bjbg(391914419)))
          verifier = this.CreateEcdsaVerifier(certificate);
        else
        {
          // The RSA key is rebuilt from the modulus and exponent read by gyo, and checked with
          // PKCS#1 v1.5 using the hash name from GetHashAlgorithm.
          gyo rsaKey = new gyo(certificate.GetPublicKey());
          RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider();
          RSAParameters parameters = new RSAParameters();
          parameters.Modulus = rsaKey.bplu();
          parameters.Exponent = rsaKey.bplv();
          cryptoServiceProvider.ImportParameters(parameters);
          RSAPKCS1SignatureDeformatter sigDeformatter = new RSAPKCS1SignatureDeformatter((AsymmetricAlgorithm) cryptoServiceProvider);
          sigDeformatter.SetHashAlgorithm(hashName);
          verifier = (CmsSignatures.ISignatureVerifier) new CmsSignatures.AsymmetricSignatureVerifier((AsymmetricSignatureDeformatter) sigDeformatter);
        }
        bool digestMismatch = false;
        byte[] rgbHash;
        // Encapsulated content is present. The hash to verify starts as the hash of those bytes,
        // and the bytes themselves are compared with the hash of data.
        if (this.contentInfo.dgbx() != null)
        {
          rgbHash = hashAlgorithm.ComputeHash(this.contentInfo.dgbx()[0].dwia());
          // Only for this particular reason value, a signed attribute whose id matches and whose
          // value equals rgbHash switches verification to the hash of the signed attributes. If no
          // attribute matches, the flow falls through to the final check on rgbHash.
          if (this.GetReason() == StringTable.bjbg(391906064))
          {
            digestMismatch = !this.BytesEqual(this.contentInfo.dgbx()[0].dwia(), hashAlgorithm.ComputeHash(data));
            if (this.signerInfos != null && this.signerInfos[0] != null && this.signerInfos[0].GetSignedAttributes() != null)
            {
              Sequence attributes = this.signerInfos[0].GetSignedAttributes();
              for (int index = 0; (long) index < attributes.dwih(); ++index)
              {
                if (bxu.aqhk(attributes[index][0].dwin()) == StringTable.bjbg(391911428) && this.BytesEqual(attributes[index][1][0].dwia(), rgbHash))
                {
                  byte[] encodedAttributes = attributes.dwie();
                  // The attributes are hashed with their first byte changed to 49 (0x31, the SET
                  // tag), as CMS requires, instead of the stored context tag.
                  encodedAttributes[0] = (byte) 49;
                  return !digestMismatch && verifier.Verify(hashAlgorithm.ComputeHash(encodedAttributes), signerInfo.GetSignature());
                }
              }
            }
          }
          else
            digestMismatch = !this.BytesEqual(this.contentInfo.dgbx()[0].dwia(), hashAlgorithm.ComputeHash(data));
        }
        else if (this.signerInfos != null && this.signerInfos[0] != null && this.signerInfos[0].GetSignedAttributes() != null)
        {
          // Without encapsulated content, the signature covers the signed attributes re-tagged as
          // SET. The matching attribute must then carry the hash of data.
          Sequence attributes = this.signerInfos[0].GetSignedAttributes();
          byte[] encodedAttributes = attributes.dwie();
          encodedAttributes[0] = (byte) 49;
          rgbHash = hashAlgorithm.ComputeHash(encodedAttributes);
          for (int index = 0; (long) index < attributes.dwih(); ++index)
          {
            if (bxu.aqhk(attributes[index][0].dwin()) == StringTable.bjbg(391911428))
            {
              byte[] digest = hashAlgorithm.ComputeHash(data);
              // A mismatch is recorded but the loop keeps going. A later matching attribute can
              // still return early, and otherwise the final line returns false.
              digestMismatch = !this.BytesEqual(attributes[index][1][0].dwia(), digest);
              if (!digestMismatch)
                return verifier.Verify(rgbHash, signerInfo.GetSignature());
            }
            else if (bxu.aqhk(attributes[index][0].dwin()) == StringTable.bjbg(391911595))
            {
              // For this attribute id, each revocation entry is wrapped in upy and faac is called
              // on it in turn. An exception there ends in the catch block and returns false.
              bis revocationInfo = new bis(attributes[index][1]);
              if (revocationInfo.amwf() != null)
              {
                for (int index1 = 0; (long) index1 < revocationInfo.amwf().dwih(); ++index1)
                {
                  upy entry = new upy(revocationInfo.amwf()[index1]);
                  entry.faac();
                }
              }
            }
          }
        }
        else
          rgbHash = hashAlgorithm.ComputeHash(data);
        // Reached with no signed attributes (plain hash of data) or when the early returns above
        // were not taken.
        return !digestMismatch && verifier.Verify(rgbHash, signerInfo.GetSignature());
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Builds an ECDSA verifier from the certificate. It requires a matching key algorithm, one of
    /// three named curves and an uncompressed public point, and throws ArgumentException otherwise.
    /// </summary>
    private CmsSignatures.ISignatureVerifier CreateEcdsaVerifier(X509Certificate certificate)
    {
      string keyAlgorithm = certificate.GetKeyAlgorithm();
      if (keyAlgorithm != StringTable.bjbg(391914457))
        throw new ArgumentException(string.Format(StringTable.bjbg(391914465), (object) keyAlgorithm));
      // The curve name is read by dwin from the certificate's key algorithm parameters and passed
      // to GetCurve.
      string name = new Sequence(certificate.GetKeyAlgorithmParameters()).dwin();
      ECCurve curve = this.GetCurve(name);
      this.SplitPublicKey(certificate.GetPublicKey(), out byte[] x, out byte[] y);
      ECParameters parameters = new ECParameters()
      {
        Curve = curve,
        Q = new ECPoint() { X = x, Y = y }
      };
      try
      {
        parameters.Validate();
      }
      catch (Exception)
      {
        // A point that fails ECParameters.Validate is reported as ArgumentException, and the
        // original exception is not attached.
        throw new ArgumentException(StringTable.bjbg(391914027));
      }
      return (CmsSignatures.ISignatureVerifier) new CmsSignatures.EcdsaSignatureVerifier(ECDsa.Create(parameters));
    }

    /// <summary>
    /// Maps the signer's digest algorithm identifier to a HashAlgorithm and a name for
    /// SetHashAlgorithm. It starts from rcx.egue() and a fixed default name.
    /// </summary>
    private HashAlgorithm GetHashAlgorithm(CmsSignatures.SignerInfo signerInfo, out string hashName)
    {
      string algorithm = signerInfo.GetDigestAlgorithm().dgbw();
      string oid = signerInfo.GetDigestAlgorithm().dgbv();
      HashAlgorithm hashAlgorithm = rcx.egue();
      // An empty algorithm name keeps the default instance and default name and is not
      // upper-cased.
      if (string.IsNullOrEmpty(algorithm))
      {
        algorithm = StringTable.bjbg(391180769);
      }
      else
      {
        if (oid == StringTable.bjbg(391910455))
          hashAlgorithm = Sha256Provider.cwca();
        else if (oid == StringTable.bjbg(391910480))
          hashAlgorithm = Sha512Hash2.Create();
        else if (oid == StringTable.bjbg(391910525))
          hashAlgorithm = Sha512Hash.NewSha512();
        else if (oid == StringTable.bjbg(391910868))
          hashAlgorithm = DefaultFactory.Create();
        else
          algorithm = StringTable.bjbg(391180769);
        // Upper-casing also applies to the default name assigned on the line above.
        algorithm = algorithm.ToUpper();
      }
      hashName = algorithm;
      return hashAlgorithm;
    }

    /// <summary>
    /// Expects an uncompressed point: a 0x04 byte followed by X and Y of equal length, so the total
    /// length is odd. A 65-byte P-256 key gives 32-byte X from bytes 1 to 32 and Y from bytes 33 to
    /// 64.
    /// </summary>
    private void SplitPublicKey(byte[] publicKey, out byte[] x, out byte[] y)
    {
      if ((int) publicKey[0] != 4)
        throw new ArgumentException(StringTable.bjbg(391914049));
      if ((publicKey.Length & 1) != 1)
        throw new ArgumentException(StringTable.bjbg(391914099));
      int length = publicKey.Length / 2;
      x = new byte[length];
      y = new byte[length];
      Array.Copy((Array) publicKey, 1, (Array) x, 0, length);
      Array.Copy((Array) publicKey, 1 + length, (Array) y, 0, length);
    }

    /// <summary>
    /// Only three curve names are recognised. Any other name throws with the name in the message.
    /// </summary>
    private ECCurve GetCurve(string name)
    {
      if (name == StringTable.bjbg(391914128))
        return ECCurve.NamedCurves.nistP256;
      if (name == StringTable.bjbg(391914174))
        return ECCurve.NamedCurves.nistP384;
      if (name == StringTable.bjbg(391914189))
        return ECCurve.NamedCurves.nistP521;
      throw new ArgumentException(string.Format(StringTable.bjbg(391914192), (object) name));
    }

    /// <summary>
    /// Matches the signer id's second element, read as an int by dwio, against the low four bytes
    /// of each certificate serial. GetSerialNumber returns little-endian bytes and BitConverter
    /// uses machine order.
    /// </summary>
    private X509Certificate FindSignerCertificate(CmsSignatures.SignerInfo signerInfo)
    {
      int serial = signerInfo.GetSid()[1].dwio();
      foreach (X509Certificate certificate in this.certificates)
      {
        byte[] serialNumber = certificate.GetSerialNumber();
        // Short serials are zero-padded to four bytes. For example, {0x01, 0x02} becomes {1, 2, 0,
        // 0}, which reads as 513 on a little-endian machine. Longer serials compare only their
        // first four bytes.
        if (serialNumber.Length < 4)
          Array.Resize<byte>(ref serialNumber, 4);
        if (BitConverter.ToInt32(serialNumber, 0) == serial)
          return certificate;
      }
      // When nothing matches, the first certificate is used. A null collection throws here.
      return this.certificates[0];
    }

    /// <summary>
    /// Builds an IssuerAndSerialNumber SEQUENCE from the certificate's TBSCertificate. It relies on
    /// the X.509 field order: serial INTEGER, signature AlgorithmIdentifier SEQUENCE, then issuer
    /// Name SEQUENCE.
    /// </summary>
    private Sequence CreateIssuerAndSerial(X509Certificate certificate)
    {
      Sequence issuer = (Sequence) null;
      Sequence serialNumber = (Sequence) null;
      Sequence certificateData = new Sequence(certificate.GetRawCertData());
      bool sequenceSeen = false;
      bool found = false;
      for (int index = 0; (long) index < certificateData[0].dwih() && !found; ++index)
      {
        Sequence element = certificateData[0][index];
        if (element.dwik() == ConstraintKind.Integer)
          serialNumber = element;
        else if ((int) element.dwii() == 48)
        {
          // The first SEQUENCE seen is the signature algorithm, so the second one is taken as the
          // issuer and ends the scan.
          if (sequenceSeen)
          {
            issuer = element;
            found = true;
          }
          else
            sequenceSeen = true;
        }
      }
      Sequence result = new Sequence((byte) 48);
      result.dwjh(issuer);
      result.dwjh(serialNumber);
      return result;
    }

    /// <summary>
    /// Builds the SignedData content. It picks the signing key and algorithm first, then either
    /// returns a timestamp token or assembles the digest set, content info, certificates, one
    /// SignerInfo and the outer wrapper.
    /// </summary>
    private gtd CreateSignedData(
      byte[] data,
      CertificateBundle bundle,
      OcspSettings ocspSettings,
      TimestampSettings timestampSettings,
      bool useSha256,
      X509Certificate2 certificate)
    {
      AsymmetricAlgorithm asymmetricAlgorithm = (AsymmetricAlgorithm) null;
      Sequence signedData = new Sequence((byte) 48);
      signedData.dwjh(new Sequence(ConstraintKind.Integer, new byte[1]{ (byte) 1 }));
      // One digest algorithm with NULL parameters is written. Its identifier depends only on
      // useSha256.
      mta digestAlgorithm = new mta(useSha256 ? StringTable.bjbg(391910455) : StringTable.bjbg(391910435), new Sequence(ConstraintKind.Null));
      xis digestAlgorithmSet = new xis();
      digestAlgorithmSet.dwjh(digestAlgorithm);
      signedData.dwjh(digestAlgorithmSet);
      Sequence signerInfoSet = new Sequence((byte) 49);
      AsymmetricSignatureFormatter signatureFormatter = (AsymmetricSignatureFormatter) null;
      // A given certificate supplies its private key only when HasPrivateKey is true. Otherwise
      // the key stays null, no formatter is created, and signing depends on the SignHash delegate.
      // Without a certificate, the bundle's first private key is used.
      if (certificate != null)
      {
        if (certificate.HasPrivateKey)
          asymmetricAlgorithm = certificate.PrivateKey;
      }
      else
        asymmetricAlgorithm = bundle.GetPrivateKeys()[0];
      string hashName = StringTable.bjbg(391180769);
      mta signatureAlgorithm;
      if (asymmetricAlgorithm is DSA)
      {
        signatureAlgorithm = new mta(StringTable.bjbg(391914289), new Sequence(ConstraintKind.Null));
        signatureFormatter = (AsymmetricSignatureFormatter) new DSASignatureFormatter(asymmetricAlgorithm);
        if (useSha256)
          hashName = StringTable.bjbg(391180796);
      }
      else
      {
        // A 2048-bit key from provider type 1 that matches this key exchange algorithm gets a
        // fixed signature algorithm identifier and keeps the default hash name regardless of
        // useSha256.
        if (asymmetricAlgorithm != null && asymmetricAlgorithm.KeyExchangeAlgorithm == StringTable.bjbg(391913733) && asymmetricAlgorithm.KeySize == 2048 && (asymmetricAlgorithm as RSACryptoServiceProvider).CspKeyContainerInfo.ProviderType == 1)
        {
          signatureAlgorithm = new mta(StringTable.bjbg(391911137), new Sequence(ConstraintKind.Null));
        }
        else
        {
          signatureAlgorithm = new mta(useSha256 ? StringTable.bjbg(391913775) : StringTable.bjbg(391911137), new Sequence(ConstraintKind.Null));
          if (useSha256)
            hashName = StringTable.bjbg(391180796);
        }
        if (asymmetricAlgorithm != null)
          signatureFormatter = (AsymmetricSignatureFormatter) new RSAPKCS1SignatureFormatter(asymmetricAlgorithm);
      }
      // With timestamp settings, the data is hashed with the chosen digest and the token from the
      // timestamp response is returned in place of the SignedData built below. A missing token
      // becomes a SecurityException, and other exceptions propagate as they are.
      if (timestampSettings != null)
      {
        try
        {
          yzz timestampClient = new yzz(timestampSettings);
          HashAlgorithm hashAlgorithm;
          switch (timestampSettings.DigestHashAlgorithm)
          {
            case DigestHashAlgorithm.Sha1:
              hashAlgorithm = rcx.egue();
              break;
            case DigestHashAlgorithm.Sha256:
              hashAlgorithm = Sha256Provider.cwca();
              break;
            case DigestHashAlgorithm.Sha512:
              hashAlgorithm = Sha512Hash.NewSha512();
              break;
            default:
              throw new NotSupportedException(StringTable.bjbg(391913803));
          }
          byte[] rgbHash = hashAlgorithm.ComputeHash(data);
          mqe response = timestampClient.gezz(rgbHash);
          if (response.dfbo() != null)
            return response.dfbo();
          throw new ValidationException(StringTable.bjbg(391913830));
        }
        catch (ValidationException ex)
        {
          throw new SecurityException(StringTable.bjbg(391913922), (Exception) ex);
        }
      }
      else
      {
        // The hash follows hashName, so SHA-256 is used only when an earlier branch set the
        // SHA-256 name.
        HashAlgorithm hashAlgorithm = !(hashName == StringTable.bjbg(391180796)) ? (HashAlgorithm) rcx.egue() : (HashAlgorithm) Sha256Provider.cwca();
        byte[] rgbHash = hashAlgorithm.ComputeHash(data);
        mta contentInfoValue;
        byte[] rgbSignature;
        // In detached mode, the content info carries no content and the data hash is signed
        // directly, by the delegate or by the formatter.
        if (this.GetIsDetached())
        {
          contentInfoValue = new mta(StringTable.bjbg(391911103), (Sequence) null);
          if (this.GetSignHash() != null)
          {
            rgbSignature = this.GetSignHash()(rgbHash);
          }
          else
          {
            signatureFormatter.SetHashAlgorithm(hashName);
            rgbSignature = signatureFormatter.CreateSignature(rgbHash);
          }
        }
        else
        {
          // In attached mode, the data hash is encapsulated as an OCTET STRING under tag 160
          // (0xA0, context [0]).
          Sequence encapsulatedContent = new Sequence((byte) 160, new Sequence(ConstraintKind.OctetString, rgbHash));
          contentInfoValue = new mta(StringTable.bjbg(391911103), encapsulatedContent);
          if (this.GetSignHash() != null)
          {
            // The delegate receives the encapsulated hash bytes themselves. The formatter on the
            // next branch is given a hash of those bytes.
            rgbSignature = this.GetSignHash()(contentInfoValue.dgbx()[0].dwia());
          }
          else
          {
            signatureFormatter.SetHashAlgorithm(hashName);
            rgbSignature = signatureFormatter.CreateSignature(hashAlgorithm.ComputeHash(contentInfoValue.dgbx()[0].dwia()));
          }
        }
        signedData.dwjh(contentInfoValue);
        // The signer is identified by issuer and serial of the given certificate or the bundle's
        // first certificate. Signed attributes exist only when ocspSettings is supplied.
        CmsSignatures.SignerInfo signerInfo = new CmsSignatures.SignerInfo(this.CreateIssuerAndSerial(certificate == null ? bundle.GetCertificates()[0] : (X509Certificate) certificate), digestAlgorithm, signatureAlgorithm, rgbSignature, ocspSettings != null);
        Sequence certificateSet = new Sequence((byte) 49);
        if (certificate == null)
        {
          for (int index = 0; index < bundle.GetCertificates().Count; ++index)
            certificateSet.dwjh(new Sequence(bundle.GetCertificates()[index].GetRawCertData()));
        }
        else
        {
          // For a given certificate, the certificates written are those a CertificateBundle builds
          // from its raw data. Otherwise every bundle certificate is written.
          CertificateBundle chain = new CertificateBundle(certificate.GetRawCertData(), (string) null);
          for (int index = 0; index < chain.GetCertificates().Count; ++index)
            certificateSet.dwjh(new Sequence(chain.GetCertificates()[index].GetRawCertData()));
        }
        // The certificate SET is re-wrapped under context tag [0] from its encoded bytes.
        Sequence taggedCertificates = new Sequence((byte) 160, certificateSet.dwia());
        signedData.dwjh(taggedCertificates);
        // OCSP responses are fetched only in the bundle path. They are added as a signed attribute
        // when at least one response exists and signed attributes were created.
        if (ocspSettings != null && certificate == null)
        {
          Sequence ocspResponses = this.GetOcspResponses(bundle, ocspSettings);
          if (ocspResponses.dwih() > 0L)
          {
            bis revocationInfo = new bis((Sequence) null, ocspResponses, (Sequence) null);
            if (signerInfo.GetSignedAttributes() != null)
              signerInfo.GetSignedAttributes().dwjh(new mta(StringTable.bjbg(391910818), revocationInfo.amwh()));
          }
        }
        signerInfoSet.dwjh(signerInfo);
        signedData.dwjh(signerInfoSet);
        // The SignedData goes inside an explicit [0] wrapper and is paired with a fixed content
        // type identifier by gtd.
        Sequence wrapper = new Sequence((byte) 160);
        wrapper.dwjh(signedData);
        return new gtd(StringTable.bjbg(391910699), wrapper);
      }
    }

    /// <summary>
    /// Bundle path: no certificate is passed, and dwit(0) turns the result into the returned
    /// string.
    /// </summary>
    private string Sign(byte[] data, CertificateBundle bundle, OcspSettings ocspSettings, TimestampSettings timestampSettings, bool useSha256) => this.CreateSignedData(data, bundle, ocspSettings, timestampSettings, useSha256, (X509Certificate2) null).dwit(0);

    /// <summary>
    /// The overloads that take a key stream default OCSP and timestamp settings to null and
    /// useSha256 to false, then load a CertificateBundle from the stream and password.
    /// </summary>
    public string Sign(byte[] data, Stream keyStream, string password) => this.Sign(data, keyStream, password, (OcspSettings) null, (TimestampSettings) null);

    public string Sign(byte[] data, Stream keyStream, string password, OcspSettings ocspSettings, TimestampSettings timestampSettings) => this.Sign(data, keyStream, password, ocspSettings, timestampSettings, false);

    public string Sign(byte[] data, Stream keyStream, string password, OcspSettings ocspSettings, TimestampSettings timestampSettings, bool useSha256) => this.Sign(data, new CertificateBundle(keyStream, password), ocspSettings, timestampSettings, useSha256);

    public string Sign(byte[] data, X509Certificate2 certificate) => this.Sign(data, certificate, (OcspSettings) null, (TimestampSettings) null);

    public string Sign(byte[] data, X509Certificate2 certificate, OcspSettings ocspSettings) => this.Sign(data, certificate, ocspSettings, (TimestampSettings) null);

    public string Sign(byte[] data, X509Certificate2 certificate, OcspSettings ocspSettings, TimestampSettings timestampSettings) => this.Sign(data, certificate, ocspSettings, timestampSettings, false);

    /// <summary>
    /// Certificate path: the bundle is null, so key, signer id and certificate chain all come from
    /// the given certificate.
    /// </summary>
    public string Sign(
      byte[] data,
      X509Certificate2 certificate,
      OcspSettings ocspSettings,
      TimestampSettings timestampSettings,
      bool useSha256)
    {
      return this.CreateSignedData(data, (CertificateBundle) null, ocspSettings, timestampSettings, useSha256, certificate).dwit(0);
    }

    /// <summary>
    /// Returns a list of byte lists. When ocspSettings is given, the first entry holds the encoded
    /// OCSP responses. The last entry always holds the raw data of every bundle certificate.
    /// </summary>
    public IList<List<byte[]>> GetCertificateData(
      Stream keyStream,
      string password,
      OcspSettings ocspSettings)
    {
      CertificateBundle bundle = new CertificateBundle(keyStream, password);
      List<List<byte[]>> byteListList = new List<List<byte[]>>();
      if (ocspSettings != null)
      {
        Sequence ocspResponses = this.GetOcspResponses(bundle, ocspSettings);
        byteListList.Add(new List<byte[]>()
        {
          ocspResponses.dwia()
        });
      }
      List<byte[]> byteList = new List<byte[]>();
      foreach (X509Certificate x509Certificate in bundle.GetCertificates())
        byteList.Add(x509Certificate.GetRawCertData());
      byteListList.Add(byteList);
      return (IList<List<byte[]>>) byteListList;
    }

    /// <summary>
    /// Collects the dvzv output of each response from the OCSP client into one Sequence. A
    /// NullArgumentException from the client is rethrown as SecurityException.
    /// </summary>
    private Sequence GetOcspResponses(CertificateBundle bundle, OcspSettings ocspSettings)
    {
      try
      {
        nie ocspClient = new nie(ocspSettings);
        gte responses = ocspClient.djnd(bundle);
        Sequence result = new Sequence(ConstraintKind.Sequence);
        foreach (piv response in responses.booq())
          result.dwjh(response.dvzv());
        return result;
      }
      catch (NullArgumentException ex)
      {
        throw new SecurityException(StringTable.bjbg(391913473), (Exception) ex);
      }
    }
  }

  /// <summary>
  /// Common check used by VerifySignature. Each implementation expects the signature in the layout
  /// its key type needs.
  /// </summary>
  private interface ISignatureVerifier
  {
    bool Verify(byte[] hash, byte[] signature);
  }
}
