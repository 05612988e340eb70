using System.Collections.Generic;

internal static partial class CharacterMaps
{
    /// <summary>
    /// All four fields have no initializer, so they stay null until assigned.
    /// </summary>
    public static Dictionary<string, char> AscentRating;

    public static Dictionary<char, char> b58chars;

    public static Dictionary<char, char> CharMapSecondary;

    public static Dictionary<char, char> b64chars;
}
