/// <summary>
/// Turns a byte array, given extra object arguments, into another byte array.
/// </summary>
internal interface IPayloadProcessor
{
    byte[] Process(byte[] data, object[] args);
}
