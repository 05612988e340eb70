/// <summary>
/// Text metrics context with a parent chain, name, index, vertical flag, node, font size and
/// embedding flag, and glyph runs keyed by int. It also gives ascent and descent, font and text
/// matrices, text state, character and word spacing, render info, and token info by index.
/// </summary>
internal interface IMetricsSource2 {
    IMetricsSource2 GetParent();
    string GetName();
    int GetIndex();
    bool IsVertical();
    IDocumentNode2 GetNode();
    double GetFontSize();
    bool IsEmbedded();
    System.Collections.Generic.Dictionary<int, GlyphRun> GetGlyphRuns();
    double GetAscent();
    double GetDescent();
    IAffineTransform GetFontMatrix();
    IAffineTransform GetTextMatrix();
    TextMatrixState GetTextState();
    double GetCharSpacing();
    double GetWordSpacing();
    RenderInfo GetRenderInfo();
    ITokenInfo GetTokenInfo(int index);
}
