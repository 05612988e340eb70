/// <summary>
/// Exposes a byte array together with an int count that is reported separately.
/// </summary>
internal interface ICountedBytes
{
	int GetCount();

	byte[] GetBytes();
}
