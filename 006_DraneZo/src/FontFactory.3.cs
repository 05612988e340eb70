/// <summary>
/// Builds text styles and font objects for IFontFactory2. The context overload of CreateStyle turns
/// a render context into a size and a set of style flags, then passes them to the four-argument
/// overload. Most other members wrap their arguments in iuk, haq, bry or xbt objects, or cast szu
/// lookup results to the requested type. The ResourceSet given to the constructor is used only by
/// GetFontCache.
/// </summary>
sealed class FontFactory : IFontFactory2 {
  #region " Fields "

  readonly ResourceSet font;

  #endregion

  #region " Constructors "

  public FontFactory(ResourceSet font) {
    this.font = font;
  }

  #endregion

    public ITextStyle CreateStyle(IRenderContext3 font, GraphicsContext brush) {
    var style = System.Drawing.FontStyle.Regular;

    // A GetViewport value of 600 or more adds Bold: 700 adds it, 599 does not.
    if ((int)font.GetViewport() >= 600)
      style |= System.Drawing.FontStyle.Bold;

    if (font.GetCanvas() == nmx.Italic || font.GetCanvas() == nmx.Oblique)
      { 
        style |= System.Drawing.FontStyle.Italic;
    }

    // GetDepthLevel is divided by 1000 to give the size, so 12000 becomes 12.
    return CreateStyle(font.GetDepthLevel() / 1000f, style, brush, font.GetClipState());
  }
  
  public ITextStyle CreateStyle(float fontSize, System.Drawing.FontStyle style, GraphicsContext brush) {
    return new iuk(fontSize, style, (dem)brush);
  }

  public ITextStyle CreateStyle(float fontSize, System.Drawing.FontStyle style, GraphicsContext brush, FontKind targetContext) {
    return new iuk(fontSize, style, (dem)brush, targetContext);
  }

  public T ResolveFont<T>(GraphicsContext brush, float fontSize, System.Drawing.FontStyle style, DisposableResource d) where T : class {
    // Because of the "as T", a result that is not a T comes back as null instead of throwing.
    return (T)(szu.eqyv((dem)brush, fontSize, style, (haq)d) as T);
  }

  public T LoadFont<T>(string fontfamilyname, float size, System.Drawing.FontStyle style) where T : class {
    return szu.eqyw(fontfamilyname, size, style) as T;
  }

  #region IFontFactory2 Members

  public DisposableResource GetFontContext() {
    return new haq();
  }

  public IStreamDecoder GetFontCache() {
    return new bry(font);
  }

  public IEntryCatalog LoadFontFiles(string[] infoMessage, bool prompIfLargerFile) {
    return new xbt(mwu.dhhy(infoMessage, prompIfLargerFile));
  }

  public void Reset() {
  }
  #endregion
}
