/// <summary>
/// Base for rules that scan a glyph run and try a list of child rules at each position. Children is
/// built lazily by EnsureChildren on the first call to TryMatchRange or HasMatch, so calling
/// TryMatch before either of those requires Children to be set already. TryMatch loops over
/// Context.GetChildren().Count, so Children must hold at least that many entries. When a child
/// matches, the scan continues from wherever that child left the index, so a matching child must
/// advance it or the loop never ends. On a miss, the index moves forward by one. TryMatchRange
/// clamps its end to the glyph count. A glyph is refused when the run's render style has a certain
/// name and flag bit 4 is set. ShouldSkip looks up the code's class through the style's connector,
/// returns false when there is no connector, and otherwise defers to the header's skip flags or to
/// ValueMath.IsFieldMatch.
/// </summary>
internal abstract class MatchRuleBase : IRangeVisitor, IBoundsCheck
{
    protected MessageBase Context;
    protected BuildOptions Scope;
    protected IBoundsCheck[] Children;

    protected abstract void EnsureChildren();

    protected MatchRuleBase(MessageBase context, BuildOptions scope)
    {
        Context = context;
        Scope = scope;
    }

    public virtual bool TryMatchRange(GlyphRunBuilder2 run, ref int index, int end)
    {
        if (Children == null)
        {
            EnsureChildren();
        }
        bool found = false;
        if (end > run.GetGlyphCount())
        {
            end = run.GetGlyphCount();
        }
        while (index < end)
        {
            if (TryMatch(run, ref index))
            {
                found = true;
            }
            else
            {
                index = index + 1;
            }
        }
        return found;
    }

    public virtual bool HasMatch(GlyphRunBuilder2 run)
    {
        if (Children == null)
        {
            EnsureChildren();
        }
        int index = 0;
        bool found = false;
        while (index < run.GetGlyphCount())
        {
            if (TryMatch(run, ref index))
            {
                found = true;
            }
            else
            {
                index++;
            }
        }
        return found;
    }

    public virtual bool TryMatch(GlyphRunBuilder2 run, ref int index)
    {
        if (run.GetRenderStyle() != null && run.GetRenderStyle().GetName().Equals(StringDecoder2.GetString(1580477139)) && (run.GetGlyph(index).GetFlags() & 4ul) != 0ul)
        {
            return false;
        }
        if (ShouldSkip(run.GetGlyph(index).GetCharCode(), run))
        {
            return false;
        }
        for (int i = 0; i < Context.GetChildren().Count; i++)
        {
            if (Children[i].TryMatch(run, ref index))
            {
                return true;
            }
        }
        return false;
    }

    protected bool ShouldSkip(int code, GlyphRunBuilder2 run)
    {
        IDocumentStyle style = (IDocumentStyle)run.GetFontSource().GetStyle();
        Connector connector = style.Host().GetConnector();
        if (connector == null)
        {
            return false;
        }
        switch (Connector.ParseKind(connector.GetStartPoint().GetValue(code)))
        {
            case Connector.CharacterClass.First:
                return Context.GetHeader().SkipFirst();
            case Connector.CharacterClass.Second:
                return Context.GetHeader().SkipSecond();
            case Connector.CharacterClass.Field:
                return ValueMath.IsFieldMatch(code, connector, Context, Context.GetHeader());
            default:
                return false;
        }
    }
}
