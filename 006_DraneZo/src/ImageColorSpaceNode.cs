/*
 * Attribute node for up to three values: color space, palette depth and palette data. It reads
 * them in, writes them back ahead of tag 106 and applies them to the current state of a graphics
 * context. Applying sets the color space to Rgb or Gray, and a color transform is installed only
 * when depth and palette data are both present. With no color space attribute, nothing is applied.
 */
using System;

internal sealed class ImageColorSpaceNode : AttributeNode
{
    private AttributeValue colorSpace;

    private AttributeValue bitsPerComponent;

    private AttributeValue paletteData;

    public override void ApplyAttributes(IGraphicsStateWriter writer)
    {
        // The writer must be an IGraphicsContext3; any other writer makes this cast throw
        // InvalidCastException.
        IGraphicsContext3 context = (IGraphicsContext3)writer;
        if (colorSpace != null)
        {
            int space = ((NumericAttribute)colorSpace).GetValue();
            // The stored number is compared against the mapped values for Rgb and Gray; any other
            // value throws NotSupportedException before depth or palette are looked at.
            if (space == EnumMapper.ToValue(AttributeCode.Rgb))
            {
                context.GetCurrentState2().SetColorSpace(AttributeCode.Rgb);
            }
            else if (space == EnumMapper.ToValue(AttributeCode.Gray))
            {
                context.GetCurrentState2().SetColorSpace(AttributeCode.Gray);
            }
            else
            {
                throw new NotSupportedException(StringTable.Get(-1310419600));
            }
            if (bitsPerComponent != null)
            {
                int bits = ((NumericAttribute)bitsPerComponent).GetValue();
                // The depth number is cast straight to ColorSpaceType, so the source space is
                // chosen by that numeric value.
                ColorSpaceType type = (ColorSpaceType)bits;
                if (paletteData != null)
                {
                    byte[] palette = ((BinaryAttribute)paletteData).GetBytes();
                    // The target space is read back from the state just after SetColorSpace above,
                    // so the transform maps into the Rgb or Gray space chosen here.
                    ColorTransform transform = TransformFactory.Create(ColorSpaceFactory.Create(type), context.GetCurrentState2().GetColorSpace(), palette);
                    context.GetCurrentState2().SetColorTransform(transform);
                }
            }
        }
    }

    public override string GetKey()
    {
        return AttributeNode.GetTagName(106);
    }

    public override void WriteTo(ContentWriter2 writer)
    {
        // Attributes go out in a fixed order, with the tag written after them.
        AttributeNode.WriteAttribute(colorSpace, writer);
        AttributeNode.WriteAttribute(bitsPerComponent, writer);
        AttributeNode.WriteAttribute(paletteData, writer);
        writer.WriteTag(106);
    }

    protected internal override void ReadAttribute(AttributeValue value)
    {
        // Independent checks: an attribute with any other name is ignored, and a repeated name
        // overwrites the earlier value.
        if (value.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.ColorSpace)
        {
            colorSpace = value;
        }
        if (value.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.PaletteDepth)
        {
            bitsPerComponent = value;
        }
        if (value.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.PaletteData)
        {
            paletteData = value;
        }
    }

    public AttributeValue GetColorSpace()
    {
        return colorSpace;
    }

    public void SetColorSpace(AttributeValue value)
    {
        colorSpace = value;
    }

    public AttributeValue GetBitsPerComponent()
    {
        return bitsPerComponent;
    }

    public void SetBitsPerComponent(AttributeValue value)
    {
        bitsPerComponent = value;
    }

    public AttributeValue GetPaletteData()
    {
        return paletteData;
    }

    public void SetPaletteData(AttributeValue value)
    {
        paletteData = value;
    }
}
