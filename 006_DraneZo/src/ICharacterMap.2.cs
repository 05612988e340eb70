/// <summary>
/// Declares a named character mapping, along with its list of names and characters.
/// </summary>
internal interface ICharacterMap
{
    string GetName();

    char Map(char value);

    string[] GetNames();

    char[] GetChars();
}
