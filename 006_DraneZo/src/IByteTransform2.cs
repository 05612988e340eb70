/// <summary>
/// Maps one byte array to another; implementations define the transformation.
/// </summary>
internal interface IByteTransform2
{
	byte[] Transform(byte[] data);
}
