/// <summary>
/// The values are 0 to 4 in declaration order, and Sha1 is the default value.
/// </summary>
internal enum HashAlgorithmKind
{
    Sha1,       //' 20 bytes.
    Sha256,     //' 32 bytes.
    Sha384,     //' 48 bytes.
    Sha512,     //' 64 bytes.
    Md5         //' 16 bytes
}
