/// <summary>
/// Builds text styles from a render context, or from a size, FontStyle and graphics context with an
/// optional font kind. It resolves or loads fonts as any reference type T, exposes the font context
/// and cache, and loads font files from paths, optionally recursively.
/// </summary>
internal interface IFontFactory2
{
  ITextStyle CreateTextStyle(IRenderContext3 context, GraphicsContext graphics);
  ITextStyle CreateTextStyle(float size, System.Drawing.FontStyle style, GraphicsContext graphics);
  ITextStyle CreateTextStyle(float size, System.Drawing.FontStyle style, GraphicsContext graphics, FontKind kind);
  T ResolveFont<T>(GraphicsContext graphics, float size, System.Drawing.FontStyle style, DisposableResource resource) where T : class;
  T ResolveFontFrom<T>(ITextStyle textStyle, DisposableResource resource) where T : class;
  T LoadFont<T>(string name, float size, System.Drawing.FontStyle style) where T : class;
  DisposableResource GetFontContext();
  IStreamDecoder GetFontCache();
  IEntryCatalog LoadFontFiles(string[] paths, bool recursive);
}
