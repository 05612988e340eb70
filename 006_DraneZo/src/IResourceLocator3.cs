/// <summary>
/// Returns a Glyph as the source of this locator.
/// </summary>
internal interface IResourceLocator3 {
Glyph GetSource();
}
