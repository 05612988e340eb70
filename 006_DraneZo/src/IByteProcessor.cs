/// <summary>
/// Single-method contract that maps an input byte array to an output byte array.
/// </summary>
internal interface IByteProcessor
{
	byte[] Process(byte[] data);
}
