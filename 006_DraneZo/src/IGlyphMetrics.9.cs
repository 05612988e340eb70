/// <summary>
/// Named metrics with a size, a scaled counterpart, and width and height measured over a start and
/// a count.
/// </summary>
internal interface IGlyphMetrics {
    string Name();
    IGlyphMetrics Scaled(float factor);
    float Size();
    float MeasureWidth(int start, int count);
    float MeasureHeight(int start, int count);
}
