/// <summary>
/// Keeps an alternate scheme and a kgx context beside the base entry and registers itself with
/// eksm().gsli while constructing; GetScheme prefers the base scheme whenever eksm().ffbk accepts
/// it.
/// </summary>
internal class ResolvableEntry<T0> : rzi<Element3, T0>, IUriParts
{
    private string alternateScheme;
    private kgx context;
    protected ResolvableEntry(Element3 owner, string name, string value, string alternate, kgx context) : base(owner, name, value)
    {

        alternateScheme = alternate;

        this.context = context;

        eksm().gsli(this);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetScheme()
    {
        string scheme = base.GetScheme();
        if (this.eksm().ffbk(scheme))
        {
            return scheme;
        }
        // Example: base rejected and alternate accepted gives the alternate; both rejected, or an
        // alternate that is null or empty, gives the base scheme.
        if (!string.IsNullOrEmpty(this.alternateScheme) && this.eksm().ffbk(this.alternateScheme))
        {
            return this.alternateScheme;
        }
        return scheme;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual string GetText()
    {
        string text = this.__nc16430929ecf51072b53ee12();
        return text;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public kgx GetContext()
    {
        return this.context;
    }
}
