/// <summary>
/// Read-only info that gives a short id, count, length, name, start, end and content.
/// </summary>
internal interface IInfo
{
    short GetId();
    int GetCount();
    int GetLength();
    string GetName();
    int GetStart();
    int GetEnd();
    IDescribed GetContent();
}
