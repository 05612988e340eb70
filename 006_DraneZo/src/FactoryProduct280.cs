/// <summary>
/// Resolves a fixed value for Key. Value starts as the default and becomes Key itself when the
/// delimited key appears in _knownKeys. For one particular key, a non-blank style value read from
/// the owner's parent overrides both, because that check runs last. Initialize does nothing.
/// </summary>
internal sealed class FactoryProduct280 : ResourceBase
{
    private string _knownKeys = StringTable5.Lookup(-844674994);

    public FactoryProduct280(string key, ActionBase3 owner)
    {
        Key = key;
        Owner = owner;
        IsFixed = true;
        DefaultValue = StringTable5.Lookup(-844711448);
    }

    public override void Initialize(ActionBase3 action)
    {
    }

    public override void Resolve()
    {
        Value = DefaultValue;
        if (StreamCopier.ContainsText(_knownKeys,
                StringTable5.Lookup(-844753871) + Key + StringTable5.Lookup(-844753871), true))
        {
            Value = Key;
        }

        if (Key.Equals(StringTable5.Lookup(-844740205)))
        {
            var styleValue = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844714603));
            if (StreamCopier.HasText(styleValue))
            {
                Value = styleValue;
            }
        }
    }
}
