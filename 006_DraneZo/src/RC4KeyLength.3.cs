/// <summary>
/// Two RC4 key length choices stored as 0 and 1 rather than as bit counts.
/// </summary>
internal enum RC4KeyLength
{
	Key40 = 0,
	Key128 = 1
}
