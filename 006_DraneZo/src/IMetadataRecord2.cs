/// <summary>
/// Read-only record; GetCount returns a byte, so counts stay within 0 to 255.
/// </summary>
internal interface IMetadataRecord2
{
    byte GetCount();

    string GetField();

    string GetMask();

    object GetTop();

    object GetName();

    ITouchEvent GetNodes();
}
