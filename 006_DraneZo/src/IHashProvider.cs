/// <summary>
/// One method that hashes a byte array into another byte array.
/// </summary>
internal interface IHashProvider
{
    byte[] Hash(byte[] data);
}
