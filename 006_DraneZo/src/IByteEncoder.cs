/// <summary>
/// Turns a byte array into another byte array through Encrypt, with extra arguments passed as an
/// object array.
/// </summary>
internal interface IByteEncoder
{
    byte[] Encrypt(byte[] data, object[] args);
}
