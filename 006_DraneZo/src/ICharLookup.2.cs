/// <summary>
/// Declares a lookup that maps a string name to one char.
/// </summary>
internal interface ICharLookup {
    char GetChar(string name);
}
