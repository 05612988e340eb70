/*
 * Collects triples of tag, key data and integer. Build turns each triple into a CertificateEntry
 * inside a DER sequence, which it returns wrapped in a DigestInfoWrapper. The three lists stay
 * index-aligned because AddEntry is the only method that appends to them.
 */
using System;
using System.Collections.Generic;

using Org.BouncyCastle.Math;

internal sealed class SignerInfoBuilder {
    /// <summary>
    /// With no argument, FormatRegistry.Instance serves as the resolver.
    /// </summary>
    public SignerInfoBuilder() : this((IResolver)FormatRegistry.Instance) {
    }

    [Obsolete("Use constructor taking 'IDigestAlgorithmFinder' instead")]
    public SignerInfoBuilder(ThemeResolver resolver) : this((IResolver)resolver) {
    }

    public SignerInfoBuilder(IResolver da) {
        resolver = da;
    }

    public SignerInfoBuilder AddCertificate(DataSource c, BigInteger t) {
        return AddCertificateEntry(c, new Asn1Integer(t));
    }

    public SignerInfoBuilder AddCertificateEntry(DataSource c, Asn1Integer t) {
        return AddEntry(new Asn1Tag(c.Token()), c.PolicyIdentifier(), t);
    }

    public SignerInfoBuilder AddEntry(Asn1Tag oid, FunctionWrapper publicKeyData, Asn1Integer t) {
        tags.Add(oid);
        keys.Add(publicKeyData);
        values.Add(t);
        return this;
    }

    /// <summary>
    /// Each entry's blob comes from ContentLoader.LoadBlob with the builder's resolver. With no
    /// entries, the sequence is empty. Entries keep the order in which they were added.
    /// </summary>
    public DigestInfoWrapper Build() {
        Asn1Vector vector = new Asn1Vector(tags.Count);
        for (int i = 0; i != tags.Count; i++) {
            byte[] blob = ContentLoader.LoadBlob(tags[i], keys[i], resolver);
            Asn1Integer value = values[i];
            vector.Add(new CertificateEntry(blob, value));
        }
        return new DigestInfoWrapper(DigestInfo.Wrap(new DerSequence(vector)), resolver);
    }

    private readonly IResolver resolver;

    private readonly List<Asn1Tag> tags = new List<Asn1Tag>();

    private readonly List<FunctionWrapper> keys = new List<FunctionWrapper>();

    private readonly List<Asn1Integer> values = new List<Asn1Integer>();
}
