/*
 * Wraps a CipherParameterHolder and exposes its serial number, validity date, encoded bytes and
 * extension data, with a fingerprint computed once through bhqg() in each constructor. Equality
 * and hashing go to the wrapped holder. The hash is cached lazily in volatile fields, and Equals
 * also uses that cache as a quick mismatch check. ToString walks the holder's extension map and
 * renders each entry. When decoding fails it writes a fixed marker instead.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class CertificateEntry2
    : KeyedSetProvider
{
    /// <summary>
    /// Every accessor and Equals/GetHashCode dereference this holder, so a null holder makes them
    /// throw.
    /// </summary>
    private CipherParameterHolder certificate;
    /// <summary>
    /// These two fields are set only by the three-argument constructor; the one-argument
    /// constructor leaves them at false and null.
    /// </summary>
    private bool flag;
    private ConfigDefaults defaults;
    private ConfigDefaults fingerprint;
    /// <summary>
    /// GetHashCode writes hashCode before hashCodeSet, and both are volatile, so a thread that sees
    /// the flag also sees the stored value.
    /// </summary>
    private volatile bool hashCodeSet;
    private volatile int hashCode;

    public CertificateEntry2(
        CipherParameterHolder amr)
    {
        this.certificate = amr;
        // The fingerprint is computed here, after the holder is stored; the three-argument
        // constructor likewise computes it last.
        this.fingerprint = bhqg();
    }

    public CertificateEntry2(
        CipherParameterHolder amr,
        bool baa,
        ConfigDefaults have)
    {
        this.certificate = amr;
        this.flag = baa;
        this.defaults = have;

        this.fingerprint = bhqg();
    }

    public CipherParameterHolder GetCertificate()
    {
        return certificate;
    }

    public ConfigDefaults GetFingerprint()
    {
        return fingerprint;
    }

    protected override OrderedKeyMap GetNameSource()
    {
        return certificate.Style();
    }

    public byte[] GetEncoded()
    {
        try
        {
            // Any failure while encoding is rethrown as avx, carrying only the original
            // exception's text.
            return certificate.ToBytesOf(StringTable.xjd(-301979465));
        }
        catch (Exception e)
        {
            throw new avx(e.ToString());
        }
    }

    public Org.BouncyCastle.Math.BigInteger GetSerialNumber()
    {
        return certificate.Ranges().axfv();
    }

    public DateTime GetValidityDate()
    {
        return certificate.Layout().bmto();
    }

    public bool HasExtensionBlock()
    {
        return certificate.Style() != null;
    }

    public override bool Equals(
        object obj)
    {
        if (this == obj)
        {
            return true;
        }

        CertificateEntry2 other = obj as CertificateEntry2;
        if (other == null)
        {
            return false;
        }

        // Cached hashes are compared only when both sides have computed one. Different hashes
        // prove inequality, while equal hashes still fall through to the full holder comparison.
        if (hashCodeSet && other.hashCodeSet)
        {
            if (hashCode != other.hashCode)
                return false;
        }

        return certificate.Equals(other.certificate);
    }

    public override int GetHashCode()
    {
        // The hash is computed on first call; concurrent first calls may each compute it and store
        // the value from certificate.GetHashCode().
        if (!hashCodeSet)
        {
            hashCode = certificate.GetHashCode();
            hashCodeSet = true;
        }

        return hashCode;
    }

    public override string ToString()
    {
        StringBuilder buf = new StringBuilder(StringTable.xjd(-301637115));
        buf.Append(GetSerialNumber()).AppendLine();
        buf.Append(StringTable.xjd(-301637019)).Append(GetValidityDate()).AppendLine();
        buf.Append(StringTable.xjd(-301637051)).Append(GetFingerprint()).AppendLine();

        OrderedKeyMap extensions = certificate.Style();

        if (extensions != null)
        {
            IEnumerator<ObjectIdentifier> e = extensions.xxq().GetEnumerator();

            // MoveNext is called before the loop so that the extensions header is appended only
            // when at least one identifier exists; the do-while then consumes that first element.
            if (e.MoveNext())
            {
                buf.AppendLine(StringTable.xjd(-301636699));

                do
                {
                    ObjectIdentifier oid = e.Current;
                    CertificateRecord ext = extensions.xxp(oid);

                    // An extension whose Target() is null contributes only a line break.
                    if (ext.Target() != null)
                    {
                        BinaryObject octs = KeyConverter3.DecodeKeyInfo(ext.Target());
                        buf.Append(StringTable.xjd(-301633763)).Append(ext.IsRelative()).Append(StringTable.xjd(-301291765));
                        try
                        {
                            // Two known identifiers get structured rendering. Any other identifier
                            // is printed as its identifier text followed by an ASN.1 dump of the
                            // decoded value.
                            if (oid.IsSameAs(OrderedKeyMap.ConstantKey09))
                            {
                                buf.Append(new IndexedName(IndexedValue.bgzg(octs)));
                            }
                            else if (oid.IsSameAs(OrderedKeyMap.ConstantKey14))
                            {
                                buf.Append(StringTable.xjd(-301636736)).Append(ElementCollection3.FromObject((Asn1Collection)octs));
                            }
                            else
                            {
                                buf.Append(oid.ausi());
                                buf.Append(StringTable.xjd(-301633674)).Append(AsnFormatter.Dump(octs));
                            }
                            buf.AppendLine();
                        }
                        catch (Exception)
                        {
                            // If rendering throws, the identifier text and a fixed marker line are
                            // written instead, so the loop continues with the next extension; any
                            // text appended before the failure stays in the buffer.
                            buf.Append(oid.ausi());
                            buf.Append(StringTable.xjd(-301633674)).Append(StringTable.xjd(-301633690)).AppendLine();
                        }
                    }
                    else
                    {
                        buf.AppendLine();
                    }
                }
                while (e.MoveNext());
            }
        }
        return buf.ToString();
    }
}
