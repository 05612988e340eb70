/*
 * Maps one font name to another, and can also swap single characters through a list of character
 * pairs.
 */
namespace DraneZo.Text
{
    public sealed class SimpleFontSubstitution : FontSubstitution
    {
        private string originalFontName;
        private string substitutionFontName;
        private bool isForced;
        /// <summary>
        /// Starts empty, so an instance built with the public constructor returns every character
        /// unchanged from TransformCharacter.
        /// </summary>
        private CharPair[] glyphMappings = new CharPair[0];

    public SimpleFontSubstitution(string originalFontName, string substitutionFontName, bool isForcedBySaveOption = false)
    {
      this.originalFontName = originalFontName;
      this.substitutionFontName = substitutionFontName;
      this.isForced = isForcedBySaveOption;
    }

    internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, CharPair[] sourceGlyphs)
      : this(originalFontName, substitutionFontName, false)
    {
      this.glyphMappings = sourceGlyphs;
    }

    public string OriginalFontName
    {
      get
      {
        return this.originalFontName;
      }
    }

    public string SubstitutionFontName
    {
      get
      {
        return this.substitutionFontName;
      }
    }

    internal CharPair[] GetGlyphMappings()
    {
      return this.glyphMappings;
    }

    internal bool IsForced()
    {
      return this.isForced;
    }

    /// <summary>
    /// Scans the pairs in order and returns the Right of the first pair whose Left equals the
    /// input, or the input itself if none does. With pairs ('a','b') and ('a','c'), 'a' becomes
    /// 'b'.
    /// </summary>
    internal override char TransformCharacter(char codepoint)
    {
      foreach (CharPair pair in this.GetGlyphMappings())
      {
        if (pair.Left == codepoint)
          return pair.Right;
      }
      return codepoint;
    }
  }
}
