/// <summary>
/// Maps a byte array to a byte array, with untyped parameters passed alongside.
/// </summary>
internal interface IBinaryTransform
{
    byte[] Transform(byte[] data, object[] parameters);
}
