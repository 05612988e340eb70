/// <summary>
/// Contract exposing a byte array and an int length, which are reported through separate methods.
/// </summary>
internal interface IBinaryBlock
{
    int GetLength();

    byte[] GetData();
}
