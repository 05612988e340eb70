/*
 * Writes one entry describing an image placed in bounds, either by reference to another labeled
 * element or inline with its own picture format. In named mode WriteAttributes looks the name up
 * in the given dictionary before writing, and Write omits Image when no reference was found.
 * Unnamed elements write a nested Image block whose PictureFormat is the name itself.
 */
using System.Collections;
using System.Drawing;

using Aspose.Diagram;

internal sealed class NamedReferenceElement: SectionNode, IAttributeWriter
{
    private readonly RectangleF bounds;
    private readonly bool isNamed;
    private readonly string name;
    private LabeledElement reference;
    /// <summary>
    /// -1 means unset: WrapMode is written only after SetIndex gives a value of 0 or more.
    /// </summary>
    private int index = -1;

    internal NamedReferenceElement(BlockContext context, RectangleF bounds, string name, bool isNamed) : base(context)
    {
        this.bounds = bounds;
        this.name = name;
        this.isNamed = isNamed;
    }

    public override void Write(StringTableWriter writer)
    {
        writer.mos(GetRow());
        writer.AddEntry(this);
        writer.mow();
        writer.mov("ClipPath", "ClipRule.NonZero");
        writer.mov("SpecificationMode", "BlipSpecificationMode.Fill");
        if (sheet.sxu())
        {
            writer.mos("ImageType", 28);
        }
        if (sheet.sxj().rss() && index >= 0)
        {
            writer.mos("WrapMode", index);
        }
        writer.mos("Rectangle", bounds);
        if (!sheet.sxj().rry())
        {
            writer.mov("Opacity", "100%");
        }
        if (isNamed)
        {
            if (reference != null)
            {
                writer.mov("Image", reference.GetIndexKey());
            }
        }
        else
        {
            // Opens a nested Image block whose PictureFormat is the name; it is closed before the
            // outer block.
            writer.mos("Image");
            writer.mow();
            writer.mov("ClipPath", "ClipRule.NonZero");
            writer.mov("Format", "PictureFormat");
            writer.mos("PictureFormat", name, true);
            writer.mox();
        }
        writer.mox();
        writer.WriteEnd();
    }

    internal LabeledElement GetReference()
    {
        return reference;
    }

    internal void SetReference(LabeledElement value)
    {
        reference = value;
    }

    void IAttributeWriter.WriteAttributes(StringTableWriter writer, IDictionary references)
    {
        ResolveReference(references);
        this.Write(writer);
    }

    internal string GetName()
    {
        return name;
    }

    private void ResolveReference(IDictionary references)
    {
        if (isNamed)
        {
            // The plain name is tried first, then "#" + name; if both miss, reference stays null.
            reference = (LabeledElement)references[name];
            if (reference == null)
            {
                reference = (LabeledElement)references["#" + name];
            }
        }
    }

    internal bool IsNamed()
    {
        return isNamed;
    }

    public int GetIndex2()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }
}
