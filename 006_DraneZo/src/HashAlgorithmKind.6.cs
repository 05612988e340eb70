/// <summary>
/// Names the hash algorithms: SHA-1, three SHA-2 sizes and MD5.
/// </summary>
internal enum HashAlgorithmKind
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4
}
