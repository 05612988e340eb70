/*
 * Pairs a required CertificateIdentifier with an optional SignatureValue and converts them to and
 * from an ASN.1 sequence. ToAsn1 builds the sequence by adding child nodes, while GetEncoded
 * concatenates the encoded bytes itself and wraps them as sequence content.
 */
using System;
using System.Collections.Generic;

internal sealed class ResponderIdentity
{
    readonly CertificateIdentifier subject;
    readonly SignatureValue signer;

    public ResponderIdentity(CertificateIdentifier ocsp, SignatureValue crl)
    {
        // Only the identifier is mandatory. A null signature is kept, and both encoders then leave
        // it out.
        if (ocsp == null)
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314107));
        }

        subject = ocsp;
        signer = crl;
    }

    /// <summary>
    /// Child 0 is always read as the subject. The signer is read only when there are exactly two
    /// children, so any other count leaves it null.
    /// </summary>
    public ResponderIdentity(Asn1Node seq)
    {
        subject = new CertificateIdentifier(seq[0]);
        if (seq.ebgd() == 2)
        {
            signer = new SignatureValue(seq[1]);
        }
    }

    public CertificateIdentifier GetSubject()
    {
        return this.subject;
    }

    public SignatureValue GetSigner()
    {
        return this.signer;
    }

    public Asn1Node ToAsn1()
    {
        Asn1Node seq = new Asn1Node(Asn1Tag.ConstructedSequence);
        seq.ebhb(this.subject.gsyy());
        if (this.signer != null)
        {
            seq.ebhb(this.signer.euws());
        }
        return seq;
    }

    /// <summary>
    /// Sizes the buffer from both encodings first, then copies. For example, a 10-byte subject and
    /// a 6-byte signer give a 16-byte buffer, with the signer at offset 10.
    /// </summary>
    public byte[] GetEncoded()
    {
        int iLength = 0;
        byte[] ocspBuf = this.subject.gsyy().ebga();
        iLength += ocspBuf.Length;
        if (this.signer != null)
        {
            iLength += this.signer.euws().ebga().Length;
        }

        int iOffset = 0;
        byte[] buf = new byte[iLength];

        ocspBuf.CopyTo(buf, iOffset);
        iOffset += ocspBuf.Length;
        if (this.signer != null)
        {
            this.signer.euws().ebga().CopyTo(buf, iOffset);
        }

        Asn1Node seq = new Asn1Node(Asn1Tag.ConstructedSequence, buf);
        return seq.ebga();
    }
}
