/// <summary>
/// Writes org, aon and ale values, has a Close method, and extends oum.
/// </summary>
internal interface ISegmentWriter : oum
{
    void WriteOrg(org value);

    void WriteAon(aon value);

    void WriteAle(ale value);

    void Close();
}
