/// <summary>
/// Static class holding two readonly fields, a ContentVisitor array and a char array.
/// </summary>
internal static class TextTables{public static readonly ContentVisitor[] Entries;internal static readonly char[] Delimiters;}
