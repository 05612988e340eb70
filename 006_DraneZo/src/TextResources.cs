/// <summary>
/// Supplies five fixed strings. Each one is rebuilt on every call by joining three StringTable2
/// entries, decoding the joined text as Base64 and reading the resulting bytes as UTF-8.
/// </summary>
internal sealed class TextResources
{
  public static readonly System.Globalization.CultureInfo Culture;
  public static readonly int[] codeTable;

  internal sealed class Strings
  {
    public static string GetTextOne() => DecodeParts(new string[3]{ StringTable2.ezih(935663244), StringTable2.ezih(935663250), StringTable2.ezih(935663268) });

    /// <summary>
    /// GetTextTwo, GetTextThree and GetTextFive share the same first part, so only their later
    /// parts differ.
    /// </summary>
    public static string GetTextTwo() => DecodeParts(new string[3]{ StringTable2.ezih(935663179), StringTable2.ezih(935663194), StringTable2.ezih(935663215) });

    public static string GetTextThree() => DecodeParts(new string[3]{ StringTable2.ezih(935663179), StringTable2.ezih(935663218), StringTable2.ezih(935663106) });

    public static string GetTextFour() => DecodeParts(new string[3]{ StringTable2.ezih(935663122), StringTable2.ezih(935663138), StringTable2.ezih(935663152) });

    public static string GetTextFive() => DecodeParts(new string[3]{ StringTable2.ezih(935663179), StringTable2.ezih(935663553), StringTable2.ezih(935663572) });

    private static string DecodeParts(string[] parts)
    {
      // The parts are joined before decoding because Base64 must be decoded as one text, and a
      // part boundary need not fall on a four-character group. Invalid Base64 throws
      // FormatException.
      return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(string.Concat(parts)));
    }
  }
}
