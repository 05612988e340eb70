/// <summary>
/// Converts the eleven KeywordKind values to their keyword strings and back, taking every string
/// from StringDecoder2 by key. TryParse tests the same keys in the same order as ToText, so text
/// from ToText parses back to its kind. If two keys yield equal strings, the earlier kind wins.
/// </summary>
internal static class KeywordConverter4
{
   public static string ToText(KeywordKind kind)
   {
      switch (kind)
      {
      case KeywordKind.Default:
         return StringDecoder2.GetString(1580699529);
      case KeywordKind.Option1:
         return StringDecoder2.GetString(1580467970);
      case KeywordKind.Option2:
         return StringDecoder2.GetString(1580451784);
      case KeywordKind.Option3:
         return StringDecoder2.GetString(1580451806);
      case KeywordKind.Option4:
         return StringDecoder2.GetString(1580451823);
      case KeywordKind.Option5:
         return StringDecoder2.GetString(1580720069);
      case KeywordKind.Option6:
         return StringDecoder2.GetString(1580451836);
      case KeywordKind.Option7:
         return StringDecoder2.GetString(1580451727);
      case KeywordKind.Option8:
         return StringDecoder2.GetString(1580451714);
      case KeywordKind.Option9:
         return StringDecoder2.GetString(1580451729);
      case KeywordKind.Option10:
         return StringDecoder2.GetString(1580451755);
      // Any other value, such as an integer cast to KeywordKind, throws ArgumentException.
      default:
         throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
      }
   }
   /// <summary>
   /// Matching uses string ==, which is an ordinal, case-sensitive comparison.
   /// </summary>
   public static bool TryParse(string text, out KeywordKind kind)
   {
      if (text != null)
      {
         if (text == StringDecoder2.GetString(1580699529))
         {
            kind = KeywordKind.Default;
            return true;
         }
         if (text == StringDecoder2.GetString(1580467970))
         {
            kind = KeywordKind.Option1;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451784))
         {
            kind = KeywordKind.Option2;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451806))
         {
            kind = KeywordKind.Option3;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451823))
         {
            kind = KeywordKind.Option4;
            return true;
         }
         if (text == StringDecoder2.GetString(1580720069))
         {
            kind = KeywordKind.Option5;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451836))
         {
            kind = KeywordKind.Option6;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451727))
         {
            kind = KeywordKind.Option7;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451714))
         {
            kind = KeywordKind.Option8;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451729))
         {
            kind = KeywordKind.Option9;
            return true;
         }
         if (text == StringDecoder2.GetString(1580451755))
         {
            kind = KeywordKind.Option10;
            return true;
         }
      }
      // Null or unmatched text also yields Default, which is itself a valid parsed kind, so only
      // the return value tells failure apart.
      kind = KeywordKind.Default;
      return false;
   }
   /// <summary>
   /// The text is lowered with the current culture's ToLower before matching. It can therefore
   /// match only keywords whose stored text has no upper-case letters, and null passes through and
   /// fails.
   /// </summary>
   public static bool TryParseIgnoreCase(string text, out KeywordKind kind)
   {
      string lowered = text != null ? text.ToLower() : null;
      return TryParse(lowered, out kind);
   }
}
