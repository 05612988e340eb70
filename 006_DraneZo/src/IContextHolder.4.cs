/// <summary>
/// Page collection that also exposes a PDF page renderer as its context.
/// </summary>
internal interface IContextHolder : IPageCollection {
IPdfPageRenderer GetContext();
}
