/*
 * Declares four shared static lookup tables: one maps strings to characters, three map characters
 * to characters.
 */
using System.Collections.Generic;

internal static partial class CharMaps
{
        /// <summary>
        /// None of these fields has an initializer, so each is null until assigned, and lookups
        /// before then throw.
        /// </summary>
        public static Dictionary<string, char> NamedCharLookup;
        public static Dictionary<char, char> CharMapPrimary;
        public static Dictionary<char, char> CharMapSecondary;
        public static Dictionary<char, char> CharMapTertiary;
        
}
