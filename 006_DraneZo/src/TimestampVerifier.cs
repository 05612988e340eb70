/*
 * Matches, verifies and requests timestamps over a byte array. CreateTimestamp picks a digest,
 * with Default becoming Sha256, hashes the contents and sends the hash through a query built from
 * the settings. VerifyTimestampToken recomputes the hash named in a token and compares it with the
 * stored value. MatchesSignerDigest searches a signer's optional attributes for one whose first
 * part matches a fixed name and whose value equals the given bytes. Only SHA-1, SHA-256, SHA-384
 * and SHA-512 are accepted.
 */
using DraneZo;
using System;

internal sealed class TimestampVerifier
{
    internal bool MatchesSignerDigest(byte[] contents, RecipientInfo signerInfo)
    {
        // No optional attributes means no match.
        if (signerInfo.optionalTag == null)
            return false;

        for (int i = 0; i < signerInfo.optionalTag.ebgd(); i++)
        {
            if (PdfTextEncoder.fjny(signerInfo.optionalTag[i][0].ebgj()) == StringTable5.Lookup(-844349132)
                && PdfUtilities.BytesEqual(signerInfo.optionalTag[i][1][0].ebfw(), contents))
            {
                return true;
            }
        }

        return false;
    }

    internal bool VerifyTimestampToken(byte[] contents, yav token)
    {
        var tokenInfo = new uvl(token);

        // The digest is chosen by the algorithm name recorded in the token, then applied to the
        // contents.
        var hashedData = DigestHelper2
            .DescribeDigestName(tokenInfo.fkex.bfwe())
            .eyzv(contents);

        return PdfUtilities.BytesEqual(tokenInfo.fkex.bfvu.grkg.cuxc, hashedData);
    }

    internal yav CreateTimestamp(byte[] contents, TimestampSettings timestampSettings)
    {
        try
        {
            xlw query = new xlw(timestampSettings);
            DigestHashAlgorithm digestHashAlgorithm = timestampSettings.DigestHashAlgorithm;
            if (timestampSettings.DigestHashAlgorithm == DigestHashAlgorithm.Default)
            {
                digestHashAlgorithm = DigestHashAlgorithm.Sha256;
            }

            if (!IsSupportedHashAlgorithm(digestHashAlgorithm))
            {
                throw new ArgumentException(string.Format(StringTable5.Lookup(-844442317), digestHashAlgorithm));
            }

            DigestInfo2 hashAlgorithm = DigestHelper2.DescribeDigest(digestHashAlgorithm);
            // Checks again after mapping the digest's name back to an enum, throwing
            // NotSupportedException if that mapping falls outside the four supported values.
            ValidateHashAlgorithmSupported(hashAlgorithm.eyzs);
            byte[] hashToCheck = hashAlgorithm.eyzv(contents);
            zzj response = query.fyot(hashToCheck, hashAlgorithm.eyzs);
            if (response.greq != null)
            {
                return response.greq;
            }

            throw new DerDecodeException(StringTable5.Lookup(-844443563));
        }
        catch (DerDecodeException inner)
        {
            throw new CipherSettingsException(StringTable5.Lookup(-844443607), inner);
        }
    }

    private void ValidateHashAlgorithmSupported(string digestHashAlgorithm)
    {
        DigestHashAlgorithm algorithm = DigestHelper2.ParseDigestAlgorithm(digestHashAlgorithm);
        if (!IsSupportedHashAlgorithm(algorithm))
        {
            throw new NotSupportedException(string.Format(StringTable5.Lookup(-844442317), algorithm));
        }
    }

    private bool IsSupportedHashAlgorithm(DigestHashAlgorithm algorithmName)
    {
        switch (algorithmName)
        {
            default:
                return false;
            case DigestHashAlgorithm.Sha512:
            case DigestHashAlgorithm.Sha384:
            case DigestHashAlgorithm.Sha256:
            case DigestHashAlgorithm.Sha1:
                return true;
        }
    }
}
