/// <summary>
/// Supplies a font, advances, line height, metrics and a string key built from bold, italic and
/// size.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComAttributeTag((AttributeTag)3)]
internal interface IGlyphSource {
    nes GetFont();
    float[] GetAdvances();
    float GetLineHeight();
    afs GetMetrics();
    string GetKey(bool bold, bool italic, int size);
}
