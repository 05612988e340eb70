/// <summary>
/// Supplies its content as a byte array through a single call.
/// </summary>
internal interface IBinaryProvider
{
	byte[] GetBytes();
}
