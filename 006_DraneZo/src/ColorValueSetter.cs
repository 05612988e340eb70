/*
 * Keeps a PDF dictionary tied to a ColorSpaceInfo and registers it in that color space's state
 * item list. Read accessors return the sub-dictionary stored under a looked-up key, or null when
 * the key is absent. GetFillStyle is the exception: it creates a default entry first. The write
 * methods check their arguments and create the needed sub-dictionary on first use, as an indirect
 * reference owned by the style's owner. They then write entries into it. SetDash also fills in the
 * component-name array from the color space when none is stored yet.
 */
using System;

internal sealed class ColorValueSetter : PdfDictionary, IPathBuilder5
{
    /// <summary>
    /// Must be non-null. Its component names are the required set that SetFontNames checks against.
    /// </summary>
    private readonly ColorSpaceInfo colorSpace;

    public ColorValueSetter(ColorSpaceInfo colorSpace, INamedNodeCollection dictionary)
        : base(dictionary)
    {
        if (colorSpace == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844163676));
        }
        this.colorSpace = colorSpace;
        IItemList3 items = this.colorSpace.GetState().GetItems();
        // A list with fewer than five items just gets this appended, so it sits at index 4 only
        // when exactly four were present. Otherwise the current item at index 4 is replaced.
        if (items.Count() < 5)
        {
            items.Append(this);
            return;
        }
        items.RemoveAt(4);
        items.Insert(this, 4);
    }

    internal ColorValueSetter(ColorSpaceInfo colorSpace, INodeContainer container)
        : base(container)
    {
        if (colorSpace == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844163671));
        }
        this.colorSpace = colorSpace;
        IItemList3 items = this.colorSpace.GetState().GetItems();
        // Same slotting rule as the public constructor, but at index 3: append when fewer than
        // four items exist, otherwise replace the item at index 3.
        if (items.Count() < 4)
        {
            items.Append(this);
            return;
        }
        items.RemoveAt(3);
        items.Insert(this, 3);
    }

    internal ColorValueSetter(ColorSpaceInfo colorSpace, INodeContainer container, RawValue value)
        : this(colorSpace, container)
    {
        // Stores the formatted value as a name under the same key GetFillStyle reads, so that
        // getter returns this value instead of creating its default.
        this.Add(StringTable5.Lookup(-845039016), (PdfObject)PdfObjectFactory.CreateName(MathHelper.FormatValue(value)));
    }

    public INamedValue GetFillStyle()
    {
        // On first access a name built from default(RawValue) is added, so the following Get
        // always finds the key.
        if (!this.Contains(StringTable5.Lookup(-845039016)))
        {
            this.Add(StringTable5.Lookup(-845039016), (PdfObject)PdfObjectFactory.CreateName(MathHelper.FormatValue(default(RawValue))));
        }
        return this.Get(StringTable5.Lookup(-845039016)).AsNamedValue();
    }

    public INamedNodeCollection GetBounds()
    {
        // Bounds are absent until ApplyStyle creates them, so callers must handle null.
        if (!this.Contains(StringTable5.Lookup(-844163650)))
        {
            return null;
        }
        return this.Get(StringTable5.Lookup(-844163650)).AsCollection();
    }

    public INamedNodeCollection GetPathData()
    {
        if (!this.Contains(StringTable5.Lookup(-845074075)))
        {
            return null;
        }
        return this.Get(StringTable5.Lookup(-845074075)).AsCollection();
    }

    public INamedNodeCollection GetClip()
    {
        if (!this.Contains(StringTable5.Lookup(-844163506)))
        {
            return null;
        }
        return this.Get(StringTable5.Lookup(-844163506)).AsCollection();
    }

    public void ApplyStyle(INamedValue key, KeyProvider provider)
    {
        // The key must be the very value the provider reports for itself; any other key is
        // rejected before anything is written.
        if (key != provider.GetKey())
        {
            throw new ArgumentException(StringTable5.Lookup(-844163492));
        }
        if (this.GetBounds() == null)
        {
            // Creates an empty dictionary and wraps it in an indirect reference owned by the
            // style's owner. It is stored under the bounds key, which is what GetBounds later
            // reads back as a collection.
            INamedNodeCollection collection = PdfObjectFactory.CreateDictionary(this, null);
            IFlowNode flowNode = PdfObjectFactory.CreateReference(this, this.GetStyle().GetOwner(), 0, (PdfObject)collection);
            this.Add(StringTable5.Lookup(-844163650), (PdfObject)flowNode);
        }
        // Re-reads the entry after creation; if it still yields no collection, nothing is added.
        if (this.GetBounds() != null)
        {
            this.GetBounds().Add(key, provider.GetState());
        }
    }

    public void DrawPath(IItemList3 items, IBufferOperations buffer)
    {
        // The number of items must equal the buffer depth, e.g. three names for a depth of 3.
        if (items.Count() != buffer.GetDepth())
        {
            throw new ArgumentException(StringTable5.Lookup(-844163469));
        }
        if (this.GetPathData() == null)
        {
            INamedNodeCollection collection = PdfObjectFactory.CreateDictionary(this, null);
            IFlowNode flowNode = PdfObjectFactory.CreateReference(this, this.GetStyle().GetOwner(), 0, (PdfObject)collection);
            this.Add(StringTable5.Lookup(-845074075), (PdfObject)flowNode);
        }
        if (this.GetPathData() != null)
        {
            // Both the buffer's state and the whole item array are written into the path-data
            // dictionary, replacing nothing explicitly beforehand.
            this.GetPathData().Add(StringTable5.Lookup(-845037446), buffer.GetState());
            this.GetPathData().Add(StringTable5.Lookup(-844163564), (PdfObject)items);
        }
    }

    public void SetDash(IItemList3 items, double[] values)
    {
        // Each value pairs with the item at the same index, so the counts must match and every
        // item must be a name.
        if (items.Count() != values.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844163549));
        }
        for (int i = 0; i < values.Length; i++)
        {
            if (!items[i].IsName())
            {
                throw new ArgumentException(StringTable5.Lookup(-844163528));
            }
            // Clamping writes back into the caller's array: 1.5 becomes 1.0 and -0.2 becomes 0.0.
            if (values[i] > 1.0)
            {
                values[i] = 1.0;
            }
            if (values[i] < 0.0)
            {
                values[i] = 0.0;
            }
        }
        this.EnsureClip();
        if (this.GetClip() != null)
        {
            // A new dictionary maps each item name to its clamped number. It fully replaces any
            // earlier one under the same clip key rather than merging with it.
            INamedNodeCollection collection = PdfObjectFactory.CreateDictionary(this, null);
            for (int j = 0; j < values.Length; j++)
            {
                collection.Add(items[j].AsNamedValue(), (PdfObject)PdfObjectFactory.CreateNumber(values[j]));
            }
            if (this.GetClip().Contains(StringTable5.Lookup(-844163337)))
            {
                this.GetClip().Remove(StringTable5.Lookup(-844163337));
            }
            this.GetClip().Add(StringTable5.Lookup(-844163337), (PdfObject)collection);
            // When no name array exists yet, it defaults to all component names of the color
            // space. This goes through SetFontNames, which then always passes its check.
            if (!this.GetClip().Contains(StringTable5.Lookup(-844163450)))
            {
                this.SetFontNames(this.colorSpace.GetComponentNames());
            }
        }
    }

    public void SetFontNames(string[] names)
    {
        // Every component name of the color space must appear somewhere in names; order is ignored
        // and extra names are allowed. With components {A,B}, names {B,A,C} passes while {A}
        // throws.
        for (int i = 0; i < this.colorSpace.GetComponentNames().Length; i++)
        {
            int index;
            bool found = false;
            for (index = 0; index < names.Length; index++)
            {
                if (this.colorSpace.GetComponentNames()[i] == names[index])
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                throw new ArgumentException(StringTable5.Lookup(-844163438));
            }
        }
        this.EnsureClip();
        if (this.GetClip() != null)
        {
            // Any existing name array is removed and rebuilt from names in the order given.
            if (this.GetClip().Contains(StringTable5.Lookup(-844163450)))
            {
                this.GetClip().Remove(StringTable5.Lookup(-844163450));
            }
            IItemList3 list = PdfObjectFactory.CreateArray(this);
            foreach (string text in names)
            {
                list.Append((PdfObject)PdfObjectFactory.CreateName(text));
            }
            this.GetClip().Add(StringTable5.Lookup(-844163450), (PdfObject)list);
        }
    }

    public void DrawPolygon(IItemList3 items, IVector[] vectors)
    {
        // Every item is checked to be a name before the counts are compared, so a non-name item
        // throws even when the counts also differ.
        for (int i = 0; i < items.Count(); i++)
        {
            if (!items[i].IsName())
            {
                throw new ArgumentException(StringTable5.Lookup(-844163528));
            }
        }
        if (items.Count() != vectors.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844163202));
        }
        this.EnsureClip();
        if (this.GetClip() != null)
        {
            if (this.GetClip().Contains(StringTable5.Lookup(-844163308)))
            {
                this.GetClip().Remove(StringTable5.Lookup(-844163308));
            }
            // Item name j maps to vector j, and the dictionary replaces any earlier one under the
            // same clip key.
            INamedNodeCollection collection = PdfObjectFactory.CreateDictionary(this, null);
            for (int j = 0; j < vectors.Length; j++)
            {
                collection.Add(items[j].AsNamedValue(), (PdfObject)vectors[j]);
            }
            this.GetClip().Add(StringTable5.Lookup(-844163308), (PdfObject)collection);
        }
    }

    /// <summary>
    /// Creates the clip sub-dictionary in the same way bounds and path data are created. SetDash,
    /// SetFontNames and DrawPolygon call it first so GetClip can find an entry.
    /// </summary>
    private void EnsureClip()
    {
        if (this.GetClip() == null)
        {
            INamedNodeCollection collection = PdfObjectFactory.CreateDictionary(this, null);
            IFlowNode flowNode = PdfObjectFactory.CreateReference(this, this.GetStyle().GetOwner(), 0, (PdfObject)collection);
            this.Add(StringTable5.Lookup(-844163506), (PdfObject)flowNode);
        }
    }
}
