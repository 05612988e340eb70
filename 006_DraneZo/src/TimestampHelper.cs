/// <summary>
/// Requests and checks timestamp tokens for signed data. CreateTimestamp hashes the data with a
/// supported algorithm and asks the timestamp client for a token. VerifyTimestamp hashes the data
/// again with the digest algorithm named in the token's signer info and compares the result with
/// the stored message imprint. HasMatchingSigner looks for an attribute whose digest equals a given
/// one.
/// </summary>
internal sealed class TimestampHelper {
    /// <summary>
    /// Each attribute is read as a pair: the OID of child 0 is resolved to a name and compared with
    /// a fixed name, and the encoded content of the first element of child 1 is compared with the
    /// digest. Null attributes or no match return false.
    /// </summary>
    internal bool HasMatchingSigner(byte[] digest, EncryptedContentNode node) {
        if (node.Attributes != null) {
            for (int i = 0; i < node.Attributes.GetChildCount(); i++) {
                if (AsnEncoding.ResolveOidName(node.Attributes[i][0].DecodeObjectIdentifier()) == StringDecoder2.GetString(1581108558) && CommonHelpers.BytesEqual(node.Attributes[i][1][0].EncodeContent(), digest)) {
                    return true;
                }
            }
        }
        return false;
    }
    internal bool VerifyTimestamp(byte[] data, Attribute2 timestamp) {
        CertificateVerifier verifier = new CertificateVerifier(timestamp);
        byte[] digest = DigestAlgorithms.GetHashAlgorithm(verifier.signerInfo.GetDigestAlgorithm()).ComputeDigest(data);
        return CommonHelpers.BytesEqual(verifier.signerInfo.TimestampInfo.MessageImprint.HashedMessage, digest);
    }
    internal Attribute2 CreateTimestamp(byte[] data, DraneZo.TimestampSettings settings) {
        try {
            TimestampClient client = new TimestampClient(settings);
            DraneZo.DigestHashAlgorithm algorithm = settings.DigestHashAlgorithm;
            // A default algorithm value falls back to Sha256.
            if (settings.DigestHashAlgorithm == default(DraneZo.DigestHashAlgorithm)) {
                algorithm = DraneZo.DigestHashAlgorithm.Sha256;
            }
            // Only Sha1, Sha256, Sha384 and Sha512 pass. The check is repeated on the hasher's own
            // name, so the algorithm actually used must also be in that set.
            if (!IsSupportedAlgorithm(algorithm)) {
                throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580948984), algorithm));
            }
            HashComputer hasher = DigestAlgorithms.GetHashAlgorithm(algorithm);
            EnsureSupportedAlgorithm(hasher.AlgorithmName);
            byte[] digest = hasher.ComputeDigest(data);
            SignatureBlock block = client.CreateTimestamp(digest, hasher.AlgorithmName);
            if (block.Token == null) {
                throw new ErrorCodeException(StringDecoder2.GetString(1580949197));
            }
            return block.Token;
        } catch (ErrorCodeException ex) {
            throw new ConfigurationException(StringDecoder2.GetString(1580949137), ex);
        }
    }
    private void EnsureSupportedAlgorithm(string algorithmName) {
        DraneZo.DigestHashAlgorithm algorithm = DigestAlgorithms.ParseDigestAlgorithm(algorithmName);
        if (!IsSupportedAlgorithm(algorithm)) {
            throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580948984), algorithm));
        }
    }
    private bool IsSupportedAlgorithm(DraneZo.DigestHashAlgorithm algorithm) {
        if (algorithm == DraneZo.DigestHashAlgorithm.Sha256 || algorithm == DraneZo.DigestHashAlgorithm.Sha384 || algorithm == DraneZo.DigestHashAlgorithm.Sha512 || algorithm == DraneZo.DigestHashAlgorithm.Sha1) {
            return true;
        }
        return false;
    }
}
