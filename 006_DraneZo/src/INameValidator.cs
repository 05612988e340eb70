/// <summary>
/// Reports validity and turns a given name into a normalized string.
/// </summary>
internal interface INameValidator
{
    bool IsValid();
    string Normalize(string name);
}
