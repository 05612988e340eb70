/// <summary>
/// Contract that maps an input byte array to a resulting byte array.
/// </summary>
interface IBinaryTransform
{
    byte[] Transform(byte[] data);
}
