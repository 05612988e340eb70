/// <summary>
/// Parses a character code from a string and returns it as a char.
/// </summary>
internal interface IStringIndexer {
    char ParseCharCode(string text);
}
