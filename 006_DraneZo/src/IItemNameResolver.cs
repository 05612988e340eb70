/// <summary>
/// Resolver contract that converts between names, chars and int indices, with nullable char and int
/// overloads of GetName, plus getters for the item and owner names.
/// </summary>
internal interface IItemNameResolver
{
    string GetName(char p0);
    string GetName(char? p0);
    string GetName(int p0);
    string GetName(int? p0);
    int ParseIndex(string p0);
    int ParseIndex(char p0);
    char GetChar(string p0);
    string GetItemName();
    string GetOwnerName();
}
