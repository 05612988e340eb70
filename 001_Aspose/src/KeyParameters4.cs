/*
 * Holds an optional key identifier together with an issuer and serial that must be given both or
 * neither, and encodes them as a DER sequence of tagged fields 0, 1 and 2. Constructors accept the
 * identifier as raw bytes, as a BodyBlock, or as a digest of a public key, and each path runs the
 * issuer/serial check. GetInstance and the tagged helpers turn parsed or wrapped objects into
 * instances.
 */
using System;

internal partial class KeyParameters4 : WritableContent
{
    private readonly BodyBlock keyId;
    private readonly ElementCollection3 certIssuer;
    private readonly Asn1Integer certSerial;

    [Obsolete("Use 'X509ExtensionUtilities' methods instead")]
    public KeyParameters4(ValueWrapper publicKey) : this(publicKey, null, null)
    {
    }

    /// <summary>
    /// The identifier is the CoreMembers.DigestAlgorithm digest of the public key's data, not the
    /// key itself.
    /// </summary>
    [Obsolete("Use 'X509ExtensionUtilities' methods instead")]
    public KeyParameters4(ValueWrapper publicKey, ElementCollection3 issuer, Org.BouncyCastle.Math.BigInteger serial) : this(BinaryHelper.CalculateDigest(CoreMembers.DigestAlgorithm, publicKey.Inner().GetData()), issuer, serial)
    {
    }

    public KeyParameters4(ElementCollection3 issuer, Org.BouncyCastle.Math.BigInteger serial) : this((byte[])null, issuer, serial)
    {
    }

    public KeyParameters4(byte[] keyIdentifier) : this(keyIdentifier, null, null)
    {
    }

    public KeyParameters4(byte[] keyIdentifier, ElementCollection3 issuer, Org.BouncyCastle.Math.BigInteger serial)
    {
        // Wrapping only a non-null serial keeps the null test in ValidateIssuerAndSerial
        // meaningful for both constructor forms.
        var serialNumber = serial == null ? null : new Asn1Integer(serial);

        KeyParameters4.ValidateIssuerAndSerial(issuer, serialNumber);

        this.keyId = BigIntegerValue.FromBytes(keyIdentifier);
        this.certIssuer = issuer;
        this.certSerial = serialNumber;
    }

    public KeyParameters4(BodyBlock keyIdentifier) : this(keyIdentifier, (ElementCollection3)null, (Asn1Integer)null)
    {
    }

    public KeyParameters4(BodyBlock keyIdentifier, ElementCollection3 issuer, Asn1Integer serial)
    {
        KeyParameters4.ValidateIssuerAndSerial(issuer, serial);

        this.keyId = keyIdentifier;
        this.certIssuer = issuer;
        this.certSerial = serial;
    }

    public static KeyParameters4 GetInstance(object obj)
    {
        if (obj == null) return null;

        KeyParameters4 parameters = obj as KeyParameters4;
        if (parameters != null) return parameters;

        CertificateRecord record = obj as CertificateRecord;
        // A CertificateRecord is unwrapped through KeyOf and the result fed back through the same
        // checks; anything else is converted with Asn1Collection.FromObject.
        if (record != null) return KeyParameters4.GetInstance(CertificateRecord.KeyOf(record));

        return new KeyParameters4(Asn1Collection.FromObject(obj));
    }

    public static KeyParameters4 GetInstanceTagged(CellRangeExpression expression, bool explicitly)
    {
        return new KeyParameters4(Asn1Collection.FromStream(expression, explicitly));
    }

    public static KeyParameters4 GetOptionalTagged(CellRangeExpression expression, bool explicitly)
    {
        return new KeyParameters4(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public static KeyParameters4 GetInstanceFromAsn1(OrderedKeyMap map)
    {
        return KeyParameters4.GetInstance(OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey19));
    }

    public byte[] GetKeyIdentifier()
    {
        // Absent fields yield null from this and GetAuthorityCertSerialNumber rather than
        // throwing.
        return keyId == null ? null : keyId.GetOctets();
    }

    public ElementCollection3 GetAuthorityCertIssuer()
    {
        return this.certIssuer;
    }

    public Org.BouncyCastle.Math.BigInteger GetAuthorityCertSerialNumber()
    {
        return certSerial == null ? null : certSerial.GetValue();
    }

    public BodyBlock GetKeyIdentifierObject()
    {
        return this.keyId;
    }

    public override BinaryObject Open()
    {
        var vector = new Asn1Vector(3);
        // Tags 0 to 2 follow field order: identifier, issuer, serial.
        vector.AddOptionalTagged(false, 0, keyId);
        vector.AddOptionalTagged(false, 1, certIssuer);
        vector.AddOptionalTagged(false, 2, certSerial);
        return new DerSequence(vector);
    }

    public override string ToString()
    {
        // A missing identifier is shown as a fixed StringTable text; otherwise its octets appear
        // in hex.
        string text = keyId == null ? StringTable.GetString(-301362347) : ByteEncoder.EncodeHex(this.keyId.GetOctets());
        return StringTable.GetString(-301727767) + text + StringTable.GetString(-301355198);
    }

    private static void ValidateIssuerAndSerial(ElementCollection3 issuer, Asn1Integer serial)
    {
        // XOR: throws when exactly one of issuer and serial is null, e.g. an issuer with no
        // serial; both null or both set passes.
        if ((issuer == null) ^ (serial == null)) throw new System.ArgumentException(StringTable.GetString(-301727796));
    }
}
