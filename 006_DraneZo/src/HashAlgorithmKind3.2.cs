/*
 * Five hash algorithm kinds with implicit values 0 to 4, Md5 last.
 */
using DraneZo;


#pragma warning disable CS1591

internal enum HashAlgorithmKind3
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}
#pragma warning restore CS1591
