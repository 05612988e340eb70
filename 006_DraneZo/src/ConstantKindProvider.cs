/// <summary>
/// Shape measurer that never reports degeneracy and gives RuleResult.Default for both kinds,
/// whatever glyph and error it receives.
/// </summary>
internal sealed class ConstantKindProvider : IShapeMeasurer
{
    public bool IsDegenerate()
    { return false; }

    public RuleResult GetFirstKind(GlyphInfo color, double error)
    { return RuleResult.Default; }

    public RuleResult GetSecondKind(GlyphInfo color, double error)
    { return RuleResult.Default; }
}
