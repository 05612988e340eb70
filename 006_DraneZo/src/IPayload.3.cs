/// <summary>
/// Keyed payload that exposes a validity check, a ResourceOptions signature and raw bytes.
/// </summary>
internal interface IPayload
{
	string GetKey();

	bool IsValid();

	ResourceOptions GetSignature();

	byte[] GetBytes();
}
