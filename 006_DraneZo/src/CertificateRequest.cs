/*
 * Wraps a CertificateBuilder, either supplied directly or parsed from a stream, and exposes its
 * fields through typed accessors that decode the builder's ASN.1-style values into ints, strings
 * and byte arrays. ValidateFields calls those accessors and compares their results with
 * caller-supplied lists and a fixed key length. It throws ErrorCodeException at the first check
 * that fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

internal sealed class CertificateRequest
{
    private CertificateBuilder builder;
    internal CertificateRequest(CertificateBuilder tsteWrapper)
    {
        this.builder = tsteWrapper;
    }

    /// <summary>
    /// Only InvalidCastException and ArgumentException from parsing are wrapped in
    /// ErrorCodeException, with the original kept as the inner exception; any other exception
    /// propagates unchanged.
    /// </summary>
    internal CertificateRequest(Stream timestampTokenStream)
    {
		try
		{
            this.builder = new CertificateBuilder(timestampTokenStream);
		}
		catch (InvalidCastException e)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078455), e);
		}
		catch (ArgumentException e)
		{
			throw new ErrorCodeException(StringDecoder2.GetString(1581078455), e);
		}
	}
	internal int GetVersion()
	{
		return this.builder.Version.dxvu();
	}

    internal string GetSubjectName()
    {
        return this.builder.Issuer.gglh.dxvt();
    }

    internal byte[] GetPublicKey()
    {
        return this.builder.Issuer.ggli;
    }

    internal string GetSerialNumber()
    {
		if (this.builder.Serial != null)
			return this.builder.Serial.ToString();
		return null;
    }

    /// <summary>
    /// Returns -1 when SignatureInfo is absent, so callers can tell a missing value apart from a
    /// decoded one.
    /// </summary>
    internal int GetKeyUsageFlags()
    {
        if (this.builder.SignatureInfo != null)
            return this.builder.SignatureInfo.dxvu();
        return -1;
    }

    /// <summary>
    /// Returns an empty array rather than null when SignatureInfo is absent.
    /// </summary>
    internal byte[] GetSubjectKeyIdentifier()
    {
        if (this.builder.SignatureInfo != null)
            return this.builder.SignatureInfo.dxvg();
		return new byte[0];
    }

    /// <summary>
    /// True only when dvde exists, carries the Boolean tag and decodes to a nonzero integer; any
    /// other tag yields false.
    /// </summary>
    internal bool IsCertificateAuthority()
    {
        if (this.builder.dvde != null && this.builder.dvde.dxvq() == Asn1Tag.Boolean)
            return this.builder.dvde.dxvu() != 0;
		return false;
    }

    internal X509ExtensionCollection GetExtensions()
    {
        return this.builder.GetExtensions();
    }


    /// <summary>
    /// A null tsaPolicyOIDs skips the serial check, and so does a null serial. Each extension OID
    /// must appear among the OIDs in exts, and a null on either side skips that check. The value
    /// from GetPublicKey must be exactly 20 bytes, so a 32-byte array throws.
    /// </summary>
    internal void ValidateFields(List<string> hashAlgorithmOIDs, IList<string> tsaPolicyOIDs, IList<X509Extension> exts)
    {
        if (!hashAlgorithmOIDs.Contains(this.GetSubjectName()))
            throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581078111), 
				128));

        if (tsaPolicyOIDs != null)
        {
            if ((GetSerialNumber() != null ) && (!tsaPolicyOIDs.Contains(this.GetSerialNumber())))
                throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581078029),
					256));
        }

		if (this.GetExtensions() != null && exts != null)
		{
			foreach (X509Extension ex in this.GetExtensions())
				if (!exts.Any(a => a.Oid.Value == ex.Oid.Value))
					throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581078054),
				8388608));
		}
		if (this.GetPublicKey().Length != 20)
			throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581078228),
				4));
    }

    internal byte[] GetSignatureValue()
    {
        return this.builder.ToDer().dxvk();
    }
}
