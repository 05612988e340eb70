/// <summary>
/// Contract with a single method that returns content as a byte array.
/// </summary>
internal interface IBinaryProvider
{
    byte[] GetBytes();
}
