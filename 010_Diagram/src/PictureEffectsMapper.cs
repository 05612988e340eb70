/// <summary>
/// Fills seven image adjustments of an Aspose.Diagram.Image from a block's bytes, then resolves
/// their formulas against an inherited image. The read override gets Gamma through ReadValue and
/// the other six as 16-bit integers at offsets 8 to 18, each divided by 10000. OnEndRead reads a
/// flag word at offset 41 and calls ResolveUnitFormula once per property, pairing indexes 0 to 6
/// with masks 1 to 64. The inherited image comes from the master shape or from fill-style chains.
/// </summary>
internal sealed class PictureEffectsMapper : FormulaRecordReader
{
    public PictureEffectsMapper(DocumentContext2 context, Aspose.Diagram.Image image, BlockSegment block) : base(context, block.GetData(), image.aebr(), 45)
    {
        this.image = image;
        this.block = block;
        this.data = block.GetData();
    }

    protected override void OnEndRead()
    {
        // Each property index i is paired with mask 2^i. Example: flags 5 contains the masks
        // passed with Gamma (1) and Brightness (4).
        int flags = BinaryConverter.ReadInt32(this.data, 41);
        Aspose.Diagram.Image image = this.FindInheritedImage();
        // When no inherited image is found, null is passed as the inherited formula for every
        // property.
        this.ResolveUnitFormula(this.image.Gamma.Ufe, (image == null) ? null : image.Gamma.Ufe, 0, flags, 1);
        this.ResolveUnitFormula(this.image.Contrast.Ufe, (image == null) ? null : image.Contrast.Ufe, 1, flags, 2);
        this.ResolveUnitFormula(this.image.Brightness.Ufe, (image == null) ? null : image.Brightness.Ufe, 2, flags, 4);
        this.ResolveUnitFormula(this.image.Sharpen.Ufe, (image == null) ? null : image.Sharpen.Ufe, 3, flags, 8);
        this.ResolveUnitFormula(this.image.Blur.Ufe, (image == null) ? null : image.Blur.Ufe, 4, flags, 16);
        this.ResolveUnitFormula(this.image.Denoise.Ufe, (image == null) ? null : image.Denoise.Ufe, 5, flags, 32);
        this.ResolveUnitFormula(this.image.Transparency.Ufe, (image == null) ? null : image.Transparency.Ufe, 6, flags, 64);
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        this.ReadGamma();
        this.ReadContrast();
        this.ReadBrightness();
        this.ReadSharpen();
        this.ReadBlur();
        this.ReadDenoise();
        this.ReadTransparency();
    }

    /// <summary>
    /// With a master shape, returns its Image unless that is null or aebt() is true, in which case
    /// the master's FillStyle chain is searched. Without a master shape, it searches the fill chain
    /// of waf(), otherwise that of wad(), otherwise returns null.
    /// </summary>
    private Aspose.Diagram.Image FindInheritedImage()
    {
        if (this.GetMasterShape() != null)
        {
            if (this.GetMasterShape().Image == null || this.GetMasterShape().Image.aebt())
            {
                return this.FindImageInStyles(this.GetMasterShape().FillStyle);
            }
            return this.GetMasterShape().Image;
        }
        else
        {
            if (this.GetShapeState().waf() != null)
            {
                return this.FindImageInStyles(this.GetShapeState().waf().FillStyle);
            }
            if (this.GetShapeState().wad() != null)
            {
                return this.FindImageInStyles(this.GetShapeState().wad().FillStyle);
            }
            return null;
        }
    }

    /// <summary>
    /// Follows FillStyle links and returns the first image whose aebt() is false. If none qualifies
    /// it returns the last image visited, or null when the style passed in is already null.
    /// </summary>
    private Aspose.Diagram.Image FindImageInStyles(Aspose.Diagram.StyleSheet style)
    {
        Aspose.Diagram.Image image = null;
        while (style != null)
        {
            image = style.Image;
            if (!image.aebt())
            {
                return image;
            }
            style = style.FillStyle;
        }
        return image;
    }

    private void ReadGamma()
    {
        this.ReadValue(this.image.Gamma, 0);
    }

    private void ReadContrast()
    {
        // Example: a raw value of 5000 gives 0.5; the Int16 range limits results to -3.2768
        // through 3.2767.
        this.image.Contrast.Value = (double)BinaryConverter.ReadInt16(this.data, 8) / 10000.0;
    }

    private void ReadBrightness()
    {
        this.image.Brightness.Value = (double)BinaryConverter.ReadInt16(this.data, 10) / 10000.0;
    }

    private void ReadSharpen()
    {
        this.image.Sharpen.Value = (double)BinaryConverter.ReadInt16(this.data, 12) / 10000.0;
    }

    private void ReadBlur()
    {
        this.image.Blur.Value = (double)BinaryConverter.ReadInt16(this.data, 14) / 10000.0;
    }

    private void ReadDenoise()
    {
        this.image.Denoise.Value = (double)BinaryConverter.ReadInt16(this.data, 16) / 10000.0;
    }

    private void ReadTransparency()
    {
        this.image.Transparency.Value = (double)BinaryConverter.ReadInt16(this.data, 18) / 10000.0;
    }

    private Aspose.Diagram.Image image;

    private BlockSegment block;

    private byte[] data;
}
