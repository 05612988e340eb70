/// <summary>
/// Picks a hash algorithm, with each member pinned to an explicit value from 0 to 4.
/// </summary>
internal enum HashAlgorithmType {
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}
