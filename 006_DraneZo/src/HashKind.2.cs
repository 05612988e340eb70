/*
 * Declares the same five hash algorithm names and values as HashAlgorithmKind, as a separate type.
 */
using System.Security.Cryptography;

enum HashKind
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4
}
