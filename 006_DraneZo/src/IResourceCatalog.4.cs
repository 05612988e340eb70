/// <summary>
/// Holds resource lookup maps keyed by string or int, plus lists of objects and fonts and a lookup
/// from shape to object.
/// </summary>
internal interface IResourceCatalog : IDictionaryMember, IPageTree2 { tlx<string, string> GetNameMap(); tlx<int, IPageNodeCollection> GetIndexMap(); tlx<string, IStyleDocument> GetObjectMap(); System.Collections.Generic.List<IStyleDocument> GetObjects(); System.Collections.Generic.List<IFontHolder> GetFonts(); IStyleDocument GetObject(IShapeNode shape); }
