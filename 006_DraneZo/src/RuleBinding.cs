/// <summary>
/// Immutable binding of a value category and a name to a rule, with a flag recording whether the
/// rule is an ArgumentListBase.
/// </summary>
internal sealed class RuleBinding
{
    private readonly ValueKind3 category;
    private readonly string name;
    private readonly ErrorFactory rule;
    private readonly bool isSpecial;

    public RuleBinding(ValueKind3 category, string name, ErrorFactory rule)
    {
        this.category = category;
        this.name = name;
        this.rule = rule;
        // Computed once here; a null rule gives false.
        this.isSpecial = rule is ArgumentListBase;
    }

    internal ValueKind3 GetCategory()
    {
        return this.category;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal ErrorFactory GetRule()
    {
        return this.rule;
    }

    internal bool IsSpecial()
    {
        return this.isSpecial;
    }
}
