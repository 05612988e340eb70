/*
 * Holds the ten fields of an ASN.1 structure and encodes them as a DER sequence. The version is
 * always Asn1Integer.axfm; serialNumber, signatureAlgorithm, issuer and validity are required,
 * publicKey falls back to a shared default, and the rest may be null. FromObject, ParseEncoded and
 * ParseStrict build an instance from an existing object or an ASN.1 stream, and Open produces the
 * encoding.
 */
using System;
internal sealed partial class CertificateBody : WritableContent
{
  private readonly Asn1Integer version;
  private readonly ObjectIdentifier serialNumber;
  private readonly AlgorithmIdentifier3 signatureAlgorithm;
  private readonly Asn1Integer issuer;
  private readonly ArgsContext validity;
  private readonly RangeReference4 subject;
  private readonly PublicKeyInfo2 publicKey;
  private readonly Asn1Integer issuerUniqueId;
  private readonly ByteBuffer7 subjectUniqueId;
  private readonly OrderedKeyMap extensions;

  public CertificateBody(
    ObjectIdentifier serialNumber,
    AlgorithmIdentifier3 signatureAlgorithm,
    Asn1Integer issuer,
    ArgsContext validity,
    RangeReference4 subject,
    PublicKeyInfo2 publicKey,
    Asn1Integer issuerUniqueId,
    ByteBuffer7 subjectUniqueId,
    OrderedKeyMap extensions)
  {
    this.version = Asn1Integer.axfm;
    // A null required argument throws ArgumentNullException with a name taken from StringTable, so
    // no instance exists with these four fields unset.
    this.serialNumber = serialNumber != null ? serialNumber : throw new ArgumentNullException(StringTable.xjd(-301733071));
    this.signatureAlgorithm = signatureAlgorithm != null ? signatureAlgorithm : throw new ArgumentNullException(StringTable.xjd(-301733074));
    this.issuer = issuer != null ? issuer : throw new ArgumentNullException(StringTable.xjd(-301733093));
    this.validity = validity != null ? validity : throw new ArgumentNullException(StringTable.xjd(-301733104));
    this.subject = subject;
    // A null public key is replaced by PublicKeyInfo2.upg instead of throwing; Open then decides
    // with upk() whether to write it.
    this.publicKey = publicKey != null ? publicKey : PublicKeyInfo2.upg;
    this.issuerUniqueId = issuerUniqueId;
    this.subjectUniqueId = subjectUniqueId;
    this.extensions = extensions;
  }

  public static CertificateBody FromObject(object obj)
  {
    if (obj == null)
      return (CertificateBody) null;
    // A null input gives null, an existing CertificateBody is returned as is, and anything else is
    // converted with Asn1Collection.FromObject first.
    return obj is CertificateBody body ? body : new CertificateBody(Asn1Collection.FromObject(obj));
  }

  /// <summary>
  /// The bool is passed to Asn1Collection.FromStream; ParseStrict differs only in using
  /// FromStreamOptional.
  /// </summary>
  public static CertificateBody ParseEncoded(CellRangeExpression obj, bool isExplicit) => new CertificateBody(Asn1Collection.FromStream(obj, isExplicit));

  public static CertificateBody ParseStrict(CellRangeExpression obj, bool isTagged) => new CertificateBody(Asn1Collection.FromStreamOptional(obj, isTagged));

  public Asn1Integer Version() => this.version;

  public AlgorithmIdentifier3 SignatureAlgorithm() => this.signatureAlgorithm;

  public ObjectIdentifier SerialNumber() => this.serialNumber;

  public Asn1Integer Issuer() => this.issuer;

  public RangeReference4 Subject() => this.subject;

  public ArgsContext Validity() => this.validity;

  public PublicKeyInfo2 PublicKey() => this.publicKey;

  public Asn1Integer IssuerUniqueId() => this.issuerUniqueId;

  public ByteBuffer7 SubjectUniqueId() => this.subjectUniqueId;

  public OrderedKeyMap Extensions() => this.extensions;

  public override BinaryObject Open()
  {
    Asn1Vector v = new Asn1Vector(10);
    // The order of these calls sets the element order in the sequence, so the five required fields
    // always come first.
    v.aguv(new WritableContent[5]
    {
      (WritableContent) this.version,
      (WritableContent) this.serialNumber,
      (WritableContent) this.signatureAlgorithm,
      (WritableContent) this.issuer,
      (WritableContent) this.validity
    });
    // subject and issuerUniqueId go through agux, not aguv, and may be null.
    v.agux((WritableContent) this.subject);
    if (this.publicKey.upk())
      v.aguv((WritableContent) this.publicKey);
    v.agux((WritableContent) this.issuerUniqueId);
    // subjectUniqueId and extensions are added with tag numbers 0 and 1, the first with true and
    // the second with false as the leading flag.
    v.aguv(true, 0, (WritableContent) this.subjectUniqueId);
    v.aguv(false, 1, (WritableContent) this.extensions);
    return (BinaryObject) new DerSequence(v);
  }
}
