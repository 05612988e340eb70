/// <summary>
/// Selects a hash algorithm: four SHA variants numbered 0 to 3, and MD5 as 4.
/// </summary>
internal enum DigestAlgorithm : int
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}
