/// <summary>
/// Supplies salt and key bytes, a validity flag, an aoy certificate and an int key length.
/// </summary>
[JsAccess(JsExposureKind.Hidden)]
internal interface ISecurityToken
{
	byte[] GetSalt();

	byte[] GetKeyData();

	bool IsValid();

	aoy GetCertificate();

	int GetKeyLength();
}
