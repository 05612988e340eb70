/// <summary>
/// Exposes a payload as a byte array through one method.
/// </summary>
internal interface IBinaryData2
{
    byte[] Data();
}
