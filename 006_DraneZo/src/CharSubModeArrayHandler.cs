/*
 * Keeps at most one attribute and serializes it followed by a single byte. An attribute is stored
 * either by capture, which accepts only the CharSubModeArray name, or directly through
 * SetAttribute.
 */
using Aspose.Pcl.Creader.Attr;
using System;

internal sealed class CharSubModeArrayHandler : AttributeBase
{
    // Field
    private Attribute2 attribute;

    // Methods
    public override void WriteStatus(IGraphicsStateWriter2 renderer)
    {
        // A status line is printed only once an attribute has been captured or set.
        if (this.attribute != null)
        {
            Console.Out.WriteLine(StringTable.gike(-259406290));
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTypeName()
    {
        return AttributeBase.ghrx(129);
    }

    public override void WriteTo(DataWriter writer)
    {
        // The attribute's output always comes before the 0x81 byte.
        AttributeBase.ghry(this.attribute, writer);
        writer.bjof(0x81);
    }

    protected internal override void CaptureAttribute(Attribute2 attr)
    {
        // Other names are ignored, so any previously captured attribute stays in place.
        if (attr.bhbo() == AttrName.CharSubModeArray)
        {
            this.attribute = attr;
        }
    }

    public Attribute2 GetAttribute()
    {
        return this.attribute;
    }

    public void SetAttribute(Attribute2 value)
    {
        // Unlike CaptureAttribute, this performs no name check, and passing null clears the stored
        // attribute.
        this.attribute = value;
    }
}
