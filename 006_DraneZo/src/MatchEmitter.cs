/// <summary>
/// Consumes one glyph when the brush accepts it and the state flags are non-zero, applying the
/// pen's modifiers and advancing the index; otherwise the index stays unchanged.
/// </summary>
internal sealed class MatchEmitter : IBoundsCheck
{
    private readonly RenderState3 state;

    internal MatchEmitter(RenderState3 owner, MessageBase message)
    {
        state = owner;
    }

    public bool TryMatch(GlyphRunBuilder2 textFragment, ref int textFragmentIndex)
    {
        if (!state.GetBrush().fzan(textFragment.GetGlyph(textFragmentIndex).cjsz()))
            return false;

        if (state.GetFlags() == 0)
            return false;

        ValueMath.ApplyModifiers(state.GetPen(), textFragment.GetGlyph(textFragmentIndex).cjtb(), textFragment);

        textFragmentIndex += 1;

        return true;
    }
}
