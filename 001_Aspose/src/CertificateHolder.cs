/*
 * Identifies a certificate in one of three forms held in a single HolderInfo payload: an issuer
 * name plus serial number, a collection of name entries, or a digest of an object. Each
 * constructor builds one form. The getters return null, or -1 for the digested object type, when
 * the payload lacks that part. Matches tries the forms in a fixed order and treats any exception
 * as no match. Equality, hashing and Clone all work through the payload alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Org.BouncyCastle.Math;

internal sealed class CertificateHolder : IEquatable<CertificateHolder>, IMatchable<DataSource>, ICloneable
{
    /// <summary>
    /// All state lives in this payload, so Equals, GetHashCode and Clone depend only on it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly HolderInfo Payload;

    internal CertificateHolder(Asn1Collection sequence)
    {
        Payload = HolderInfo.GetInstance(sequence);
    }

    /// <summary>
    /// Wraps the BigInteger serial in an Asn1Integer and delegates to the overload below.
    /// </summary>
    public CertificateHolder(ConfigDefaults issuer, BigInteger serialNumber) : this(issuer, new Asn1Integer(serialNumber))
    {
    }

    public CertificateHolder(ConfigDefaults issuer, Asn1Integer serialNumber)
    {
        Payload = new HolderInfo(new AlgorithmParams(issuer, serialNumber));
    }

    public CertificateHolder(DataSource certificate)
    {
        Payload = new HolderInfo(ConversionHelper2.ToDescriptor(certificate));
    }

    /// <summary>
    /// A single entity name is stored as a one-entry name collection, so GetDirectoryNames later
    /// returns an array of length 1.
    /// </summary>
    public CertificateHolder(ConfigDefaults entityName)
    {
        Payload = new HolderInfo(new ElementCollection3(new ByteBuffer7(entityName)));
    }

    public CertificateHolder(int digestedObjectType, string digestAlgorithm, string otherObjectTypeId, byte[] objectDigest)
    {
        FunctionWrapper algorithm = new FunctionWrapper(new ObjectIdentifier(digestAlgorithm));
        // The digestAlgorithm string is used as an object identifier, and GetSignatureAlgorithm
        // later returns it for Matches to build its digest.
        OptionalData digestInfo = new OptionalData(digestedObjectType, otherObjectTypeId, algorithm, ArrayCopier.Clone(objectDigest));
        Payload = new HolderInfo(digestInfo);
    }

    public int GetDigestedObjectType()
    {
        // Returns -1 when the payload holds no digest info, so callers can tell that case apart
        // from object types 0 and 1.
        return Payload.GetDigestInfo()?.GetObjectType().GetIntValue() ?? (-1);
    }

    public string GetSignatureAlgorithm()
    {
        return Payload.GetDigestInfo()?.GetDigestAlgorithm().GetExpression().GetId();
    }

    public byte[] GetSignatureBytes()
    {
        return Payload.GetDigestInfo()?.GetObjectDigest().GetBytes();
    }

    public string GetSignerName()
    {
        return Payload.GetDigestInfo()?.GetOtherObjectTypeId().GetId();
    }

    /// <summary>
    /// Only entries with tag number 4 are compared. An entry whose name fails to convert is skipped
    /// and the search goes on, so one bad entry cannot hide a later match.
    /// </summary>
    private bool ContainsName(ConfigDefaults name, ElementCollection3 names)
    {
        foreach (ByteBuffer7 entry in names.ToArray())
        {
            if (entry.GetTagNumber() == 4)
            {
                try
                {
                    if (ConfigDefaults.GetInstance(entry.GetName()).IsEqual(name))
                    {
                        return true;
                    }
                    continue;
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps the tag-4 entries in their original order. Unlike ContainsName, a conversion failure
    /// here is not caught and reaches the caller.
    /// </summary>
    private ConfigDefaults[] GetNames(ElementCollection3 names)
    {
        ByteBuffer7[] entries = names.ToArray();
        List<ConfigDefaults> result = new List<ConfigDefaults>(entries.Length);
        foreach (ByteBuffer7 entry in entries)
        {
            if (4 == entry.GetTagNumber())
            {
                result.Add(ConfigDefaults.GetInstance(entry.GetName()));
            }
        }
        return result.ToArray();
    }

    public ConfigDefaults[] GetDirectoryNames()
    {
        ElementCollection3 names = Payload.GetEntityNames();
        if (names != null)
        {
            return GetNames(names);
        }
        // Null means the payload has no entity names, which is different from an empty array of
        // names.
        return null;
    }

    public ConfigDefaults[] GetDirectoryNamesFromTbs()
    {
        AlgorithmParams issuerSerial = Payload.GetIssuerSerial();
        if (issuerSerial != null)
        {
            return GetNames(issuerSerial.GetIssuer());
        }
        return null;
    }

    public BigInteger GetSerialNumber()
    {
        return Payload.GetIssuerSerial()?.GetSerial().GetValue();
    }

    /// <summary>
    /// Rebuilds the holder from the payload's opened form. This requires Open to return an
    /// Asn1Collection, or the cast throws.
    /// </summary>
    public object Clone()
    {
        return new CertificateHolder((Asn1Collection)Payload.Open());
    }

    /// <summary>
    /// A null certificate never matches.
    /// </summary>
    public bool Matches(DataSource certificate)
    {
        if (certificate == null)
        {
            return false;
        }
        try
        {
            AlgorithmParams issuerSerial = Payload.GetIssuerSerial();
            if (issuerSerial != null)
            {
                // When issuer-serial is present it decides the result by itself: the serial must
                // equal the certificate's serial and the issuer must appear among the tag-4 names.
                // The name and digest forms are not tried.
                return issuerSerial.GetSerial().IsEqualTo(certificate.GetSerialNumber()) && ContainsName(certificate.GetIssuer(), issuerSerial.GetIssuer());
            }
            ElementCollection3 entityNames = Payload.GetEntityNames();
            if (entityNames != null && ContainsName(certificate.GetSubject(), entityNames))
            {
                return true;
            }
            OptionalData digestInfo = Payload.GetDigestInfo();
            if (digestInfo != null)
            {
                // The digest algorithm comes from the holder's own identifier, and the result is
                // compared with the stored object digest.
                IByteStream digest = BinaryHelper.CreateDigest(GetSignatureAlgorithm());
                int objectType = digestInfo.GetObjectType().GetIntValue();
                // Type 0 hashes the public key bytes and type 1 hashes the full certificate
                // encoding. Any other type writes nothing, so the stored digest is compared with
                // the digest of empty input.
                switch (objectType)
                {
                    case 0:
                        byte[] keyBytes = certificate.GetPublicKey().ToBytes();
                        digest.WriteBytes(keyBytes, 0, keyBytes.Length);
                        break;
                    case 1:
                        byte[] encoded = certificate.GetEncoded();
                        digest.WriteBytes(encoded, 0, encoded.Length);
                        break;
                }
                if (ArrayCopier.AreEqual(GetSignatureBytes(), BinaryHelper.Finish(digest)))
                {
                    return true;
                }
            }
            return false;
        }
        catch (Exception)
        {
        }
        // Reached only after an exception in the checks above, which counts as no match.
        return false;
    }

    public bool Equals(CertificateHolder other)
    {
        // A reference-equal pair matches at once. A null other reaches Payload.Equals as null.
        if (this == other)
        {
            return true;
        }
        return Payload.Equals(other?.Payload);
    }

    public override bool Equals(object other)
    {
        return Equals(other as CertificateHolder);
    }

    public override int GetHashCode()
    {
        return Payload.GetHashCode();
    }
}
