/*
 * Assembles a record to be signed: field setters write into a RecordBuilder2, extensions collect
 * in a PropertyCollection2, and Build or BuildMerged attach the extensions, sign with the given
 * signer and return the result as a DataSource. A builder can start empty, or from an existing
 * DataSource or its wrapper, in which case the fields and most extensions are copied in.
 * BuildMerged first signs with a second signer and stores that signature as an extension, then
 * makes the main signature. Clear replaces both stores, so one instance can build again.
 */
using System;
using System.Collections.Generic;

internal sealed class CertificateBuilder
{
    /// <summary>
    /// Clear replaces this instance rather than emptying it, and every setter below writes into
    /// whichever instance is current.
    /// </summary>
    private RecordBuilder2 builder;

    private readonly PropertyCollection2 extensions = new PropertyCollection2();

    public CertificateBuilder()
    {
        builder = new RecordBuilder2();
    }

    public CertificateBuilder(DataSource c) : this(c.Token())
    {
    }

    public CertificateBuilder(BoundRangeWrapper c)
    {
        builder = new RecordBuilder2();
        builder.SetOwner(c.GetFormat());
        builder.SetTarget(c.GetStyle());
        builder.SetStart(c.GetBorder());
        builder.SetEnd(c.GetAlignment());
        builder.SetRange(c.GetColor());
        OrderedKeyMap template = c.GetProtection();
        // Entries under ConstantKey34, ConstantKey35 and ConstantKey36 are skipped, and
        // BuildMerged adds 35 and 36 again itself. Every other extension is re-added with its
        // IsRelative flag and the octets of its target.
        foreach (ObjectIdentifier item in template.GetKeys())
        {
            if (!OrderedKeyMap.ConstantKey34.IsSameAs(item) && !OrderedKeyMap.ConstantKey35.IsSameAs(item) && !OrderedKeyMap.ConstantKey36.IsSameAs(item))
            {
                CertificateRecord extension = template.GetEntry(item);
                extensions.AddExtension(item, extension.IsRelative(), extension.Target().GetOctets());
            }
        }
    }

    public void Clear()
    {
        builder = new RecordBuilder2();
        extensions.Reset();
    }

    public void AddInteger(Asn1Integer c)
    {
        // Zero and negative values are rejected: 0 and -5 throw, while 1 is accepted.
        if (c.IsNegative() || c.HasValue(0))
        {
            throw new ArgumentException("Positive non-zero values only.", "identifier");
        }
        builder.SetOwner(c);
    }

    public void AddPositiveInteger(Org.BouncyCastle.Math.BigInteger c)
    {
        // This is the same rule for a BigInteger: GetSign returns 0 or -1 for the values that
        // throw.
        if (c.GetSign() <= 0)
        {
            throw new ArgumentException("Positive non-zero values only.", "serialNumber");
        }
        builder.SetOwner(new Asn1Integer(c));
    }

    public void AddAttribute(ConfigDefaults c)
    {
        builder.SetTarget(c);
    }

    public void AddEntry(CipherPair c)
    {
        builder.SetRange(c);
    }

    public void AddTime(DateTime c)
    {
        builder.SetStart(new Asn1Time(c));
    }

    public void AddTimeSet(DateTime c)
    {
        builder.SetEnd(new Asn1Time(c));
    }

    public void AddAttributeSet(ConfigDefaults c)
    {
        builder.SetDefaultStyle(c);
    }

    public void AddName(FlagOperand c)
    {
        // AddName and AddEntry both write through SetRange, and AddName first wraps c with
        // EcPointEncoder.CreatePublicKeyInfo.
        builder.SetRange(EcPointEncoder.CreatePublicKeyInfo(c));
    }

    public void AddEncodable(ValueWrapper c)
    {
        builder.SetStyle(c);
    }

    /// <summary>
    /// Both key-usage setters pack their flags with ToBitString; this one feeds SetFooter, and
    /// AddKeyUsage feeds SetHeader.
    /// </summary>
    public void AddKeyUsageSet(bool[] c)
    {
        builder.SetFooter(ToBitString(c));
    }

    public void AddKeyUsage(bool[] c)
    {
        builder.SetHeader(ToBitString(c));
    }

    public void AddExtensionByName(string c, bool e, WritableContent g)
    {
        AddExtensionByOid(new ObjectIdentifier(c), e, g);
    }

    public void AddExtensionByOid(ObjectIdentifier c, bool e, WritableContent g)
    {
        extensions.AddExtension(c, e, g);
    }

    public void AddNamedRawExtension(string c, bool e, IStreamBase g)
    {
        AddRawExtension(new ObjectIdentifier(c), e, g);
    }

    public void AddRawExtension(ObjectIdentifier c, bool e, IStreamBase g)
    {
        extensions.AddExtension(c, e, g);
    }

    public void AddNamedEncodedExtension(string c, bool e, byte[] g)
    {
        AddEncodedExtension(new ObjectIdentifier(c), e, g);
    }

    public void AddEncodedExtension(ObjectIdentifier c, bool e, byte[] g)
    {
        // The raw bytes are turned into an object by BigIntegerValue.FromByteArray before they are
        // stored.
        extensions.AddExtension(c, e, BigIntegerValue.FromByteArray(g));
    }

    public void AddExtensionEntry(ObjectIdentifier c, CertificateRecord e)
    {
        extensions.AddExtension(c, e);
    }

    public void AddItem(CompositeKey3 c)
    {
        extensions.AddExtension(c);
    }

    public void AddExtensions(OrderedKeyMap c)
    {
        extensions.AddExtension(c);
    }

    public void AddNamedExtensionFromSource(string c, bool e, DataSource g)
    {
        AddExtensionFromSource(new ObjectIdentifier(c), e, g);
    }

    public void AddExtensionFromSource(ObjectIdentifier c, bool e, DataSource g)
    {
        // An OID missing from g throws a WorkbookException that names it. Any failure while adding
        // is rethrown as a WorkbookException with the original exception as inner exception.
        CertificateRecord existing = g.GetInfo(c) ?? throw new WorkbookException("Trying to override non-existent extension '" + c + "'.");
        CertificateRecord extension = existing;
        try
        {
            extensions.AddExtension(c, extension);
        }
        catch (Exception ex)
        {
            throw new WorkbookException(ex.Message, ex);
        }
    }

    public DataSource Build(IValueReader c)
    {
        FunctionWrapper signatureAlgorithm = (FunctionWrapper)c.Value();
        builder.SetSource(signatureAlgorithm);
        // With no extensions, none are set on the builder. Otherwise any ConstantKey37 entry is
        // rebuilt first.
        if (!extensions.IsEmpty())
        {
            CertificateRecord deltaExtension = extensions.GetExtension(OrderedKeyMap.ConstantKey37);
            if (deltaExtension != null)
            {
                // BuildLinked runs before the SetExtension call below, so the record passed to the
                // merge does not yet carry the extensions generated in this call. The merged
                // result replaces the entry and keeps its IsRelative flag.
                AttributeSequence merged = ExtensionMerger.Merge(AttributeSequence.FromObject(deltaExtension.ToKey()), builder.BuildLinked(), extensions.Generate());
                extensions.ReplaceExtension(OrderedKeyMap.ConstantKey37, deltaExtension.IsRelative(), merged);
            }
            builder.SetExtension(extensions.Generate());
        }
        TaggedSequence2 tbs = builder.BuildLinked();
        // The signer c signs the linked record tbs, and the returned DataSource pairs tbs with the
        // algorithm and that signature.
        ByteBuffer4 signature = ConversionHelper2.CreateWriterForTarget(c, tbs);
        return new DataSource(new BoundRangeWrapper(tbs, signatureAlgorithm, signature));
    }

    public DataSource BuildMerged(IValueReader c, bool e, IValueReader g)
    {
        FunctionWrapper signatureAlgorithm = (FunctionWrapper)c.Value();
        FunctionWrapper altSignatureAlgorithm = (FunctionWrapper)g.Value();
        // ConstantKey35 stores the second algorithm with flag e, and it is present before either
        // signature is made.
        extensions.AddExtension(OrderedKeyMap.ConstantKey35, e, altSignatureAlgorithm);
        CertificateRecord deltaExtension = extensions.GetExtension(OrderedKeyMap.ConstantKey37);
        if (deltaExtension != null)
        {
            // The merge input is a separate collection holding the current extensions plus a
            // ConstantKey36 entry set to ByteBufferFactory.Instance, so extensions itself gains no
            // ConstantKey36 entry at this point.
            builder.SetSource(signatureAlgorithm);
            PropertyCollection2 deltaExtensions = new PropertyCollection2();
            deltaExtensions.AddExtension(extensions.Generate());
            deltaExtensions.AddExtension(OrderedKeyMap.ConstantKey36, false, ByteBufferFactory.Instance);
            AttributeSequence merged = ExtensionMerger.Merge(AttributeSequence.FromObject(deltaExtension.ToKey()), builder.BuildLinked(), deltaExtensions.Generate());
            extensions.ReplaceExtension(OrderedKeyMap.ConstantKey37, deltaExtension.IsRelative(), merged);
        }
        // The second signature is made over Build() with the source cleared, so it covers neither
        // the main algorithm nor ConstantKey36. That entry is added only afterwards and holds the
        // result.
        builder.SetSource(null);
        builder.SetExtension(extensions.Generate());
        ByteBuffer4 altSignature = ConversionHelper2.CreateWriterForTarget(g, builder.Build());
        extensions.AddExtension(OrderedKeyMap.ConstantKey36, e, altSignature);
        // The source is restored and the extensions regenerated, so the main signature by c covers
        // ConstantKey35, ConstantKey36 and the second signature.
        builder.SetSource(signatureAlgorithm);
        builder.SetExtension(extensions.Generate());
        TaggedSequence2 tbs = builder.BuildLinked();
        ByteBuffer4 signature = ConversionHelper2.CreateWriterForTarget(c, tbs);
        return new DataSource(new BoundRangeWrapper(tbs, signatureAlgorithm, signature));
    }

    public IEnumerable<string> GetOids()
    {
        return ConversionHelper2.GetAlgorithmNames();
    }

    /// <summary>
    /// Packs the flags most significant bit first, rounds up to whole bytes and passes the count of
    /// unused trailing bits. For example, {true, false, true} gives byte 0xA0 with 5 unused; 9
    /// flags give 2 bytes with (8 - 9) &amp; 7 = 7 unused; an empty array gives no bytes and 0.
    /// </summary>
    internal static ByteBuffer4 ToBitString(bool[] c)
    {
        byte[] array = new byte[(c.Length + 7) / 8];
        for (int i = 0; i != c.Length; i++)
        {
            array[i >> 3] |= (byte)(c[i] ? (128 >> (i & 7)) : 0);
        }
        return new ByteBuffer4(array, 8 - c.Length & 7);
    }
}
