/// <summary>
/// Single-method contract that maps one byte array to another byte array.
/// </summary>
internal interface ICipherTransform
{
    byte[] Transform(byte[] data);
}
