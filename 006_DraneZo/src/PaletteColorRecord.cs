/// <summary>
/// Palette record with three optional attributes. VisitNode picks them out of incoming attributes
/// by name, __ne615c8d6406eccdde53b4a9c writes them followed by code 106, and ApplyEntry sets the
/// builder's color space. When an index and palette data are also present, ApplyEntry installs a
/// lookup table built from the palette bytes.
/// </summary>
internal sealed class PaletteColorRecord : AttributeValue2
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string __n50c225292431c851574b6944()
    {
        return ToHexString(106);
    }

    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 buffer)
    {
        // The attributes go out before the record code 106, the same value that
        // __n50c225292431c851574b6944 formats.
        WriteAttribute(colorSpace, buffer);
        WriteAttribute(colorSpaceIndex, buffer);
        WriteAttribute(paletteData, buffer);
        buffer.godk(106);
    }

    public override void ApplyEntry(RenderContext2 builder)
    {
        IIndexedCollection imgParams = (IIndexedCollection)builder;
        // Without a color space nothing is applied, even if an index or palette was read.
        if (colorSpace != null)
        {
            int imgtype = ((CountSource)(object)colorSpace).eavo();
            // Only two color-space values are accepted, each mapped back to its BuilderKind; any
            // other value raises NotSupportedException before the palette is looked at.
            if (imgtype == ColorSpaceHelper.dzik(BuilderKind.Extended))
            {
                imgParams.__nc6801e9380e9b8c4367ff749().__n17774efe8e4231c4ea330c2e(BuilderKind.Extended);
            }
            else if (imgtype == ColorSpaceHelper.dzik(BuilderKind.Standard))
            {
                imgParams.__nc6801e9380e9b8c4367ff749().__n17774efe8e4231c4ea330c2e(BuilderKind.Standard);
            }
            else
            {
                throw new System.NotSupportedException(StringTable5.Lookup(-844200608));
            }

            if (colorSpaceIndex != null)
            {
                int w = ((CountSource)(object)colorSpaceIndex).eavo();
                // The integer is cast straight to ColorDepthKind and passed through lqa.cujf when
                // the table is built.
                ColorDepthKind format = (ColorDepthKind)w;

                if (paletteData != null)
                {
                    byte[] palette = ((AttributeBlob)(object)paletteData).GetBlob();
                    ItemSlice type = LutCodec.CreateFromBytes(lqa.cujf(format), imgParams.__nc6801e9380e9b8c4367ff749().__n1e0809580ac8a24a0009a78f(), palette);
                    imgParams.__nc6801e9380e9b8c4367ff749().__nb3cd3c5e671bebb6edf96a32(type);
                }
            }
        }
    }

    protected internal override void VisitNode(Attribute3 header)
    {
        if (header.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.ColorSpace)
        {
            colorSpace = header;
        }

        // An attribute whose name value is 0 is taken as the index; in every slot, a later
        // matching attribute replaces an earlier one.
        if ((int)header.gfnf() == 0)
        {
            colorSpaceIndex = header;
        }

        if (header.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.PaletteData)
        {
            paletteData = header;
        }
    }

    public Attribute3 GetColorSpace()
    {
        Attribute3 result = this.colorSpace;
        return result;
    }

    public void SetColorSpace(Attribute3 value)
    {
        colorSpace = value;
    }

    public Attribute3 GetColorSpaceIndex()
    {
        Attribute3 result = this.colorSpaceIndex;
        return result;
    }

    public void SetColorSpaceIndex(Attribute3 value)
    {
        colorSpaceIndex = value;
    }

    public Attribute3 GetPaletteData()
    {
        Attribute3 result = this.paletteData;
        return result;
    }

    public void SetPaletteData(Attribute3 value)
    {
        paletteData = value;
    }

    // Fields

    private Attribute3 colorSpace;
    private Attribute3 colorSpaceIndex;
    private Attribute3 paletteData;
}
