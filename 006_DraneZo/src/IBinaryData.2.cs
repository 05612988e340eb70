/// <summary>
/// Contract exposing an int length and a byte array.
/// </summary>
internal interface IBinaryData
{
    int GetLength();
    byte[] GetBytes();
}
