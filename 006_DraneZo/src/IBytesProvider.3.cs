/// <summary>
/// Supplies a byte array on demand through one parameterless method.
/// </summary>
internal interface IBytesProvider
{
	byte[] GetBytes();
}
