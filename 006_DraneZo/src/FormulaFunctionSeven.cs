/// <summary>
/// Three-argument formula function that builds a theme color from the parser's page info and a
/// string joining its three parameters, with one table string between them and two others around
/// them. Its descriptor reports width 0, ratio 255 and measure 0.
/// </summary>
internal sealed class FormulaFunctionSeven : ExpressionBase
{
    public override int ArgumentCount()
    {
        return 3;
    }

    public override IMeasurable CreateDescriptor()
    {
        return new FormulaFunctionSeven.ConcatDescriptor();
    }

    public override IBlendResult BuildFunction(IBlendResult[] arrayOfParameters, RenderContext5 commandParser)
    {
        // Indexes 0 to 2 are read directly, so an array shorter than three throws; each parameter
        // enters the string through its ToString.
        return ThemeColor.Create(commandParser.GetPageInfo(), StringTable5.Lookup(-844699998) + arrayOfParameters[0] + StringTable5.Lookup(-844753871) + arrayOfParameters[1] + StringTable5.Lookup(-844753871) + arrayOfParameters[2] + StringTable5.Lookup(-844758521));
    }

    internal sealed class ConcatDescriptor : IMeasurable
    {
        public int Width()
        {
            return 0;
        }

        public double Ratio()
        {
            return 255.0;
        }

        public int Measure(LengthValue2 length)
        {
            return 0;
        }
    }
}
