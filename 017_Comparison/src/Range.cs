/// <summary>
/// Two public int fields, Start and End, both zero by default; nothing here requires Start to be at
/// most End.
/// </summary>
internal struct Range
{
    public int Start;
    public int End;
}
