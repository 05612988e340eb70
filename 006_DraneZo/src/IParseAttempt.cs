/// <summary>
/// Parse attempt contract that takes a GlyphCode and a position passed by ref, so the callee can
/// move the caller's position.
/// </summary>
internal interface IParseAttempt
{
    bool TryParse(GlyphCode code, ref int position);
}
