/// <summary>
/// Maps one byte array to another in a single Transform call.
/// </summary>
internal interface IByteTransform
{
	byte[] Transform(byte[] data);
}
