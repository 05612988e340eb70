/// <summary>
/// Maps one byte array to another through Transform.
/// </summary>
internal interface DataTransformer
{
	byte[] Transform(byte[] p0);
}
