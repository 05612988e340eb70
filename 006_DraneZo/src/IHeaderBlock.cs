/// <summary>
/// Header data as a byte array together with an int count.
/// </summary>
internal interface IHeaderBlock
{
    int GetCount();
    byte[] GetData();
}
