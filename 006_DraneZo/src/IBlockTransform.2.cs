/// <summary>
/// Takes a byte array and loosely typed object arguments, and returns a byte array.
/// </summary>
internal interface IBlockTransform
{
	byte[] Transform(byte[] data, object[] arguments);
}
