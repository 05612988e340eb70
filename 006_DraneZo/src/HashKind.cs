/// <summary>
/// Names five hash algorithms: SHA-1, SHA-256, SHA-384, SHA-512 and MD5.
/// </summary>
internal enum HashKind
{
    Sha1,
    Sha256,
    Sha384,
    Sha512,
    Md5,
}
