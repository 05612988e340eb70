/// <summary>
/// Members use default numbering, so reordering them changes their integer values.
/// </summary>
internal enum HashAlgorithmKind2
{
Sha1,
Sha256,
Sha384,
Sha512,
Md5
} // END enum
