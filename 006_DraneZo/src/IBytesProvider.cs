/// <summary>
/// Supplies its content as one byte array.
/// </summary>
internal interface IBytesProvider
{
byte[] GetBytes();
}
