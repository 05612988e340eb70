/// <summary>
/// Wraps a BouncyCastle digest chosen by algorithm name and returns each hash as a new byte array.
/// SHA-512, SHA-256 and SHA-1 each accept two names and MD5 accepts one; any other name throws
/// NotSupportedException. Data can be hashed in one call, or fed through Update and then closed
/// with Finish.
/// </summary>
internal sealed class HashComputer {
    private Org.BouncyCastle.Crypto.IDigest digest;

    internal HashComputer(string algorithm) {
        digest = CreateDigest(algorithm);
    }

    private Org.BouncyCastle.Crypto.IDigest CreateDigest(string algorithm) {
        Org.BouncyCastle.Crypto.IDigest result;

        if (algorithm == StringTable.GetString2(-231343233) || algorithm == StringTable.GetString2(-231307138)) {
            result = new Org.BouncyCastle.Crypto.Digests.Sha512Digest();
        }
        else if (algorithm == StringTable.GetString2(-231438811) || algorithm == StringTable.GetString2(-231307188)) {
            result = new Org.BouncyCastle.Crypto.Digests.Sha256Digest();
        }
        else if (algorithm == StringTable.GetString2(-231438766) || algorithm == StringTable.GetString2(-231307198)) {
            result = new Org.BouncyCastle.Crypto.Digests.Sha1Digest();
        }
        else if (algorithm == StringTable.GetString2(-231438790)) {
            result = new Org.BouncyCastle.Crypto.Digests.MD5Digest();
        }
        else {
            throw new System.NotSupportedException(StringTable.GetString2(-231307178) + algorithm);
        }

        return result;
    }

    internal byte[] ComputeHash(byte[] buffer) {
        digest.BlockUpdate(buffer, 0, buffer.Length);
        byte[] hash = new byte[digest.GetDigestSize()];
        // BouncyCastle's DoFinal resets the digest, so the same instance can hash the next buffer
        // without a call to Reset.
        digest.DoFinal(hash, 0);
        return hash;
    }

    /// <summary>
    /// Hashes only count bytes starting at offset, and any input given earlier through Update is
    /// included in the result.
    /// </summary>
    internal byte[] ComputeHashRange(byte[] buffer, int offset, int count) {
        digest.BlockUpdate(buffer, offset, count);
        byte[] hash = new byte[digest.GetDigestSize()];
        digest.DoFinal(hash, 0);
        return hash;
    }

    /// <summary>
    /// Reset discards input given through Update that has not yet been finished.
    /// </summary>
    internal void Reset() {
        digest.Reset();
    }

    public void Update(byte[] buffer, int offset, int count) {
        digest.BlockUpdate(buffer, offset, count);
    }

    internal byte[] Finish() {
        byte[] hash = new byte[digest.GetDigestSize()];
        digest.DoFinal(hash, 0);
        return hash;
    }
}
