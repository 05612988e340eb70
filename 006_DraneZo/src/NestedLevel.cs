/// <summary>
/// Tree node holding a Spacing2 target and an integer level. Both factories set the level to the
/// mode's level plus one, and CreateNestedFromParent stores st.Negate(false) instead of st. WriteTo
/// branches on the level. At 100 and above it writes a marker ('c' for 101, 'x' otherwise), a table
/// string and the target. Below 100 it writes a table prefix, then, for nonzero levels, a
/// parenthesised part: the name of Level - 1 below 98, a table string at 98, and nothing at 99.
/// Finally it writes the target, except at 98. Clone shares Target but clones Child.
/// </summary>
internal sealed class NestedLevel : Node2
{
    internal Spacing2 Target;
    internal int Level;
    internal BlockNode3 Child;
    internal NestedLevel(Spacing2 st, int t) : base(NodeKind4.InvalidFilter)
    {
        Target = st;
        Level = t;
    }
    internal static NestedLevel CreateNested(Spacing2 st, Mode3 mode)
    {
        NestedLevel arg = new NestedLevel(st, mode.getLevel() + 1);
        return arg;
    }
    internal static NestedLevel CreateNestedFromParent(Spacing2 st, Mode3 mode)
    {
        NestedLevel arg = new NestedLevel(st.Negate(false), mode.getLevel() + 1);
        return arg;
    }
    internal override void WriteTo(DocumentPrinter a)
    {
        if (Level >= 100)
        {
            char marker = Level == 101 ? 'c' : 'x';
            a.AppendPrefixed(string.Empty).AppendChar(marker).AppendText(StringTable5.Lookup(-843645331));
            Target.Apply(a, null);
            return;
        }
        a.AppendPrefixed(StringTable5.Lookup(-843645314));
        if (Level != 0)
        {
            a.AppendChar('(');
            if (Level < 98)
            {
                a.AppendNumericName(Level - 1);
            }
            else if (Level == 98)
            {
                a.AppendPrefixed(StringTable5.Lookup(-843647375));
            }
            a.AppendChar(')');
        }
        if (Level != 98)
        {
            a.AppendChar(' ');
            Target.Apply(a, Level < 98 ? null : StringTable5.Lookup(-844880773));
        }
    }
    public override void Dispose()
    {
        Target = null;
        if (Child != null)
        {
            Child.Dispose();
        }
    }
    internal override Node2 Clone()
    {
        NestedLevel copy = new NestedLevel(Target, Level);
        if (Child != null)
        {
            copy.Child = (BlockNode3)Child.Clone();
        }
        return copy;
    }
}
