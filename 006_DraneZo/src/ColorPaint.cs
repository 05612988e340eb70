/// <summary>
/// When whiteFill is set, CreateColor gives white. When cklk is null it gives black, and otherwise
/// it casts cklk.ezsw() to Color2. In all three cases ckll is applied before the color is returned,
/// and both constructors set gcjz.
/// </summary>
internal sealed class ColorPaint : xtm
{
    internal bool whiteFill;

    public ColorPaint() : base(cli.Standard)
    {
        gcjz = true;
    }

    public ColorPaint(bool a) : base(cli.White)
    {
        whiteFill = a;
        gcjz = true;
    }

    public override Color2 CreateColor()
    {
        Color2 a;
        if (whiteFill)
        {
            a = new Color2(255, 255, 255);
        }
        else if (cklk == null)
        {
            a = new Color2(0, 0, 0);
        }
        else
        {
            a = (Color2)cklk.ezsw();
        }
        a.__nf41a7eb46c9198a97721a925(ckll);
        return a;
    }
}
