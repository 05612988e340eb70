/// <summary>
/// When the inherited match check succeeds, marks the glyph run builder as right-to-left and
/// returns that same result; a failed match leaves the builder unchanged.
/// </summary>
internal abstract class ContextualLookup : MatchRuleBase
{
    public override bool HasMatch(GlyphRunBuilder2 positionContext)
    {
        var baseBool = base.HasMatch(positionContext);
        if (baseBool)
        {
            if (!positionContext.GetIsRightToLeft())
                positionContext.SetIsRightToLeft(true);
        }

        return baseBool;
    }
}
