/*
 * Resolves one keyed value for its owner: it starts from a fixed default, takes an attribute of
 * the owner's parent for one particular key, and Apply changes nothing.
 */
using System;

internal sealed class LabelResolver : ResourceBase
{
    private String _knownKeys = StringTable5.Lookup(-844700357);

    public LabelResolver(String key, ActionBase3 owner)
    {
        this.Key = key;
        this.Owner = owner;
        IsCached = false;
        DefaultValue = StringTable5.Lookup(-844740210);
        IsRequired = false;
    }

    public override void ResolveStyle()
    {
        Value = DefaultValue;
        if (Key.Equals(StringTable5.Lookup(-844740205)))
        {
            Value = DocumentLoader2.GetAttributeText(Owner.Parent, StringTable5.Lookup(-844700177));
        }

        // A key found in the stored list, with the same separator on both sides, becomes its own
        // value and overrides both earlier results.
        if (StreamCopier.Contains(_knownKeys, StringTable5.Lookup(-844753871) + Key + StringTable5.Lookup(-844753871), true))
        {
            Value = Key;
        }
    }

    public override void Apply(ActionBase3 action)
    {
    }
}
