/// <summary>
/// Maps an input byte array to a resulting byte array in a single Transform call.
/// </summary>
internal interface IBufferTransform
{
	byte[] Transform(byte[] data);
}
