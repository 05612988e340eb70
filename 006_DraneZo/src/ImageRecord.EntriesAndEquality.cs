/*
 * Builds an immutable-looking transform record from a computed style: the first two
 * transform-origin values become the primary and secondary quantities, and each entry of the
 * transform list becomes a Part whose kind is picked by matching the lowercased function name
 * against StringTable entries. The resulting Part list is wrapped in an EntryCollection2. Clone,
 * ComputeHashCode and Equals all work over the same three fields (primary, secondary, entries), so
 * two records are equal and hash alike when those fields match, with entry order significant.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ImageRecord : CopyableBase<ImageRecord>
{
    Quantity primary, secondary;
    EntryCollection2 entries;

    public ImageRecord(Options2 options, CssStyleDeclaration style)
    {
        var functionSelector = (IValueList2)style.GetValue(ElementKind2.TransformOrigin);
        // Leaves the quantity unchanged unless the item's PrimitiveType is 1 and the quantity is
        // not yet resolved; only then is it rebuilt as a plain number via ToNumber.
        Func<Element3, Quantity, Quantity> toAdditionalElementNullable = (item, value) => {
			if (((IPrimitiveValue)item).PrimitiveType != 1 || value.IsResolved())
            	return value;
			return Quantity.FromNumber(value.ToNumber());
		};
        // Only indexes 0 and 1 of the origin list are read, so the list must hold at least two
        // items.
        primary = toAdditionalElementNullable(functionSelector[0], Quantity.Create(functionSelector[0], options, false));
        secondary = toAdditionalElementNullable(functionSelector[1], Quantity.Create(functionSelector[1], options, false));
        var postscriptOperators = (IValueList2)style.GetValue(ElementKind2.Transform);
        var reactors = new List<Part>();
        foreach (Element3 operatorCode in postscriptOperators)
        {
            // Iteration stops at the first Empty marker, so any entries after it are ignored.
            if (operatorCode == FieldCatalog.FieldKinds.Empty)
                break;
            var resource = (Resource)operatorCode;
            var code = resource.GetName().ToLower();
            var getValue = new Func<Quantity[]>(() => resource.GetArguments().Select(item => Quantity.Create(item, options, false)).ToArray<Quantity>());
            // Applies the number conversion only at the listed argument positions; for example
            // Matrix passes {4, 5}, so arguments 0 to 3 keep their Quantity.Create result while 4
            // and 5 go through toAdditionalElementNullable.
            var getIndexedValues = new Func<int[], Quantity[]>((indexes) => resource.GetArguments().Select((item, index) => {
                var value = Quantity.Create(item, options, false);
                if (indexes.Any(i => index == i))
                    value = toAdditionalElementNullable(item, value);
                return value;
            }).ToArray<Quantity>());
            // A name that matches none of these comparisons adds no Part and is skipped silently.
            if (code == StringTable.GetString(391277106))
                reactors.Add(new Part(Part.PartKind.Scale, getValue()));
            else if (code == StringTable.GetString(391318285))
                reactors.Add(new Part(Part.PartKind.SkewX, getValue()));
            else if (code == StringTable.GetString(391318297))
                reactors.Add(new Part(Part.PartKind.SkewY, getValue()));
            else if (code == StringTable.GetString(391316712))
                reactors.Add(new Part(Part.PartKind.ScaleX, getValue()));
            else if (code == StringTable.GetString(391316709))
                reactors.Add(new Part(Part.PartKind.ScaleY, getValue()));
            else if (code == StringTable.GetString(391277134))
                reactors.Add(new Part(Part.PartKind.Rotate, getValue()));
            else if (code == StringTable.GetString(391331332))
                reactors.Add(new Part(Part.PartKind.Matrix, getIndexedValues(new []{4, 5})));
            else if (code == StringTable.GetString(391318293))
                reactors.Add(new Part(Part.PartKind.TranslateX, getIndexedValues(new []{0})));
            else if (code == StringTable.GetString(391318330))
                reactors.Add(new Part(Part.PartKind.TranslateY, getIndexedValues(new []{0})));
            else if (code == StringTable.GetString(391277147))
                reactors.Add(new Part(Part.PartKind.Translate, getIndexedValues(new []{0, 1})));
            else if (code == StringTable.GetString(391316726))
                reactors.Add(new Part(Part.PartKind.Skew, getValue()));
            else if (code == StringTable.GetString(390535778))
                reactors.Add(new Part(Part.PartKind.Translate3d, getIndexedValues(new []{0, 1, 2})));
        }
        entries = new EntryCollection2(reactors);
    }

    public Quantity GetPrimary()
    {
        return primary;
    }

    public void SetPrimary(Quantity value)
    {
        primary = value;
    }

    public Quantity GetSecondary()
    {
        return secondary;
    }

    public void SetSecondary(Quantity value)
    {
        secondary = value;
    }

    public EntryCollection2 GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// Stores the given collection itself, so later changes to it show through this record.
    /// </summary>
    public void SetEntries(EntryCollection2 value)
    {
        entries = value;
    }

	public override ImageRecord Clone()
	{
		var clone = new ImageRecord();
		clone.primary = primary;
		clone.secondary = secondary;
		// The clone gets its own EntryCollection2 built from the current entries instead of
		// sharing this record's collection object; primary and secondary are assigned as they are.
		clone.entries = new EntryCollection2(entries);
		return clone;
	}

	public override int ComputeHashCode()
	{
		// Folds the three fields in order: start at 391, add primary's hash, multiply by 23, add
		// secondary's hash, multiply by 23, then add the sequence hash of the Parts, so reordering
		// entries changes the result.
		return (((391 + primary.ComputeHashCode()) * 23 + secondary.ComputeHashCode()) * 23 + Utility.GetSequenceHashCode<Part>(entries));
	}

	public override int GetHashCode()
	{
		return ComputeHashCode();
	}

	public override bool Equals(ImageRecord other)
	{
		if (other is null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		// Entries are compared with SequenceEqual, so the same Parts in a different order make the
		// records unequal.
		return
			(primary == other.primary) &&
		(secondary == other.secondary) &&
		entries.SequenceEqual(other.entries);
	}
}
