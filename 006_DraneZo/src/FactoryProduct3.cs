/// <summary>
/// A resource whose Resolve starts from a looked-up default and takes its own name when
/// StreamCopier.Matches accepts subject against a pattern formatted with the name. Then, for one
/// looked-up name, it takes a style value from the owner's parent.
/// </summary>
internal sealed class FactoryProduct3 : ResourceBase
{
    private string subject = StringTable5.Lookup(-844701921);

    public FactoryProduct3(string name, ActionBase3 owner)
    {
        Name = name;
        Owner = owner;
        DefaultValue = StringTable5.Lookup(-844740210);
        IsFixed = false;
        IsInherited = false;
    }

    public override void Resolve()
    {
        Value = DefaultValue;
        if (StreamCopier.Matches(subject, string.Format(StringTable5.Lookup(-844709192), Name), true))
        {
            Value = Name;
        }
        if (Name.Equals(StringTable5.Lookup(-844740205)))
        {
            Value = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844704610));
        }
    }

    public override void Attach(ActionBase3 action)
    {

    }
}
