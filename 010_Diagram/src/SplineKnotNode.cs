/*
 * Processor for a SplineKnot. OnProcess takes the knot's IX and Del from the source, passing in
 * the current values. OnEnd reads tokens until dst returns false and sends the X, Y and angle
 * tokens to writers that pass the matching knot cell to the base ApplyValue. AddKnotAttributes
 * registers the same three token names as invokers in the options table.
 */
using Aspose.Diagram;

internal sealed class SplineKnotNode : ProcessingHandler
{
    #region fields
    private SplineKnot splineKnot;
    #endregion

    public SplineKnotNode(SplineKnot splineKnot, DisposableBase cntx)
        : base(splineKnot.__nb8570371d9e171c0af5c0cd1(), cntx)
    {
        this.splineKnot = splineKnot;
    }

    protected override void OnEnd()
    {
        TokenReader token = new TokenReader();
        // The token text starts empty before the first read.
        token.ooh(string.Empty);

        // Tokens other than the three known names are skipped.
        while (source.dst(token, StringTable.GetString2(-231419251)))
        {
            if (token.ooh() == StringTable.GetString2(-231420291))
            {
                WriteX();
            }
            else if (token.ooh() == StringTable.GetString2(-231420323))
            {
                WriteY();
            }
            else if (token.ooh() == StringTable.GetString2(-231420797))
            {
                WriteAngle();
            }
        }
    }

    protected void AddKnotAttributes()
    {
        MethodInvoker[] x = new MethodInvoker[1];
        x[0] = new MethodInvoker(this, StringTable.GetString2(-231420299));
        GetOptions().Register(StringTable.GetString2(-231420291), x);
        MethodInvoker[] y = new MethodInvoker[1];
        y[0] = new MethodInvoker(this, StringTable.GetString2(-231420331));
        GetOptions().Register(StringTable.GetString2(-231420323), y);
        MethodInvoker[] a = new MethodInvoker[1];
        a[0] = new MethodInvoker(this, StringTable.GetString2(-231420773));
        GetOptions().Register(StringTable.GetString2(-231420797), a);
    }

    protected override void OnProcess()
    {
        // IX is read before Del; each result replaces the knot's current value, which is also
        // passed in with the attribute name.
        this.splineKnot.IX = GetSource().dsr(StringTable.GetString2(-231419198), this.splineKnot.IX);
        this.splineKnot.Del = GetSource().dsr(StringTable.GetString2(-231419205), this.splineKnot.Del);
    }

    /// <summary>
    /// write x data to output.
    /// </summary>
    public void WriteX()
    {
        ApplyValue(this.splineKnot.X);
    }

    /// <summary>
    /// write y data to output.
    /// </summary>
    public void WriteY()
    {
        ApplyValue(this.splineKnot.Y);
    }

    /// <summary>
    /// write a data to output.
    /// </summary>
    public void WriteAngle()
    {
        ApplyValue(this.splineKnot.A);
    }
}
