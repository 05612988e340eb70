/// <summary>
/// Contract that supplies a string array and a single text string.
/// </summary>
internal interface IStringListProvider
{
    string[] GetStrings();
    string GetText();
}
