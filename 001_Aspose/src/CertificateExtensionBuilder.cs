/*
 * Builds certificate-style DER output by collecting fields in a PartBuilder and extension entries
 * in a PropertyCollection2. BuildCertificate then sets the signer's algorithm, adds the generated
 * extensions if there are any, signs the built part, and wraps part, algorithm and signature value
 * in a three-element DerSequence. The wrapper constructor seeds both stores from an existing
 * wrapper. BuildSignedCertificate adds two issuer entries before handing off to BuildCertificate.
 * Reset empties both stores so one instance can build again.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Math;

internal sealed class CertificateExtensionBuilder
{
    /// <summary>
    /// Not readonly because Reset swaps in a fresh PartBuilder instead of clearing this one.
    /// </summary>
    private PartBuilder builder;

    /// <summary>
    /// Extension entries keyed by object identifier; turned into one value by Generate only when a
    /// build runs.
    /// </summary>
    private readonly PropertyCollection2 extensions = new PropertyCollection2();

    public CertificateExtensionBuilder()
    {
        builder = new PartBuilder();
    }

    public CertificateExtensionBuilder(CellReference2 reference) : this(reference.GetWrapper())
    {
    }

    public CertificateExtensionBuilder(DrawingPartWrapper wrapper)
    {
        builder = new PartBuilder();
        // Layout, primary ref and secondary ref are copied into the same slots that AddDataSource,
        // AddNotBefore and AddNotAfter fill.
        builder.Set(wrapper.GetLayout());
        builder.Set(wrapper.GetPrimaryRef());
        builder.SetSecondary(wrapper.GetSecondaryRef());
        this.AddAttributes(new CellReference2(wrapper));
        OrderedKeyMap certListVar = wrapper.GetSheet().GetExtensions();
        if (certListVar != null)
        {
            foreach (ObjectIdentifier certId in certListVar.GetKeys())
            {
                // These are the two keys BuildSignedCertificate writes itself, so they are left
                // out of the copied set.
                if (!OrderedKeyMap.ConstantKey35.IsSameAs((BinaryObject)certId) && !OrderedKeyMap.ConstantKey36.IsSameAs((BinaryObject)certId))
                {
                    CertificateRecord cert = certListVar.GetExtension(certId);
                    // The record's IsRelative result goes in the critical-flag position, and its
                    // target content becomes the entry value.
                    this.extensions.AddEntry(certId, cert.IsRelative(), cert.Target().GetContent());
                }
            }
        }
    }

    public void Reset()
    {
        this.builder = new PartBuilder();
        this.extensions.Clear();
    }

    public void AddDataSource(ConfigDefaults defaults)
    {
        this.builder.Set(defaults);
    }

    public void AddNotBefore(DateTime date)
    {
        // AddNotBefore fills the primary time slot with Set and AddNotAfter fills the secondary
        // one with SetSecondary, so calling either again overwrites only its own slot.
        this.builder.Set(new Asn1Time(date));
    }

    public void AddNotAfter(DateTime dateTime)
    {
        this.builder.SetSecondary(new Asn1Time(dateTime));
    }

    public void AddSerialValidity(BigInteger bigInteger, DateTime dateTime, int integer)
    {
        this.builder.Set(new Asn1Integer(bigInteger), new Asn1Time(dateTime), integer);
    }

    public void AddSerialWithRange(BigInteger bigInteger, DateTime dateTime, int integer, DateTime dateTime1)
    {
        // The range end date goes through DateFactory and is cast to ArgsContext; that cast throws
        // if the factory returns another type.
        this.builder.Set(new Asn1Integer(bigInteger), new Asn1Time(dateTime), integer, (ArgsContext)DateFactory.CreateCdaFromDate(dateTime1));
    }

    public void AddSerialWithPolicy(BigInteger bigInteger, DateTime dateTime, OrderedKeyMap policy)
    {
        this.builder.Set(new Asn1Integer(bigInteger), new Asn1Time(dateTime), policy);
    }

    public void AddAttributes(CellReference2 reference)
    {
        if (reference == null)
        {
            // A null reference is rejected, but a null entry set from GetEntries is allowed and
            // adds nothing.
            throw new ArgumentNullException(nameof(reference));
        }
        ISet<CertificateEntry2> exts = reference.GetEntries();
        if (exts != null)
        {
            foreach (CertificateEntry2 entry in exts)
            {
                // Each entry's certificate is converted with Asn1Collection.FromObject and
                // appended to the builder.
                this.builder.Add(Asn1Collection.FromObject((object)entry.GetCertificate()));
            }
        }
    }

    public void AddExtension(string oid, bool critical, WritableContent value)
    {
        this.extensions.AddEntry(new ObjectIdentifier(oid), critical, value);
    }

    public void AddExtensionById(ObjectIdentifier oid, bool critical, WritableContent value)
    {
        this.extensions.AddEntry(oid, critical, value);
    }

    public void AddExtensionBytes(string oid, bool critical, byte[] value)
    {
        // The byte overloads wrap raw bytes through BigIntegerValue.FromBytes before storing them
        // like the other overloads.
        this.extensions.AddEntry(new ObjectIdentifier(oid), critical, (WritableContent)BigIntegerValue.FromBytes(value));
    }

    public void AddExtensionBytesById(ObjectIdentifier oid, bool critical, byte[] value)
    {
        this.extensions.AddEntry(oid, critical, (WritableContent)BigIntegerValue.FromBytes(value));
    }

    public CellReference2 BuildCertificate(IValueReader signer)
    {
        // The cast throws InvalidCastException when the signer's value is not a FunctionWrapper.
        FunctionWrapper algorithm = (FunctionWrapper)signer.Value();
        this.builder.Set(algorithm);
        // With no extensions, any extension value already in the builder is left as it was.
        if (!this.extensions.IsEmpty())
        {
            this.builder.Set(this.extensions.Generate());
        }
        // Despite its name, this holds the unsigned built part. The value that gets signed is this
        // part, and the output order is part, algorithm, signature value.
        PartResult signature = this.builder.BuildResult();
        ByteBuffer4 signatureValue = ConversionHelper2.CreateWriterForTarget(signer, (WritableContent)signature);
        return new CellReference2(DrawingPartWrapper.Wrap((object)new DerSequence(new WritableContent[] { signature, algorithm, signatureValue })));
    }

    public CellReference2 BuildSignedCertificate(IValueReader signer, bool critical, IValueReader issuerSigner)
    {
        // The algorithm is cleared first so the part the issuer signs does not yet carry the final
        // signer's algorithm.
        this.builder.Set((FunctionWrapper)null);
        FunctionWrapper issuerAlgorithm = (FunctionWrapper)issuerSigner.Value();
        this.extensions.AddEntry(OrderedKeyMap.ConstantKey35, critical, (WritableContent)issuerAlgorithm);
        this.builder.Set(this.extensions.Generate());
        // The issuer signs a part whose extensions already include its own algorithm entry under
        // ConstantKey35.
        ByteBuffer4 issuerSignature = ConversionHelper2.CreateWriterForTarget(issuerSigner, (WritableContent)this.builder.Build());
        this.extensions.AddEntry(OrderedKeyMap.ConstantKey36, critical, (WritableContent)issuerSignature);
        // The second Generate in BuildCertificate picks up both issuer entries along with the
        // final signer's algorithm.
        return BuildCertificate(signer);
    }

    public IEnumerable<string> ListSignatureAlgorithms()
    {
        return ConversionHelper2.GetAlgorithmNames();
    }
}
