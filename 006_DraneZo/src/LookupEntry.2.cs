/// <summary>
/// Value type pairing one char key with a char array; copies of the struct share the same array.
/// </summary>
internal struct LookupEntry
{
	public char Key;

	public char[] Values;
}
