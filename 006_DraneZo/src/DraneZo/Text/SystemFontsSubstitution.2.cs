/*
 * Holds the font categories used for substitution with system fonts, together with a default font
 * that is looked up lazily.
 */
namespace DraneZo.Text
{
    public sealed class SystemFontsSubstitution : FontSubstitution
    {
        private SubstitutionFontCategories fontCategories;
        private Font defaultFont;
        private object syncRoot = new object();

    public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
    {
      this.fontCategories = fontCategories;
    }

    public SubstitutionFontCategories FontCategories
    {
      get
      {
        return this.fontCategories;
      }
      set
      {
        this.fontCategories = value;
      }
    }

    public Font DefaultFont
    {
      get
      {
        // Double-checked locking means the first reader looks the font up once under syncRoot.
        // Setting the property to null makes the next read look it up again.
        if (this.defaultFont == null)
        {
          lock (this.syncRoot)
          {
            if (this.defaultFont == null)
              this.defaultFont = FontRepository.FindFont(StringTable5.Lookup(-844735122));
          }
        }
        return this.defaultFont;
      }
      set
      {
        this.defaultFont = value;
      }
    }
  }
}
