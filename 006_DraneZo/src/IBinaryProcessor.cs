/// <summary>
/// A contract that turns one byte array and a set of loose object arguments into another byte
/// array.
/// </summary>
internal interface IBinaryProcessor
{
    byte[] Process(byte[] data, object[] arguments);
}
