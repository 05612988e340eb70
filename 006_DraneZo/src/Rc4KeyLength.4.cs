/// <summary>
/// RC4 key lengths: RC4_40 is 0 and RC4_128 is 1.
/// </summary>
internal enum Rc4KeyLength
{
	RC4_40,
	RC4_128
}
