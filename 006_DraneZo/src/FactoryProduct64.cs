/// <summary>
/// Resolve starts from a looked-up default and, for one specific name, replaces it with a style
/// value from the owner's parent. Last, it uses the name itself when that name appears, delimited,
/// in a fixed list of known names, and that last check wins.
/// </summary>
internal sealed class FactoryProduct64 : ResourceBase
{
    private string knownNames = StringTable5.Lookup(-844700163);

    public FactoryProduct64(string name, ActionBase3 owner)
    {
        Name = name;
        Owner = owner;
        IsEnabled = true;
        DefaultValue = StringTable5.Lookup(-844722508);
        IsRequired = false;
    }

    public override void Resolve()
    {
        Value = DefaultValue;
        if (Name.Equals(StringTable5.Lookup(-844740205)))
        {
            Value = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844705142));
        }
        if (StreamCopier.Contains(knownNames, StringTable5.Lookup(-844753871) + Name + StringTable5.Lookup(-844753871), true))
        {
            Value = Name;
        }
    }

    public override void Bind(ActionBase3 action)
    {
    }
}
