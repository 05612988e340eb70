/// <summary>
/// Creates font handles from a family, style and embedding choice, from a style alone, or with
/// defaults.
/// </summary>
interface IFontFactory {
  FontHandle Create(string familyName, System.Drawing.FontStyle style, bool embedded);
  FontHandle Create(System.Drawing.FontStyle style);
  FontHandle CreateDefault();
}
