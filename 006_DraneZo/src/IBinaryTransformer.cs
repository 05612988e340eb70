/// <summary>
/// Maps a byte array to a returned byte array, with any extra untyped arguments passed in an object
/// array.
/// </summary>
internal interface IBinaryTransformer
{
    byte[] Transform(byte[] data, object[] arguments);
}
