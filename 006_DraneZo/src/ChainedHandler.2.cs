/// <summary>
/// Holds a primary and an optional secondary ParseNode, and is built only through Create. It writes
/// its nodes to an IndentWriter in a fixed order, and Accept sends the visitor to VisitNry.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal sealed class ChainedHandler : ExcludingRuleBase {
    private readonly ParseNode secondary;
    private readonly ParseNode primary;

    private ChainedHandler(DocumentSaver a, ParseNode b, ParseNode c) : base(a) {
        primary = b;
        secondary = c;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetTypeName() {
        return StringTable5.Lookup(-845064685);
    }
    internal static ChainedHandler Create(DocumentSaver a, ParseNode b, ParseNode c) {
        return new ChainedHandler(a, b, c);
    }
    public override void Accept(IResultVisitor a) {
        a.VisitNry(this);
    }
    /// <summary>
    /// The order is primary, then the node from anhb(), then secondary. Secondary is skipped when
    /// null, but primary has no null check, so a null primary throws here.
    /// </summary>
    protected override void __n67569873c74ebd1edee5bd2e(IndentWriter a) {
        primary.__n66406ac407423b259c208610(a);
        anhb().__n66406ac407423b259c208610(a);
        if (secondary != null) {
            secondary.__n66406ac407423b259c208610(a);
        }
    }
    public ParseNode GetPrimary() {
        return primary;
    }
    public ParseNode GetSecondary() {
        return secondary;
    }
}
