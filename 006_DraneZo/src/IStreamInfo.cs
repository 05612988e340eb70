/// <summary>
/// Reports a count, a byte array and a long position.
/// </summary>
internal interface IStreamInfo {
	int GetCount();

	byte[] GetData();

	long GetPosition();
}
