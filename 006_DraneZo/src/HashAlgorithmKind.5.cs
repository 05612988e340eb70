/// <summary>
/// Hash algorithms chosen by an integer code, from Sha1 at 0 to Md5 at 4.
/// </summary>
internal enum HashAlgorithmKind : int
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}
