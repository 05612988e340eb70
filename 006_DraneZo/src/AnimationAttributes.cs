/*
 * Stores seven animation children, two of type TertiaryChild and five of type PrimaryChild, behind
 * plain getters and setters, and exposes them to IBlockProvider consumers. GetTables pairs each
 * stored child with a key from StringTable5. GetGlyphs always returns an empty array. The setters
 * do no checking, so a child that was never set is reported as null.
 */
using System.Collections.Generic;

internal sealed class AnimationAttributes : IBlockProvider
{
    /// <summary>
    /// Each field starts null and is changed only by its own setter; GetTables reads all seven.
    /// </summary>
    private TertiaryChild fromValue;
    private PrimaryChild fromAttribute;
    private TertiaryChild toValue;
    private PrimaryChild toAttribute;
    private PrimaryChild byAttribute;
    private PrimaryChild valuesAttribute;
    private PrimaryChild keyTimesAttribute;

    internal TertiaryChild GetFromValue()
    {
        return this.fromValue;
    }

    internal void SetFromValue(TertiaryChild value)
    {
        this.fromValue = value;
    }

    internal PrimaryChild GetFromAttribute()
    {
        return this.fromAttribute;
    }

    internal void SetFromAttribute(PrimaryChild value)
    {
        this.fromAttribute = value;
    }

    internal TertiaryChild GetToValue()
    {
        return this.toValue;
    }

    internal void SetToValue(TertiaryChild value)
    {
        this.toValue = value;
    }

    internal PrimaryChild GetToAttribute()
    {
        return this.toAttribute;
    }

    internal void SetToAttribute(PrimaryChild value)
    {
        this.toAttribute = value;
    }

    internal PrimaryChild GetByAttribute()
    {
        return this.byAttribute;
    }

    internal void SetByAttribute(PrimaryChild value)
    {
        this.byAttribute = value;
    }

    internal PrimaryChild GetValuesAttribute()
    {
        return this.valuesAttribute;
    }

    internal void SetValuesAttribute(PrimaryChild value)
    {
        this.valuesAttribute = value;
    }

    internal PrimaryChild GetKeyTimesAttribute()
    {
        return this.keyTimesAttribute;
    }

    internal void SetKeyTimesAttribute(PrimaryChild value)
    {
        this.keyTimesAttribute = value;
    }

    /// <summary>
    /// Always returns exactly seven entries, one per field, including fields that are still null,
    /// so the array length does not show which children are set.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        System.Collections.Generic.List<QualifiedName2> lInputs =
            new System.Collections.Generic.List<QualifiedName2>();

        // The entries come in a fixed order: from value, from attribute, to value, to attribute,
        // by, values, then key times; any reader that goes by position depends on this order.
        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844748791),
            this.fromValue));

        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844726658),
            this.fromAttribute));

        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844726677),
            this.toValue));

        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844736838),
            this.toAttribute));

        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844726190),
            this.byAttribute));

        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844726171),
            this.valuesAttribute));

        lInputs.Add(new QualifiedName2(
            StringTable5.Lookup(-844726168),
            this.keyTimesAttribute));

        return lInputs.ToArray();
    }

    /// <summary>
    /// Has no child nodes, so this provider contributes only through GetTables.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[] { };
    }
}
