/// <summary>
/// Names five hash algorithms; Sha1 is 0 and therefore the default.
/// </summary>
enum HashAlgorithmKind {
    Sha1,

    Sha256,

    Sha384,

    Sha512,

    Md5,
}
