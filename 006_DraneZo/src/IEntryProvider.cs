/// <summary>
/// Returns attribute readers for an HTML element, with a flag named recursive.
/// </summary>
internal interface IEntryProvider {
    System.Collections.Generic.IList<IAttributeReader> GetEntries(HtmlElement element, bool recursive);
}
