/// <summary>
/// String-keyed object bag exposed through an Item indexer. It also holds a settable style and font
/// factory, and exposes a context, a bitmap factory and dictionaries.
/// </summary>
internal interface IPropertyBag {
[System.Runtime.CompilerServices.IndexerName("Item")]
object this[string p0] { get; set; }
StyleEntry GetStyle();
void SetStyle(StyleEntry p0);
IRenderContext2 GetContext();
BitmapFactory GetBitmapFactory();
FontResourceFactory GetFontFactory();
void SetFontFactory(FontResourceFactory p0);
Dictionaries GetDictionaries();
}
