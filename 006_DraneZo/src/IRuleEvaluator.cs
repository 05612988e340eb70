/// <summary>
/// Tries to evaluate over a text range, glyphs, a graphics state and a code map.
/// </summary>
internal interface IRuleEvaluator {
    bool TryEvaluate(ITextRange range, Glyph[] glyphs, GraphicsState4 state, CodeMap2 codeMap);
}
