/// <summary>
/// Describes a named character set that maps characters and lists its names and characters as
/// arrays.
/// </summary>
internal interface ICharacterSet
{
    string GetName();
    
    char Map(char value);
    
    string[] GetNames();
    
    char[] GetCharacters();
}
