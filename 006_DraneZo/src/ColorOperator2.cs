/*
 * Applies a drawing operator's color attributes to the current row of a graphics context and
 * writes them out in a compact binary form. ApplyAttribute files each incoming binding into one
 * field by matching its link. Accept then applies whichever fields are set, in a fixed order: RGB,
 * gray, pattern, primary array and null brush. Because the steps run in that order, a later step
 * overrides what an earlier one stored, and the null brush comes last. The writer method emits the
 * fields in its own order and ends with the operator code 99, which GetKey also returns in hex
 * form.
 */
using System;

internal sealed class ColorOperator2 : GraphicsObjectBase
{
    private NodeBinding2 rgbColor;
    private NodeBinding2 grayLevel;
    private NodeBinding2 patternId;
    private NodeBinding2 patternOrigin;
    private NodeBinding2 newDestinationSize;
    private NodeBinding2 primaryArray;
    private NodeBinding2 primaryDepth;
    private NodeBinding2 nullBrush;

    /// <summary>
    /// The context must also implement ITableModel, or the cast throws InvalidCastException before
    /// any attribute is applied. Each step is skipped when its binding is null.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        ITableModel var = (ITableModel)context;

        if (rgbColor != null)
        {
            // The operand count must equal what LookupTables4.MapForward gives for the RGB format,
            // and the first three operands become the red, green and blue channels.
            int[] array = GetByteValues(rgbColor);
            if (array.Length != LookupTables4.MapForward(PixelFormat3.Rgb))
                throw new ArgumentException("Unexpected number of RGB operands: " + array.Length);
            var.CurrentRow().__n5d1912db423989bfbd658163(PixelFormat3.Rgb);
            var.CurrentRow().__n0ddae961c57326c00c4c411d(new ColorValue8(array[0], array[1], array[2]));
        }

        if (grayLevel != null)
        {
            // A single gray value is copied into all three channels, so 128 gives the color (128,
            // 128, 128).
            int num = GetByteValue(grayLevel);
            var.CurrentRow().__n5d1912db423989bfbd658163(PixelFormat3.Gray);
            var.CurrentRow().__n0ddae961c57326c00c4c411d(new ColorValue8(num, num, num));
        }

        if (patternId != null)
        {
            // The pattern binding must be an IntegerNode, or the cast throws. The color stored on
            // the row comes from looking up that id in the context.
            int iD = ((IntegerNode)patternId).GetValue();
            ColorValue8 color = var.__n9637210baba5bdd3c43d880c().__n2fe9911b8c937822aeb7aa60(iD).__n61ac52f76ee5af71376a7075();
            var.CurrentRow().__n0ddae961c57326c00c4c411d(color);
            if (patternOrigin != null)
            {
                // The origin binding must be a SliceNode, and its start and end are used as x and
                // y. They are applied only while the row's current format is Pattern; otherwise
                // the origin is silently ignored.
                int x = ((SliceNode)patternOrigin).GetStart();
                int y = ((SliceNode)patternOrigin).GetEnd();
                if (var.CurrentRow().__n6f9283af533a70d62741ac2f() == PixelFormat3.Pattern)
                {
                    var.CurrentRow().__ne90d4224e258a0f91db5849b().GetShade().__nd3a9e11aab36ac32a6971206(x);
                    var.CurrentRow().__ne90d4224e258a0f91db5849b().GetShade().__n072a7ce88e28870fca60d190(y);
                }
            }
        }

        if (primaryArray != null)
        {
            int[] array2 = GetByteValues(primaryArray);
            // The expected count comes from the row's current format, not a fixed CMYK count. So a
            // 3-operand array passes while that format maps to 3 and throws once it maps to 4.
            if (array2.Length != LookupTables4.MapForward(var.CurrentRow().__n6f9283af533a70d62741ac2f()))
                throw new ArgumentException("Unexpected number of CMYK operands: " + array2.Length + " expected  " + LookupTables4.MapForward(var.CurrentRow().__n6f9283af533a70d62741ac2f()));

            if (var.CurrentRow().__ne90d4224e258a0f91db5849b() == null) //just a hook to set the defaults if no SetColor is called
            {
                var.CurrentRow().__n0ddae961c57326c00c4c411d(new ColorValue8());
                var.CurrentRow().__ne90d4224e258a0f91db5849b().SetKind(var.CurrentRow().__n6f9283af533a70d62741ac2f());
            }

            // Operands map by position onto red, green and blue. The length checks let one- or
            // two-operand formats set only the leading channels. With four operands, only the
            // first three are stored.
            var.CurrentRow().__ne90d4224e258a0f91db5849b().SetRed(array2[0]);

            if (array2.Length > 1)
                var.CurrentRow().__ne90d4224e258a0f91db5849b().SetGreen(array2[1]);

            if (array2.Length > 2)
                var.CurrentRow().__ne90d4224e258a0f91db5849b().SetBlue(array2[2]);
        }

        // Only whether this binding exists matters; its value is never read. Storing null here
        // clears any color set by the steps above.
        if (nullBrush != null)
            var.CurrentRow().__n0ddae961c57326c00c4c411d(null);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(99);
    }

    /// <summary>
    /// Writes each binding, including the null ones, for WriteAttribute to handle, in a fixed order
    /// that differs from Accept's, and then the operator code byte.
    /// </summary>
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        WriteAttribute(grayLevel, writer); // GrayLevel
        WriteAttribute(rgbColor, writer); // RGBColor
        WriteAttribute(patternId, writer); // PatternSelectID
        WriteAttribute(patternOrigin, writer); // PatternOrigin
        WriteAttribute(newDestinationSize, writer); // NewDestinationSize
        WriteAttribute(primaryArray, writer); // PrimaryArray
        WriteAttribute(primaryDepth, writer); // PrimaryDepth
        WriteAttribute(nullBrush, writer); // NullBrush

        writer.WriteByte(99);
    }

    /// <summary>
    /// The branches compare the link with each known constant in turn and return on the first
    /// match. A binding whose link matches none is dropped, and a second binding with the same link
    /// replaces the first.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == sjf.RGBColor)
        {
            rgbColor = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.GrayLevel)
        {
            grayLevel = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.PatternSelectID)
        {
            patternId = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.PatternOrigin)
        {
            patternOrigin = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.NewDestinationSize)
        {
            newDestinationSize = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.PrimaryArray)
        {
            primaryArray = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.PrimaryDepth)
        {
            primaryDepth = attribute;
            return;
        }

        if (attribute.GetLink() == sjf.NullBrush)
        {
            nullBrush = attribute;
        }
    }

    /// <summary>
    /// These accessors read and replace the stored bindings without any checks. Setting one to null
    /// makes Accept and ApplyAttribute treat it as absent.
    /// </summary>
    public NodeBinding2 GetRgbColor()
    {
        ColorOperator2 local = this;
        return local.rgbColor;
    }

    public void SetRgbColor(NodeBinding2 value)
    {
        rgbColor = value;
    }

    public NodeBinding2 GetGrayLevel()
    {
        ColorOperator2 local = this;
        return local.grayLevel;
    }

    public void SetGrayLevel(NodeBinding2 value)
    {
        grayLevel = value;
    }

    public NodeBinding2 GetPatternId()
    {
        ColorOperator2 local = this;
        return local.patternId;
    }

    public void SetPatternId(NodeBinding2 value)
    {
        patternId = value;
    }

    public NodeBinding2 GetPatternOrigin()
    {
        ColorOperator2 local = this;
        return local.patternOrigin;
    }

    public void SetPatternOrigin(NodeBinding2 value)
    {
        patternOrigin = value;
    }

    public NodeBinding2 GetNewDestinationSize()
    {
        ColorOperator2 local = this;
        return local.newDestinationSize;
    }

    public void SetNewDestinationSize(NodeBinding2 value)
    {
        newDestinationSize = value;
    }

    public NodeBinding2 GetPrimaryArray()
    {
        ColorOperator2 local = this;
        return local.primaryArray;
    }

    public void SetPrimaryArray(NodeBinding2 value)
    {
        primaryArray = value;
    }

    public NodeBinding2 GetPrimaryDepth()
    {
        ColorOperator2 local = this;
        return local.primaryDepth;
    }

    public void SetPrimaryDepth(NodeBinding2 value)
    {
        primaryDepth = value;
    }

    public NodeBinding2 GetNullBrush()
    {
        ColorOperator2 local = this;
        return local.nullBrush;
    }

    public void SetNullBrush(NodeBinding2 value)
    {
        nullBrush = value;
    }
}
