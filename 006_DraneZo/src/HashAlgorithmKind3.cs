/// <summary>
/// Names five hash algorithms as int codes: SHA-1, SHA-256, SHA-384, SHA-512 and MD5, numbered 0 to
/// 4.
/// </summary>
internal enum HashAlgorithmKind3 : int {
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}
