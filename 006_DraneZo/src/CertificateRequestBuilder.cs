/*
 * Collects certificate keys and builds one request object from them. AddEntry queues each key as a
 * pending entry, and SetExtensions stores a single collection that applies to the request as a
 * whole. Build walks the queued entries in the order they were added and encodes each one as a
 * child of one ASN.1 sequence. It then wraps that sequence, the subject and the extensions in a
 * TbsCertificate inside the returned wrapper. Entries are not cleared by Build.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateRequestBuilder
{
    private readonly List<PendingEntry> entries = new();

    private X509ExtensionCollection? extensions;

    private readonly Operand2 subject;

    public CertificateRequestBuilder()
    {
    }

    public void AddEntry(CertificateKey key)
    {
        // The per-entry extensions are null here, so extensions set through SetExtensions reach
        // the request itself and not the individual entries.
        entries.Add(new PendingEntry(key, null));
    }

    public void SetExtensions(X509ExtensionCollection? value)
    {
        extensions = value;
    }

    private CertificateWrapper2 CreateRequest()
    {
        AsnElement sequence = new AsnElement(Asn1Tag.Sequence);
        foreach (PendingEntry item in entries)
        {
            try
            {
                // The key container is fetched only now, when the entry is materialized, and not
                // when the key was added.
                sequence.AddChild(item.Materialize().Encode());
            }
            catch (Exception ex)
            {
                // If any entry fails to materialize or encode, that exception becomes the inner
                // exception, and the whole build stops at the first bad entry.
                throw new ArgumentMissingException(StringDecoder2.GetString(1581078003), ex);
            }
        }
        return new CertificateWrapper2(new KeyPair2(new TbsCertificate(subject, sequence, extensions), null));
    }

    public CertificateWrapper2 Build()
    {
        return CreateRequest();
    }

    private sealed class PendingEntry
    {
        private readonly X509ExtensionCollection? extensions;

        private readonly CertificateKey key;

        public PendingEntry(CertificateKey key, X509ExtensionCollection? extensions)
        {
            this.key = key;
            this.extensions = extensions;
        }

        public CertificateInfo Materialize()
        {
            return new CertificateInfo(key.GetKeyContainer(), extensions);
        }
    }
}
