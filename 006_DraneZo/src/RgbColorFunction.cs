/// <summary>
/// Evaluates a colour function that takes red, green and blue in 0..255 plus a colour-space name as
/// its fourth argument. It resolves that name against the scope's colour-space table, then passes a
/// description string to ThemeColor.Create; the string holds the normalised components, the space
/// name and its label. With no table and a non-standard name, it hands the first three arguments to
/// FormulaFunctionSeven instead.
/// </summary>
internal sealed class RgbColorFunction : ExpressionBase
{
    public override int GetOperatorCode()
    {
        return -4;
    }

    public override IMeasurable CreateColorMapper()
    {
        return new ConstantRangeMap();
    }

    /// <summary>
    /// Needs at least four arguments, since args[3] is read first. A table entry or a standard name
    /// lets evaluation continue, while a table lacking a non-standard name raises an
    /// EvaluationException tied to the context.
    /// </summary>
    public override IBlendResult EvaluateRgb(IBlendResult[] args, RenderContext5 context)
    {
        string spaceName = args[3].GetName();
        ColorSpaceTable table = context.GetScope() != null ? context.GetScope().GetResources().GetColorSpaces() : null;
        ConfigEntry entry = null;
        IBlendResult[] rgbArgs;

        if (table == null)
        {
            if (!ColorSpaceNames.IsStandard(spaceName))
            {
                IBlendResult[] buffer = new IBlendResult[3];
                rgbArgs = buffer;
                System.Array.Copy(args, 0, rgbArgs, 0, 3);
                return new FormulaFunctionSeven().EvaluateRgb(rgbArgs, context);
            }
        }
        else
        {
            entry = table.Find(spaceName);
            if (entry == null && !ColorSpaceNames.IsStandard(spaceName))
            {
                EvaluationException exception = new EvaluationException(StringTable5.Lookup(-844172932) + spaceName + StringTable5.Lookup(-843838478));
                exception.SetContext(context);
                throw exception;
            }
        }

        // The label stays empty whenever no table entry was found, which includes standard names.
        string label = entry != null ? entry.GetLabel() : string.Empty;
        float red = 0f;
        float green = 0f;
        float blue = 0f;
        red = (float)args[0].ToNumber();
        green = (float)args[1].ToNumber();
        blue = (float)args[2].ToNumber();
        // The bounds are inclusive: 0 and 255 pass, while -1 or 255.5 throw. Each value is then
        // divided by 255, so 51 becomes 0.2.
        if (red < 0f || red > 255f || green < 0f || green > 255f || blue < 0f || blue > 255f)
        {
            throw new EvaluationException(StringTable5.Lookup(-843838564));
        }

        var stringBuilder = new System.Text.StringBuilder(StringTable5.Lookup(-843836299));
        stringBuilder.Append(red / 255f);
        stringBuilder.Append(',').Append(green / 255f);
        stringBuilder.Append(',').Append(blue / 255f);
        // Index 3 becomes two fields, the space name and its label, so four arguments give five
        // comma-separated fields; arguments from index 4 on are appended by their string form.
        for (int i = 3; i < args.Length; i++)
        {
            if (i == 3)
            {
                stringBuilder.Append(',').Append(spaceName);
                stringBuilder.Append(',').Append(label);
            }
            else
            {
                stringBuilder.Append(',').Append(args[i]);
            }
        }

        stringBuilder.Append(')');
        return ThemeColor.Create(context.GetPageInfo(), stringBuilder.ToString());
    }

    private sealed class ConstantRangeMap : IMeasurable
    {
        public int Measure(LengthValue2 value) => 0;
        public double Ratio() => 255.0;
        public int Width() => 0;
    }
}
