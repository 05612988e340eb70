/// <summary>
/// Text buffer edited through IFormatter2 values, with substring extraction by two ints.
/// </summary>
internal interface ITextBuffer
{
    void Insert(IFormatter2 p0);
    void Append(IFormatter2 p0);
    void Prepend(IFormatter2 p0);
    void Replace(IFormatter2 p0);
    string Substring(int p0, int p1);
}
