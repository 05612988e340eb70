/// <summary>
/// Looks up strings by position, id, code, index or name, and reports a count.
/// </summary>
internal interface IStringLookup
{
    int GetStringCount();

    string GetStringAt(int index);

    string GetStringById(int id);

    string GetStringByCode(int code);

    string GetStringByIndex(int index);

    string GetStringByName(string name);
}
