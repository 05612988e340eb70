/*
 * Element handler with type id 55. When initialized, it reads an index class and an index key from
 * the property scope and keeps them for its getters. It forwards only one named property, and only
 * for some values.
 */
using System;

internal sealed class IndexPropertyHandler : ElementBase4
{
    private string indexClass;
    private string indexKey;

    /// <summary>
    /// The base call runs first. Both fields stay null until this method has run.
    /// </summary>
    public override void __n19edaee0f04be08430b5e527(ChainedScope scope)
    {
        base.__n19edaee0f04be08430b5e527(scope);
        this.indexClass = scope.Lookup(PropertyId.PR_INDEX_CLASS).__n98cb7c69fdf47356fbd786d7();
        this.indexKey = scope.Lookup(PropertyId.PR_INDEX_KEY).__n98cb7c69fdf47356fbd786d7();
    }

    internal override void ApplyFilteredProperty(IRange range, string name, string value)
    {
        // Forwards to bpcn only when the name matches one table entry and the value equals neither
        // of two others. When the name matches, value must not be null, since Equals is called on
        // it.
        if (StringTable5.Lookup(-844714396).Equals(name) && !value.Equals(StringTable5.Lookup(-844729587)) && !value.Equals(StringTable5.Lookup(-844678852)))
        {
            bpcn(range, name, value);
        }
    }

    public string GetIndexClass()
    {
        return this.indexClass;
    }

    public string GetIndexKey()
    {
        return this.indexKey;
    }

    public override string GetTypeName()
    {
        // This is the same table entry as the second excluded value in ApplyFilteredProperty.
        return StringTable5.Lookup(-844678852);
    }

    public override int GetTypeId()
    {
        return 55;
    }
}
