/*
 * Declares four public static dictionaries that map strings or characters to characters.
 */
using System.Collections.Generic;
internal static partial class CharacterMappingTables
{
  /// <summary>
  /// Only this table uses string keys.
  /// </summary>
  public static Dictionary<string, char> NameToCharMap;
  public static Dictionary<char, char> CharSubstitutionMap;
  public static Dictionary<char, char> CharReverseMap;
  public static Dictionary<char, char> CharAlternateMap;
}
