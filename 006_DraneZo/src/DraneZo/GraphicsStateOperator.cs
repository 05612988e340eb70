/*
 * Collects optional color and pattern parameters as bindings, routed by their PclParameter link,
 * and applies them to the current row of a table model in Accept. Accept follows a fixed order:
 * RGB triple, gray level, pattern with optional origin, origin alone, primary array, then null
 * pen, so later steps overwrite colors set earlier. Serialization writes each slot and then the
 * code 121, which GetKey is also built from.
 */
namespace DraneZo;

using System;
using System.Runtime.CompilerServices;

internal sealed class GraphicsStateOperator : GraphicsObjectBase
{
    /// <summary>
    /// Every slot stays null until ApplyAttribute sees a binding with the matching link, and Accept
    /// skips null slots.
    /// </summary>
    private NodeBinding2 rgbColor;

    private NodeBinding2 grayLevel;

    private NodeBinding2 patternSelectId;

    private NodeBinding2 patternOrigin;

    private NodeBinding2 newDestinationSize;

    private NodeBinding2 primaryArray;

    private NodeBinding2 primaryDepth;

    private NodeBinding2 nullPen;

    public override void Accept(IGraphicsContext3 context)
    {
        int num = default(int);
        // The context must also be an ITableModel; otherwise this cast throws
        // InvalidCastException.
        ITableModel model = (ITableModel)(object)context;
        if (rgbColor != null)
        {
            int[] rgbValues = GetByteValues(rgbColor);
            // The RGB array must have exactly as many entries as LookupTables4 reports for format
            // value 0; otherwise the exception message carries the actual length.
            if (rgbValues.Length != LookupTables4.MapForward(0))
            {
                string message = StringDecoder2.GetString(1581195407);
                num = rgbValues.Length;
                throw new ArgumentException(message + num);
            }

            // The format is set to value 0, the one the length was checked against, before the
            // color is stored.
            model.CurrentRow().__n5d1912db423989bfbd658163(0);
            model.CurrentRow().__n686f9566d5ba572c6c311060(new ColorValue8(rgbValues[0], rgbValues[1], rgbValues[2]));
        }

        if (grayLevel != null)
        {
            // One gray byte becomes three equal components, e.g. 128 gives (128, 128, 128), and
            // the row format is set to value 7.
            int gray = GetByteValue(grayLevel);
            model.CurrentRow().__n5d1912db423989bfbd658163((PixelFormat3)7);
            model.CurrentRow().__n686f9566d5ba572c6c311060(new ColorValue8(gray, gray, gray));
        }

        int[] primaryValues;
        if (patternSelectId != null)
        {
            // patternSelectId must be an IntegerNode; the ID is looked up through the model, and
            // the color it yields replaces the row's color.
            int patternId = ((IntegerNode)(object)patternSelectId).GetValue();
            ColorValue8 color = model.__n9637210baba5bdd3c43d880c().__n2fe9911b8c937822aeb7aa60(patternId).__n61ac52f76ee5af71376a7075();
            model.CurrentRow().__n686f9566d5ba572c6c311060(color);
            if (patternOrigin != null)
            {
                int originStart = ((SliceNode)(object)patternOrigin).GetStart();
                int originEnd = ((SliceNode)(object)patternOrigin).GetEnd();
                // The origin's start and end reach the shade only when the row's format is value
                // 5; patternOrigin must be a SliceNode.
                if (model.CurrentRow().__n6f9283af533a70d62741ac2f() == (PixelFormat3)5)
                {
                    model.CurrentRow().__n1ac391da80c113e4451315f2().GetShade().__nd3a9e11aab36ac32a6971206(originStart);
                    model.CurrentRow().__n1ac391da80c113e4451315f2().GetShade().__n072a7ce88e28870fca60d190(originEnd);
                }
            }
        }

        // This block runs whether or not a pattern was selected, so an origin on its own still
        // updates the shade under format value 5.
        if (patternOrigin != null)
        {
            int originStart = ((SliceNode)(object)patternOrigin).GetStart();
            int originEnd = ((SliceNode)(object)patternOrigin).GetEnd();
            if (model.CurrentRow().__n6f9283af533a70d62741ac2f() == (PixelFormat3)5)
            {
                model.CurrentRow().__n1ac391da80c113e4451315f2().GetShade().__nd3a9e11aab36ac32a6971206(originStart);
                model.CurrentRow().__n1ac391da80c113e4451315f2().GetShade().__n072a7ce88e28870fca60d190(originEnd);
            }
        }

        if (primaryArray != null)
        {
            primaryValues = GetByteValues(primaryArray);
            // The array length must equal the component count for the row's current format; e.g.
            // one value where three are expected throws, with both counts in the message.
            if (primaryValues.Length != LookupTables4.MapForward(model.CurrentRow().__n6f9283af533a70d62741ac2f()))
            {
                string prefix = StringDecoder2.GetString(1581196108);
                num = primaryValues.Length;
                string actualCount = num.ToString();
                string separator = StringDecoder2.GetString(1580210640);
                num = LookupTables4.MapForward(model.CurrentRow().__n6f9283af533a70d62741ac2f());
                throw new ArgumentException(prefix + actualCount + separator + num);
            }

            // When this accessor returns null, a default ColorValue8 is stored on the row, and
            // whatever the accessor then returns is given the row's format before components are
            // written.
            if (model.CurrentRow().__n1ac391da80c113e4451315f2() == null)
            {
                model.CurrentRow().__n686f9566d5ba572c6c311060(new ColorValue8());
                model.CurrentRow().__n1ac391da80c113e4451315f2().SetKind(model.CurrentRow().__n6f9283af533a70d62741ac2f());
            }

            // Components go in order red, green, blue, limited by the array length, so a
            // one-element array sets only red.
            model.CurrentRow().__n1ac391da80c113e4451315f2().SetRed(primaryValues[0]);
            if (primaryValues.Length > 1)
            {
                model.CurrentRow().__n1ac391da80c113e4451315f2().SetGreen(primaryValues[1]);
            }

            if (primaryValues.Length > 2)
            {
                model.CurrentRow().__n1ac391da80c113e4451315f2().SetBlue(primaryValues[2]);
            }
        }

        // Checked last, so a null pen clears any color stored by the steps above.
        if (nullPen != null)
        {
            model.CurrentRow().__n686f9566d5ba572c6c311060(null);
        }
    }

    [SpecialName]
    public override string GetKey()
    {
        return ToHexString(121);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        // Slots are written in a fixed order that puts gray level before RGB, and 121 always
        // follows them.
        WriteAttribute(grayLevel, writer);
        WriteAttribute(rgbColor, writer);
        WriteAttribute(patternSelectId, writer);
        WriteAttribute(patternOrigin, writer);
        WriteAttribute(newDestinationSize, writer);
        WriteAttribute(primaryArray, writer);
        WriteAttribute(primaryDepth, writer);
        WriteAttribute(nullPen, writer);
        writer.WriteByte(121);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        // Each binding lands in the slot for its link; a repeated parameter replaces the earlier
        // binding, and an unrecognised link is dropped.
        if (binding.GetLink() == PclParameter.RGBColor)
        {
            rgbColor = binding;
        }
        else if (binding.GetLink() == PclParameter.GrayLevel)
        {
            grayLevel = binding;
        }
        else if (binding.GetLink() == PclParameter.PatternSelectID)
        {
            patternSelectId = binding;
        }
        else if (binding.GetLink() == PclParameter.PatternOrigin)
        {
            patternOrigin = binding;
        }
        else if (binding.GetLink() == PclParameter.NewDestinationSize)
        {
            newDestinationSize = binding;
        }
        else if (binding.GetLink() == PclParameter.PrimaryArray)
        {
            primaryArray = binding;
        }
        else if (binding.GetLink() == PclParameter.PrimaryDepth)
        {
            primaryDepth = binding;
        }
        else if (binding.GetLink() == PclParameter.NullPen)
        {
            nullPen = binding;
        }
    }

    public NodeBinding2 GetRgbColor()
    {
        return rgbColor;
    }

    public void SetRgbColor(NodeBinding2 value)
    {
        rgbColor = value;
    }

    public NodeBinding2 GetGrayLevel()
    {
        return grayLevel;
    }

    public void SetGrayLevel(NodeBinding2 value)
    {
        grayLevel = value;
    }

    public NodeBinding2 GetPatternSelectId()
    {
        return patternSelectId;
    }

    public void SetPatternSelectId(NodeBinding2 value)
    {
        patternSelectId = value;
    }

    public NodeBinding2 GetPatternOrigin()
    {
        return patternOrigin;
    }

    public void SetPatternOrigin(NodeBinding2 value)
    {
        patternOrigin = value;
    }

    public NodeBinding2 GetNewDestinationSize()
    {
        return newDestinationSize;
    }

    public void SetNewDestinationSize(NodeBinding2 value)
    {
        newDestinationSize = value;
    }

    public NodeBinding2 GetPrimaryArray()
    {
        return primaryArray;
    }

    public void SetPrimaryArray(NodeBinding2 value)
    {
        primaryArray = value;
    }

    public NodeBinding2 GetPrimaryDepth()
    {
        return primaryDepth;
    }

    public void SetPrimaryDepth(NodeBinding2 value)
    {
        primaryDepth = value;
    }

    public NodeBinding2 GetNullPen()
    {
        return nullPen;
    }

    public void SetNullPen(NodeBinding2 value)
    {
        nullPen = value;
    }
}
