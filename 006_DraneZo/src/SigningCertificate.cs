/*
 * Wraps a four-part ShapeQuad: an algorithm identifier, two octet strings and a secret integer.
 * One constructor takes a ready structure and rejects null. The other builds the structure from an
 * algorithm id, an X.509 certificate and a secret, and Build produces both octet strings from the
 * certificate. The accessors read the second part as public key bytes and the fourth as the
 * secret. Equality and hashing delegate to the structure.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class SigningCertificate
{
    private readonly ShapeQuad keyStructure;

    public SigningCertificate(ShapeQuad structure)
    {
        if (structure == null)
        {
            throw new ArgumentShapeException(StringTable5.Lookup(-844314568));
        }

        keyStructure = structure;
    }

    public SigningCertificate(string algorithmId, X509Certificate2 certificate, IntegerValue2 secret)
    {
        // The algorithm identifier carries an ASN.1 Null parameter with empty content.
        TaggedNode algorithm = new TaggedNode(algorithmId, new Asn1Node(Asn1Tag.Null, new byte[0]));
        byte[] array = secret.ToByteArray();
        // The bytes from ToByteArray are reversed in place, so the Integer node stores them in the
        // opposite order.
        System.Array.Reverse(array);
        Asn1Node secretNode = new Asn1Node(Asn1Tag.Integer, array);
        keyStructure = Build(algorithm, certificate, secretNode);
    }

    public ShapeQuad GetKeyPair()
    {
        return keyStructure;
    }

    public byte[] GetPublicKeyBytes()
    {
        return keyStructure.GetSecond().GetOctets();
    }

    public IntegerValue2 GetSecretKey()
    {
        return ((IntegerValue2) keyStructure.GetFourth().ToValue());
    }

    internal byte[] GetSecretKeyBytes()
    {
        return keyStructure.GetFourth().GetOctets();
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }

        SigningCertificate other = (obj as SigningCertificate);
        if (other != null)
        {
            return keyStructure.Equals(other.keyStructure);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return keyStructure.GetHashCode();
    }

    private static ShapeQuad Build(TaggedNode algorithm, X509Certificate2 certificate, Asn1Node secret)
    {
        try
        {
            ObjectValue keyInfo = new CertificateReader(new Asn1Node(certificate.GetRawCertData())).ReadSubjectKey();
            KeyDecoder decoder = new KeyDecoder();
            byte[] array = decoder.Decode(keyInfo.GetEncoded());
            // The second octet string comes from decoding the content bytes of a
            // SignatureAlgorithm node built from a fixed identifier and the certificate's public
            // key.
            SignatureAlgorithm signatureAlgorithm = new SignatureAlgorithm(new TaggedNode(StringTable5.Lookup(-844351200), new Asn1Node(Asn1Tag.Null, new byte[0])), new PublicKeyEncoder(certificate.GetPublicKey()));
            byte[] array2 = decoder.Decode(signatureAlgorithm.ToNode().GetContentBytes());
            return new ShapeQuad(algorithm, new Asn1Node(Asn1Tag.OctetString, array), new Asn1Node(Asn1Tag.OctetString, array2), secret);
        }
        catch (Exception e)
        {
            // Any failure while reading or decoding the certificate becomes an
            // ArgumentShapeException that keeps the original exception as its inner exception.
            throw new ArgumentShapeException(StringTable5.Lookup(-844314408), e);
        }
    }

    public Asn1Node GetParameters()
    {
        return keyStructure.ToPou();
    }
}
