/// <summary>
/// Indexed color table of up to 256 nullable colors whose missing entries are computed on demand.
/// GetFloatComponents accepts indices 0 to 255 and returns a stored color if present. Otherwise
/// ComputeColor builds a tint program once from copies of the base components, runs it with the
/// index pushed, and converts the popped values to RGB. Each computed color is written back, so
/// later lookups skip the program, and Build's copy shares the same array, components and program.
/// </summary>
internal sealed class ColorRamp : ColorSpace4 {
    private int highValue;
    private System.Nullable<System.Drawing.Color>[] colors;
    private ArrayNode tintProgram;

    /// <summary>
    /// Every source color is wrapped, so all entries up to the source length count as present.
    /// </summary>
    internal ColorRamp(ColorSpace3 space, int high, System.Drawing.Color[] source) : base(space) {
        highValue = high;
        colors = new System.Nullable<System.Drawing.Color>[source.Length];
        for (int i = 0; i < source.Length; i++)
            colors[i] = new System.Nullable<System.Drawing.Color>(source[i]);
    }

    public ColorRamp(ColorSpace3 space, int high, System.Nullable<System.Drawing.Color>[] source) : base(space) {
        highValue = high;
        colors = source;
    }

    /// <summary>
    /// Leaves the color array null, so GetFloatComponents lookups go through ComputeColor, which
    /// allocates it.
    /// </summary>
    internal ColorRamp(ColorSpace3 space, int high, ArrayNode componentNodes, int count) : base(space, componentNodes, count) {
        highValue = high;
    }

    /// <summary>
    /// Nullable.Value throws InvalidOperationException for an entry not yet stored or computed.
    /// </summary>
    public System.Drawing.Color GetColor(int index) {
        return colors[index].Value;
    }

    public float[] GetFloatComponents(int index, ExecutionContext context) {
        if (index < 0 || index > 255) {
            throw new System.ArgumentException(@"value must be in the range [0 .. 255]");
        }

        if (colors != null && index < colors.Length && colors[index].HasValue) {
            return ColorMath2.ColorToFloats(colors[index].Value);
        } else {
            return ColorMath2.ColorToFloats(ComputeColor(index, context));
        }
    }

    private System.Drawing.Color ComputeColor(int index, ExecutionContext context)
    {
        if (components == null)
            throw new System.Exception("Color shade is NULL");
        // Growing to 256 lets the result be stored at any index 0 to 255, e.g. index 200 when only
        // 16 colors were given.
        if (colors == null || colors.Length < 256)
            System.Array.Resize(ref colors, 256);
        if (tintProgram == null) {
            tintProgram = new ArrayNode(components.Count() + 1, context.GetOwner());
            tintProgram.Disable();
            for (int i = 0; i < components.Count(); i++) {
                ProtocolMessage source = components.GetElement(i);
                ProtocolMessage copy = null;
                if (source is IColumnLayout)
                    copy = ((IColumnLayout)source).CreateLayout(false);
                else
                    copy = source.CloneMessage();
                tintProgram.SetElement(i, copy);
            }

            // The program holds one slot per component plus this trailing descriptor, so it has
            // Count() + 1 elements.
            tintProgram.SetElement(components.Count(), new DefaultDescriptor2());
        }

        if (vectorCache == null)
            vectorCache = new VectorCache(1, componentCount);
        float[] rgb = new float[3];
        if (vectorCache.TryGet(new float[] { index }, rgb) == false) {
            context.Push(new NumericValue5((double)index));
            context.ExecuteAction(tintProgram);
            float[] values = new float[componentCount];
            // Values are popped last component first, so values[0] ends up holding the first
            // component.
            for (int i = componentCount - 1; i > -1; i--) {
                values[i] = context.Pop().ToSingle();
            }

            rgb = ColorMath2.ToDeviceComponents(values, GetSpaceType().ToString());
        }

        System.Drawing.Color color = ColorMath2.FromFloatRgb(rgb[0], rgb[1], rgb[2]);
        colors[index] = new System.Nullable<System.Drawing.Color>(color);
        return color;
    }

    public override object Build() {
        ColorRamp copy = new ColorRamp(colorSpaceKind, highValue, colors);
        copy.components = components;
        copy.componentCount = componentCount;
        copy.tintProgram = tintProgram;
        object result = copy;
        return result;
    }
}
