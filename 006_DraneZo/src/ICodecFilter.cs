/// <summary>
/// Single-method contract that transforms one byte array into another.
/// </summary>
internal interface ICodecFilter
{
	byte[] ApplyFilter(byte[] data);
}
