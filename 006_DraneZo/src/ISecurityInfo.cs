/// <summary>
/// Exposes raw data, a hash, a validity flag, a certificate and an integer version.
/// </summary>
internal interface ISecurityInfo
{
	byte[] GetData();

	byte[] GetHash();

	bool IsValid();

	SecurityCertificate GetCertificate();

	int GetVersion();
}
