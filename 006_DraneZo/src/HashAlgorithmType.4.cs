/// <summary>
/// Selects a hash algorithm: four SHA variants numbered 0 to 3, then MD5 as 4.
/// </summary>
internal enum HashAlgorithmType
{
	Sha1 = 0,
	Sha256 = 1,
	Sha384 = 2,
	Sha512 = 3,
	Md5 = 4
}
