/// <summary>
/// Aspect-ratio condition: the constructor takes the first and third items of a value list as width
/// and height ratios, and Evaluate checks, with exact float equality, that their quotient equals
/// media width over height, both converted to TagKind.Option15 units.
/// </summary>
internal sealed class AspectRatioRule : CssElementBase
{
    private float widthRatio;
    private float heightRatio;

    public AspectRatioRule(string text, CssValue3 objs) : base(text, objs)
    {
        CssValueList lBt = objs as CssValueList;
        if (lBt != null)
        {
            widthRatio = ((CssPrimitiveValue)lBt[0]).GetFloatValue(1);
            heightRatio = ((CssPrimitiveValue)lBt[2]).GetFloatValue(1);
        }
    }

    public override bool Evaluate(ValueContext ee)
    {
        return widthRatio / heightRatio == (float)ee.GetMedia().GetWidth().ConvertTo(TagKind.Option15) / (float)ee.GetMedia().GetHeight().ConvertTo(TagKind.Option15);
    }
}
