/// <summary>
/// Looks up a writer by font key, and stroke paint, fill paint or font entry by integer index.
/// </summary>
internal interface IFontResolver
{
    IWriterSource GetWriter(FontKey key);
    PaintBase GetStrokePaint(int index);
    PaintBase GetFillPaint(int index);
    FontEntry GetFont(int index);
}
