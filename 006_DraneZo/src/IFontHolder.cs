/// <summary>
/// Page-tree node that also exposes its font information.
/// </summary>
internal interface IFontHolder : IPageTree2 { qpw GetFontInfo(); }
