/*
 * Wraps a four-part key container (ShapeParts) that identifies a certificate. The container is
 * either supplied directly or built from an algorithm id, the certificate's validity and public
 * key, and a serial number. When built from a certificate, the validity and public-key encodings
 * are hashed and stored with the algorithm and serial. Accessors read parts back, and equality and
 * hashing both go through the container.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateKey
{
    private readonly ShapeParts keyParts;

    public CertificateKey(ShapeParts keyParts)
    {
        if (keyParts == null) throw new ArgumentMissingException(StringDecoder2.GetString(1581075010));
        this.keyParts = keyParts;
    }

    public CertificateKey(string algorithmId, X509Certificate2 certificate, BindingResult serialNumber)
    {
        // The algorithm identifier is paired with an empty ASN.1 NULL as its parameters.
        TaggedOperand algorithm = new TaggedOperand(algorithmId, new AsnElement(Asn1Tag.Null, new byte[0]));

        byte[] serial = serialNumber.bcwk();
        // Array.Reverse flips the array that bcwk returned in place, so the INTEGER content takes
        // the reversed byte order.
        Array.Reverse(serial);
        AsnElement encodedSerialNumber = new AsnElement(Asn1Tag.Integer, serial);
        keyParts = CreateKeyParts(algorithm, certificate, encodedSerialNumber);
    }

    public ShapeParts GetKeyContainer()
    {
        return keyParts;
    }

    public byte[] GetPublicKeyBytes()
    {
        return keyParts.GetSecondPart().EncodeContent();
    }

    public BindingResult GetPrivateKeyBlob()
    {
        return (BindingResult)keyParts.GetFourthPart().ReadIntegerContent();
    }

    internal byte[] GetPrivateKeyBytes()
    {
        return keyParts.GetFourthPart().EncodeContent();
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }
        if (obj is not CertificateKey certificateKey)
        {
            return false;
        }
        // Two keys are equal when their containers are equal, which matches GetHashCode since it
        // hashes the same container.
        return keyParts.Equals(certificateKey.keyParts);
    }

    public override int GetHashCode()
    {
        return keyParts.GetHashCode();
    }

    private static ShapeParts CreateKeyParts(TaggedOperand algorithm, X509Certificate2 certificate, AsnElement serialNumber)
    {
        try
        {
            CertificateDataReader reader = new CertificateDataReader(new AsnElement(certificate.GetRawCertData()));
            AsnSequence validity = reader.GetValidity();
            Sha1Hasher8 hasher = new Sha1Hasher8();
            byte[] validityHash = hasher.ComputeHash(validity.glez());

            NamedValuePair publicKeyInfo = new NamedValuePair(new TaggedOperand(StringDecoder2.GetString(1581120186), new AsnElement(Asn1Tag.Null, new byte[0])), new EmbeddedBlob2(certificate.GetPublicKey()));
            byte[] publicKeyHash = hasher.ComputeHash(publicKeyInfo.GetValue().GetEncodedBytes());

            return new ShapeParts(algorithm, new AsnElement(Asn1Tag.OctetString, validityHash), new AsnElement(Asn1Tag.OctetString, publicKeyHash), serialNumber);
        }
        catch (Exception ex)
        {
            // Any failure while parsing or hashing, such as malformed raw certificate data, is
            // rethrown as ArgumentMissingException with the original as inner exception.
            throw new ArgumentMissingException(StringDecoder2.GetString(1581075042), ex);
        }
    }

    public AsnElement GetCertificateId()
    {
        return keyParts.Serialize();
    }
}
