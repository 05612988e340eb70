/*
 * Describes a color space by name, alternate space, lookup function and component counts, and
 * converts component values into a space the rest of the code can use. SetupComponents must run
 * before ConvertValues, since it sets OutputComponentCount and sizes the two scratch buffers.
 * Values already in one of the supported spaces come back unchanged; for the two other accepted
 * spaces, each color is run through LookupTable on the execution context's stack, and VectorCache
 * skips repeated inputs. Subclasses supply the brush creation.
 */
using System;

internal abstract class ColorSpaceBase2
{
    protected string ColorSpace;
    protected string AlternateSpace;
    /// <summary>
    /// Set by ConvertValues to the space its returned values are in: ColorSpace on pass-through,
    /// AlternateSpace after conversion.
    /// </summary>
    protected string ActiveSpace;
    protected ArrayNode LookupTable;
    protected string ProfileName;
    protected float[] RangeMinimums;
    protected float[] ReferenceValues;
    protected int ComponentCount;
    /// <summary>
    /// Scratch space for one color's inputs; sized by SetupComponents and reused for every color in
    /// ConvertValues.
    /// </summary>
    protected float[] InputBuffer;
    protected int OutputComponentCount;
    protected float[] OutputBuffer;
    protected bool Enabled = false;
    public abstract System.Drawing.TextureBrush CreateBrush(System.Drawing.RectangleF bounds, bool fill, ExecutionContext context, float alpha);
    public abstract System.Drawing.TextureBrush CreateBrush(System.Drawing.RectangleF bounds, bool fill, float alpha, ExecutionContext context);
    internal ColorSpaceBase2()
    {
    }
    public string GetColorSpace()
    {
        return this.ColorSpace;
    }
    public void SetColorSpace(string value)
    {
        this.ColorSpace = value;
    }
    public string GetProfileName()
    {
        return this.ProfileName;
    }
    public void SetProfileName(string value)
    {
        this.ProfileName = value;
    }
    public string GetAlternateSpace()
    {
        return this.AlternateSpace;
    }
    public void SetAlternateSpace(string value)
    {
        this.AlternateSpace = value;
    }
    public ArrayNode GetLookupTable()
    {
        return this.LookupTable;
    }
    public void SetLookupTable(ArrayNode value)
    {
        this.LookupTable = value;
    }
    public float[] GetRangeMinimums()
    {
        return this.RangeMinimums;
    }
    public void SetRangeMinimums(float[] value)
    {
        this.RangeMinimums = value;
    }
    public int GetComponentCount()
    {
        return this.ComponentCount;
    }
    public void SetComponentCount(int value)
    {
        this.ComponentCount = value;
    }
    public float[] GetReferenceValues()
    {
        return this.ReferenceValues;
    }
    public void SetReferenceValues(PayloadNode2 value)
    {
        // Stores the array from ToFloatArray rather than the node itself.
        this.ReferenceValues = value.ToFloatArray();
    }
    public bool IsEnabled()
    {
        return this.Enabled;
    }
    public void SetEnabled(SerializableFlag value)
    {
        Enabled = value.GetEnabled();
    }
    /// <summary>
    /// ColorSpace must be set first, because a null name fails at the first Equals call. For the
    /// two accepted non-supported spaces, only OutputComponentCount comes from the alternate, and
    /// ComponentCount keeps whatever SetComponentCount set. Any other space, or an unsupported
    /// alternate, throws before the buffers are made.
    /// </summary>
    protected internal void SetupComponents()
    {
        if (IsSupportedSpace())
        {
            ComponentCount = ColorMath2.ParseCategory(this.ColorSpace);
            OutputComponentCount = ComponentCount;
        }
        else
        {
            if (this.ColorSpace.Equals(StringDecoder2.DecodeString(1580233922))||this.ColorSpace.Equals(StringDecoder2.DecodeString(1580233936))) 
            {
                if (IsSupportedSpace(this.AlternateSpace))
                {
                    OutputComponentCount = ColorMath2.ParseCategory(AlternateSpace);
                }
                else
                {
                    throw new Exception(StringDecoder2.DecodeString(1580233955) + AlternateSpace + StringDecoder2.DecodeString(1580233877));
                }
            }
            else
            {
                throw new Exception(StringDecoder2.DecodeString(1580233918) + this.ColorSpace + StringDecoder2.DecodeString(1580233877));
            }
        }
        InputBuffer = new float[ComponentCount];
        OutputBuffer = new float[OutputComponentCount];
    }
    public bool IsSupportedSpace()
    {
        return IsSupportedSpace(this.ColorSpace);
    }
    private static bool IsSupportedSpace(string space)
    {
        return space.Equals(StringDecoder2.DecodeString(1580633129))||space.Equals(StringDecoder2.DecodeString(1580633118))||space.Equals(StringDecoder2.DecodeString(1580633103))? true : false;
    }
    protected float[] ConvertValues(float[] values, ExecutionContext context)
    {
        if (this.IsSupportedSpace())
        {
            this.ActiveSpace = this.ColorSpace;
            return values;
        }
        this.ActiveSpace = this.AlternateSpace;
        if (this.LookupTable == null)
        {
            throw new Exception(this.ColorSpace + StringDecoder2.DecodeString(1580234588));
        }
        // Integer division drops a trailing partial color: 7 values with 3 components give 2
        // colors, and the seventh value is ignored.
        int colorCount = values.Length / this.ComponentCount;
        float[] converted = new float[colorCount * this.OutputComponentCount];
        // Copies the lookup table into an array one slot longer and puts a DefaultDescriptor2 in
        // the last slot; the stored LookupTable itself is left as it was.
        ArrayNode function = new ArrayNode(this.LookupTable.Count() + 1, this.LookupTable.IsEmpty());
        function.Disable();
        for (int index = 0; index < this.LookupTable.Count(); index++)
        {
            function.SetElement(index, this.LookupTable.GetElement(index));
        }
        function.SetElement(this.LookupTable.Count(), new DefaultDescriptor2());
        VectorCache cache = new VectorCache(this.ComponentCount, this.OutputComponentCount);
        for (int color = 0; color < colorCount; color++)
        {
            // Cleared so that a cache probe never sees the previous color's values.
            Array.Clear(this.InputBuffer, 0, this.InputBuffer.Length);
            Array.Clear(this.OutputBuffer, 0, this.OutputBuffer.Length);
            for (int input = 0; input < this.ComponentCount; input++)
            {
                this.InputBuffer[input] = values[color * this.ComponentCount + input];
            }
            if (!cache.TryGet(this.InputBuffer, this.OutputBuffer))
            {
                for (int input = 0; input < this.ComponentCount; input++)
                {
                    context.Push(new NumericValue5(this.InputBuffer[input]));
                }
                // With more than one input, one zero per output is pushed above the inputs; the
                // pops below take the outputs and then discard as many values as there were
                // inputs, returning the stack to its starting depth.
                if (this.ComponentCount > 1)
                {
                    for (int output = 0; output < this.OutputComponentCount; output++)
                    {
                        context.Push(new NumericValue5(0));
                    }
                }
                context.ExecuteAction(function);
                // Outputs come off the stack last first, so for three outputs the pops fill slots
                // 2, 1 and 0.
                for (int output = this.OutputComponentCount - 1; output > -1; output--)
                {
                    float component = (float)context.Pop().ToSingle();
                    converted[color * this.OutputComponentCount + output] = component;
                    this.OutputBuffer[output] = component;
                }
                if (this.ComponentCount > 1)
                {
                    for (int input = 0; input < this.ComponentCount; input++)
                    {
                        context.Pop().ToSingle();
                    }
                }
                // Stores the result for this input so that a later equal color takes the cached
                // branch.
                cache.Store(this.InputBuffer, this.OutputBuffer);
            }
            else
            {
                // On a hit, whatever OutputBuffer holds after TryGet is copied into this color's
                // slots.
                for (int output = 0; output < this.OutputComponentCount; output++)
                {
                    converted[color * this.OutputComponentCount + output] = this.OutputBuffer[output];
                }
            }
        }
        return converted;
    }
}
