internal static partial class CharacterTables
{
    /// <summary>
    /// Maps string keys to single characters; this and the three maps below stay null until some
    /// code assigns them.
    /// </summary>
    public static global::System.Collections.Generic.Dictionary<string, char> TokenCodes;
    /// <summary>
    /// Indexing any of these char-to-char maps before assignment throws NullReferenceException.
    /// </summary>
    public static global::System.Collections.Generic.Dictionary<char, char> PrimaryCharMap;
    public static global::System.Collections.Generic.Dictionary<char, char> SecondaryCharMap;
    public static global::System.Collections.Generic.Dictionary<char, char> TertiaryCharMap;
}
