/// <summary>
/// Picks one hash algorithm; Sha1 is zero, so an unset value selects it.
/// </summary>
internal enum HashAlgorithmKind
{
	Sha1 = 0,
	Sha256 = 1,
	Sha384 = 2,
	Sha512 = 3,
	Md5 = 4
}
