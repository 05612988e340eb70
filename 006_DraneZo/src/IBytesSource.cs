/// <summary>
/// Contract for anything that can supply its content as a byte array.
/// </summary>
internal interface IBytesSource
{
    byte[] GetBytes();
}
