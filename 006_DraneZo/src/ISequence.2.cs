/// <summary>
/// Sequence that adds items and gives the current item and a glyph key.
/// </summary>
internal interface ISequence
{
    void Add(SequenceItem item);
    SequenceItem GetCurrent();
    GlyphKey GetKey();
}
