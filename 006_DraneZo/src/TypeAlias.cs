/// <summary>
/// Syntax node for a type alias that wraps an AliasTarget, reports the Alias token kind and
/// dispatches to VisitTypeAlias when visited.
/// </summary>
internal sealed class TypeAlias : TypeSymbol
{
    private AliasTarget target;

    public TypeAlias(AliasTarget target, SourceLocation start, SourceLocation end) : base(start, end)
    {
        // An invalid target is rejected here with the start and end locations, so a constructed
        // alias always holds a valid target.
        if (target.IsInvalid())
        {
            throw new TypeRefException(start, end, ResourceStrings.GetString(1337772513));
        }
        this.SetTarget(target);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override TokenKind3 Kind
    {
        get
        {
            return TokenKind3.Alias;
        }
    }

    internal AliasTarget GetTarget()
    {
        return this.target;
    }

    private void SetTarget(AliasTarget value)
    {
        this.target = value;
    }

    public override string ToString()
    {
        return string.Format(ResourceStrings.GetString(1337772427), this.GetTarget());
    }

    public override void Accept(ISyntaxProcessor processor)
    {
        processor.VisitTypeAlias(this);
    }
}
