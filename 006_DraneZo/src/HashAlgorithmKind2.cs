/// <summary>
/// Selects a hash algorithm, from SHA-1 at 0 through SHA-512 at 3, with MD5 at 4.
/// </summary>
internal enum HashAlgorithmKind2 : int {
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4
}
