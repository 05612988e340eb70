/// <summary>
/// Supplies a byte array together with a length reported separately by GetLength.
/// </summary>
internal interface IByteSource 
{
    int GetLength();
    byte[] GetBytes();
}
