/// <summary>
/// Numbered from zero, so Sha1 is the default; Md5 is last, value 4.
/// </summary>
internal enum HashAlgorithm
{
    /// <summary>
    /// Sha1 hash algorithm
    /// </summary>
    Sha1,

    /// <summary>
    /// Sha256 hash algorithm
    /// </summary>
    Sha256,

    /// <summary>
    /// Sha384 hash algorithm
    /// </summary>
    Sha384,

    /// <summary>
    /// Sha512 hash algorithm
    /// </summary>
    Sha512,

    /// <summary>
    /// Md5 hash algorithm
    /// </summary>
    Md5
}
