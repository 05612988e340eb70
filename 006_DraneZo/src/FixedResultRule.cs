/*
 * Implements IShapeMeasurer with constant answers: IsDegenerate is false, and both GetFirstKind
 * and GetSecondKind return RuleResult.svgElem whatever glyph or value they receive.
 */
using System.Runtime.CompilerServices;

internal sealed class FixedResultRule : IShapeMeasurer
{
    private SignatureSlot slot;

    private ScriptSession session;

    private readonly string name;

    public FixedResultRule(SignatureSlot signatureSlot, ScriptSession scriptSession, string ruleName)
    {
        slot = signatureSlot;
        session = scriptSession;
        name = ruleName;
    }

    [SpecialName]
    public bool IsDegenerate()
    {
        return false;
    }

    public RuleResult GetFirstKind(GlyphInfo glyph, double value)
    {
        RuleResult result = RuleResult.svgElem;
        return result;
    }

    public RuleResult GetSecondKind(GlyphInfo glyph, double value)
    {
        RuleResult result = RuleResult.svgElem;
        return result;
    }
}
