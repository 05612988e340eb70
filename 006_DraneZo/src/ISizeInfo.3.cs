/// <summary>
/// Reports a size both as a 32-bit int and as a 64-bit long.
/// </summary>
internal interface ISizeInfo
{
	int GetSize32();

	long GetSize64();
}
