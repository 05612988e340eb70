/// <summary>
/// Five hash algorithm kinds in declaration order; Sha1 is zero and the default value.
/// </summary>
internal enum HashAlgorithmType
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}
