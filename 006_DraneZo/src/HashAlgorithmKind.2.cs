/// <summary>
/// Five hash algorithm choices coded 0 to 4; default(HashAlgorithmKind) is Sha1.
/// </summary>
enum HashAlgorithmKind
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4
}
