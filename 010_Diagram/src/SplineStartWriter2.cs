using Aspose.Diagram;

/// <summary>
/// Reads the cells of a spline start row.
/// </summary>
internal sealed class SplineStartWriter2 : ProcessingHandler
{
    /// <summary>
    /// The spline start row whose cells this handler fills; each Send method hands one of this
    /// row's cell objects to qgd.
    /// </summary>
    private SplineStart splineStart;

    /// <summary>
    /// Initializes a new instance of the <see cref="SplineStartWriter2"/> class.
    /// </summary>
    /// <param name="splineStart">The spline start.</param>
    /// <param name="owner">The owner.</param>
    public SplineStartWriter2(SplineStart splineStart, DisposableBase owner) :
        base(splineStart.__nb8570371d9e171c0af5c0cd1(), owner)
    {
        this.splineStart = splineStart;
    }

    /// <summary>
    /// Reads the cells.
    /// </summary>
    protected override void OnEnd()
    {
        TokenReader rd = new TokenReader();
        rd.ooh(string.Empty);

        // The cell name is tested against the six letters in order. A name matching none of X, Y,
        // A, B, C or D triggers no handler and is passed over.
        while (ReaderHelper.dst(rd, IXConst.CELL))
        {
            if (rd.ooh() == EventConst.EVENT_BEHAVIOR_X)
            {
                SendX();
            }
            else if (rd.ooh() == EventConst.EVENT_BEHAVIOR_Y)
            {
                SendY();
            }
            else if (rd.ooh() == EventConst.EVENT_BEHAVIOR_A)
            {
                SendA();
            }
            else if (rd.ooh() == EventConst.EVENT_BEHAVIOR_B)
            {
                SendB();
            }
            else if (rd.ooh() == EventConst.EVENT_BEHAVIOR_C)
            {
                SendC();
            }
            else if (rd.ooh() == EventConst.EVENT_BEHAVIOR_D)
            {
                SendD();
            }
        }
    }

    /// <summary>
    /// Registers the handlers.
    /// </summary>
    protected void BindHandlers()
    {
        // Every cell constant goes with the formula constant of its own letter. These six pairs
        // must stay in step with the six branches in OnEnd.
        qgd().Register(EventConst.EVENT_BEHAVIOR_X, new MethodInvoker[] { new MethodInvoker(this, EventConst.EVENT_BEHAVIOR_X_FORMULA) });
        qgd().Register(EventConst.EVENT_BEHAVIOR_Y, new MethodInvoker[] { new MethodInvoker(this, EventConst.EVENT_BEHAVIOR_Y_FORMULA) });
        qgd().Register(EventConst.EVENT_BEHAVIOR_A, new MethodInvoker[] { new MethodInvoker(this, EventConst.EVENT_BEHAVIOR_A_FORMULA) });
        qgd().Register(EventConst.EVENT_BEHAVIOR_B, new MethodInvoker[] { new MethodInvoker(this, EventConst.EVENT_BEHAVIOR_B_FORMULA) });
        qgd().Register(EventConst.EVENT_BEHAVIOR_C, new MethodInvoker[] { new MethodInvoker(this, EventConst.EVENT_BEHAVIOR_C_FORMULA) });
        qgd().Register(EventConst.EVENT_BEHAVIOR_D, new MethodInvoker[] { new MethodInvoker(this, EventConst.EVENT_BEHAVIOR_D_FORMULA) });
    }

    /// <summary>
    /// Reads the attributes.
    /// </summary>
    protected override void BindSettings()
    {
        // The row's current IX and Del go in as the second argument, so the existing values on the
        // spline start feed into each read.
        splineStart.IX = qgf().ReadIntAttribute(IXConst.IX, splineStart.IX);
        splineStart.Del = qgf().ReadBoolAttribute(IXConst.DEL, splineStart.Del);
    }

    /// <summary>
    /// Handles event X.
    /// </summary>
    public void SendX()
    {
        qgd(splineStart.X);
    }

    /// <summary>
    /// Handles event Y.
    /// </summary>
    public void SendY()
    {
        qgd(splineStart.Y);
    }

    /// <summary>
    /// Handles event A.
    /// </summary>
    public void SendA()
    {
        qgd(splineStart.A);
    }

    /// <summary>
    /// Handles event B.
    /// </summary>
    public void SendB()
    {
        qgd(splineStart.B);
    }

    /// <summary>
    /// Handles event C.
    /// </summary>
    public void SendC()
    {
        qgd(splineStart.C);
    }

    /// <summary>
    /// Handles event D.
    /// </summary>
    public void SendD()
    {
        qgd(splineStart.D);
    }
}
