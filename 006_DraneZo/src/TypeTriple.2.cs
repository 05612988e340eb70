/// <summary>
/// Holds three BorderStyle3 slots and combines them with another triple's slots through a
/// StyleResolver. The three merge methods differ in which triples change. MergeWithCopy writes each
/// resolved style into both triples, and MergeInto updates only this one. MergeAll also updates
/// only this one but stores the result even when it is null. The flags choose which slots take
/// part, and without a resolver every merge does nothing.
/// </summary>
internal sealed class TypeTriple
{
    internal BorderStyle3 PrimaryType;

    internal BorderStyle3 SecondaryType;

    internal BorderStyle3 TertiaryType;

    private StyleResolver resolver;

    private TypeTriple(BorderStyle3 primary, BorderStyle3 secondary, BorderStyle3 tertiary, StyleResolver styleResolver)
    {
        PrimaryType = primary;
        SecondaryType = secondary;
        TertiaryType = tertiary;
        resolver = styleResolver;
    }

    /// <summary>
    /// All slots start as the given style, except that a zero-width style puts a fresh default in
    /// the third slot.
    /// </summary>
    internal TypeTriple(BorderStyle3 style, StyleResolver styleResolver)
    {
        PrimaryType = style;
        SecondaryType = PrimaryType;
        if (style.GetStyle().GetWidth().IsZero())
        {
            TertiaryType = BorderStyle3.CreateDefault();
        }
        else
        {
            TertiaryType = SecondaryType;
        }

        resolver = styleResolver;
    }

    /// <summary>
    /// After a successful resolve both triples hold the same style instance in that slot; a null
    /// result leaves both unchanged.
    /// </summary>
    internal void MergeWithCopy(TypeTriple other, bool primary, bool secondary, bool tertiary)
    {
        if (resolver == null)
        {
            return;
        }

        if (primary)
        {
            BorderStyle3 merged = resolver.Resolve(PrimaryType, other.PrimaryType);
            if (merged != null)
            {
                PrimaryType = merged;
                other.PrimaryType = merged;
            }
        }

        if (secondary)
        {
            BorderStyle3 merged2 = resolver.Resolve(SecondaryType, other.SecondaryType);
            if (merged2 != null)
            {
                SecondaryType = merged2;
                other.SecondaryType = merged2;
            }
        }

        if (tertiary)
        {
            BorderStyle3 merged3 = resolver.Resolve(TertiaryType, other.TertiaryType);
            if (merged3 != null)
            {
                TertiaryType = merged3;
                other.TertiaryType = merged3;
            }
        }
    }

    /// <summary>
    /// Same resolution as MergeWithCopy, but the other triple is only read.
    /// </summary>
    internal void MergeInto(TypeTriple other, bool primary, bool secondary, bool tertiary)
    {
        if (resolver == null)
        {
            return;
        }

        if (primary)
        {
            BorderStyle3 merged = resolver.Resolve(PrimaryType, other.PrimaryType);
            if (merged != null)
            {
                PrimaryType = merged;
            }
        }

        if (secondary)
        {
            BorderStyle3 merged2 = resolver.Resolve(SecondaryType, other.SecondaryType);
            if (merged2 != null)
            {
                SecondaryType = merged2;
            }
        }

        if (tertiary)
        {
            BorderStyle3 merged3 = resolver.Resolve(TertiaryType, other.TertiaryType);
            if (merged3 != null)
            {
                TertiaryType = merged3;
            }
        }
    }

    /// <summary>
    /// Unlike the other merges, a null result from the resolver is stored, so a slot can become
    /// null.
    /// </summary>
    internal void MergeAll(TypeTriple other, bool primary, bool secondary, bool tertiary)
    {
        if (resolver != null)
        {
            if (primary)
            {
                PrimaryType = resolver.Resolve(PrimaryType, other.PrimaryType);
            }

            if (secondary)
            {
                SecondaryType = resolver.Resolve(SecondaryType, other.SecondaryType);
            }

            if (tertiary)
            {
                TertiaryType = resolver.Resolve(TertiaryType, other.TertiaryType);
            }
        }
    }

    /// <summary>
    /// Shallow copy: the new triple refers to the same style objects and resolver as this one.
    /// </summary>
    internal TypeTriple Clone()
    {
        return new TypeTriple(PrimaryType, SecondaryType, TertiaryType, resolver);
    }

    public override string ToString()
    {
        object[] parts = new object[7]
        {
            StringTable5.Lookup(-843833347),
            PrimaryType,
            StringTable5.Lookup(-843833459),
            SecondaryType,
            StringTable5.Lookup(-843833445),
            TertiaryType,
            StringTable5.Lookup(-844751289)
        };
        return string.Concat(parts);
    }

    internal static TypeTriple Create(StyleResolver styleResolver)
    {
        // One default instance fills all three slots.
        BorderStyle3 style = BorderStyle3.CreateDefault();
        return new TypeTriple(style, style, style, styleResolver);
    }
}
