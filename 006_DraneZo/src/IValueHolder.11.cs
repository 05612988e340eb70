/// <summary>
/// Mutable string name and short index.
/// </summary>
internal interface IValueHolder
{
    string GetName();
    void SetName(string name);
    short GetIndex();
    void SetIndex(short index);
}
