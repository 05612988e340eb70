/// <summary>
/// Selects among four SHA variants and MD5. Sha1 is zero, so it is the default.
/// </summary>
internal enum HashAlgorithmType
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}
