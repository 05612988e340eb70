/*
 * Hashes data with SHA-256, or with oe's ddk for f.Custom; any other algorithm value throws
 * ArgumentException.
 */
using System.Security.Cryptography;
internal sealed class DigestSelector {
internal static byte[] ComputeDigest(f algorithm, byte[] data) {
switch (algorithm) {
case f.Custom:
return new oe().ddk(data);
case f.Sha256:
return System.Security.Cryptography.SHA256.Create().ComputeHash(data);
}
throw new System.ArgumentException(StringTable.GetTagName(-510270453));
}
}
