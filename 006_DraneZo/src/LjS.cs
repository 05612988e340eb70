/*
 * A drawable shape sizes itself from its width and height, creates text and image elements through
 * the shared DrawingFactory and keeps them in its collection, and Clone copies its constructor
 * data, owner and stream image. An attribute node links into a doubly linked list, and
 * MemberAccessor overrides also read and write its fields by numeric id.
 */
using System.Drawing;

internal partial class DrawableShape : BoxProvider
{
    public override System.Drawing.SizeF Size()
    {
        return new System.Drawing.SizeF(m_Width, GetHeight());
    }
    /// <summary>
    /// The element is added to this shape's collection before it is returned.
    /// </summary>
    public virtual TextElement5 CreateText(float dpi, Margins3 history)
    {
        TextElement5 img = DrawingFactory.GetInstance().CreateTextElement(history, dpi, this);
        AddDrawableObjectInCollection(img);
        return img;
    }
    public virtual ImageElement3 CreateImage(System.Drawing.Image img, Margins3 history)
    {
        ImageElement3 img1 = DrawingFactory.GetInstance().CreateImageElement(img, history);
        AddDrawableObjectInCollection(img1);
        return img1;
    }
    /// <summary>
    /// The copy gets width, image type and dictionary through its constructor, then the owner and,
    /// if set, the stream image; elements made with CreateText or CreateImage are not added to it
    /// here.
    /// </summary>
    public override BoxProvider Clone()
    {
        DrawableShape im = new DrawableShape(m_Width, GetImageType(), m_dictionary);
        im.SetObjectOwner(GetObjectOwner());
        if (GetStreamImage() != null)
        {
            im.SetStreamImage(GetStreamImage());
        }
        return im;
    }
}

/// <summary>
/// The same numeric id selects the same field in every accessor below, and unhandled ids fall
/// through to the base class.
/// </summary>
internal sealed class AttributeNode : MemberAccessor
{
    public ComparerBase element;
    public AttributeNode next;
    public AttributeNode previous;
    public bool enabled;
    public double value;
    public int index;
    public AttributeNode(ComparerBase element, int index)
    {
        Initialize(this, element, index);
    }
    /// <summary>
    /// next and previous are not set here, so a new node starts unlinked.
    /// </summary>
    protected static void Initialize(AttributeNode node, ComparerBase element, int index)
    {
        node.enabled = true;
        node.element = element;
        node.index = index;
        node.value = Equality.DefaultValue;
    }
    /// <summary>
    /// index truncates toward zero but the input is returned, so 3.9 stores 3 and returns 3.9.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 625308696:
                this.value = value;
                return value;
            case 993950564:
                this.index = (int)value;
                return value;
        }
        return base.SetNumberField(name, id, value, flag);
    }
    /// <summary>
    /// element, previous and next are cast directly and throw on a wrong type, while the other
    /// fields go through ValueConverter2; each case returns the input value.
    /// </summary>
    public override object SetField(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 102:
                this.element = (ComparerBase)value;
                return value;
            case 341784511:
                this.enabled = ValueConverter2.ToBoolean(value);
                return value;
            case 625308696:
                this.value = (double)ValueConverter2.ToDouble(value);
                return value;
            case 993950564:
                this.index = ValueConverter2.ToInt32(value);
                return value;
            case 1224901875:
                this.previous = (AttributeNode)value;
                return value;
            case 1247723251:
                this.next = (AttributeNode)value;
                return value;
        }
        return base.SetField(name, id, value, flag);
    }
    public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        switch (id)
        {
            case 102:
                return this.element;
            case 341784511:
                return this.enabled;
            case 625308696:
                return this.value;
            case 993950564:
                return this.index;
            case 1224901875:
                return this.previous;
            case 1247723251:
                return this.next;
        }
        return base.GetField(name, id, flag1, flag2, flag3);
    }
    public override double GetNumberField(string name, int id, bool flag1, bool flag2)
    {
        switch (id)
        {
            case 625308696:
                return this.value;
            case 993950564:
                return this.index;
        }
        return base.GetNumberField(name, id, flag1, flag2);
    }
    /// <summary>
    /// Adds six names ahead of those of the base class.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-845010271));
        names.Add(StringTable5.Lookup(-843927922));
        names.Add(StringTable5.Lookup(-843927920));
        names.Add(StringTable5.Lookup(-844716092));
        names.Add(StringTable5.Lookup(-844760314));
        names.Add(StringTable5.Lookup(-844883826));
        base.ListProperties(names);
    }
}
