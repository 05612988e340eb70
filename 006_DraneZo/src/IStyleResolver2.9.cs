/// <summary>
/// Resolves a ciq style into a font metrics object.
/// </summary>
internal interface IStyleResolver2 {
  IFontMetrics2 ResolveStyle(ciq style);
}
