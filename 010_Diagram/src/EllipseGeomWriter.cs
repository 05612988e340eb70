using Aspose.Diagram;

/// <summary>
/// Reads the cells of an ellipse row.
/// </summary>
internal sealed class EllipseGeomWriter : ProcessingHandler
{
    /// <summary>
    /// The row whose cells this handler fills; every Send method passes one of this row's cell
    /// objects on to qgd.
    /// </summary>
    private Ellipse ellipse;

    /// <summary>
    /// Initializes a new instance of the <see cref="EllipseGeomWriter"/> class.
    /// </summary>
    /// <param name="ellipse">The ellipse.</param>
    /// <param name="owner">The owner.</param>
    public EllipseGeomWriter(Ellipse ellipse, DisposableBase owner) :
        base(ellipse.__nb8570371d9e171c0af5c0cd1(), owner)
    {
        this.ellipse = ellipse;
    }

    /// <summary>
    /// Reads the cells.
    /// </summary>
    protected override void OnEnd()
    {
        TokenReader rd = new TokenReader();
        rd.ooh(string.Empty);

        // Each cell name is compared against the six letters in turn. A cell matching none of X,
        // Y, A, B, C or D calls no handler, and the loop moves on.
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
        // Each cell constant is paired with the formula constant of the same letter. Keep these
        // six pairs in step with the branches in OnEnd.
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
        // The row's current IX and Del are passed as the second argument, so the values already on
        // the row feed into each read.
        ellipse.IX = qgf().ReadIntAttribute(IXConst.IX, ellipse.IX);
        ellipse.Del = qgf().ReadBoolAttribute(IXConst.DEL, ellipse.Del);
    }

    /// <summary>
    /// Handles event X.
    /// </summary>
    public void SendX()
    {
        qgd(ellipse.X);
    }

    /// <summary>
    /// Handles event Y.
    /// </summary>
    public void SendY()
    {
        qgd(ellipse.Y);
    }

    /// <summary>
    /// Handles event A.
    /// </summary>
    public void SendA()
    {
        qgd(ellipse.A);
    }

    /// <summary>
    /// Handles event B.
    /// </summary>
    public void SendB()
    {
        qgd(ellipse.B);
    }

    /// <summary>
    /// Handles event C.
    /// </summary>
    public void SendC()
    {
        qgd(ellipse.C);
    }

    /// <summary>
    /// Handles event D.
    /// </summary>
    public void SendD()
    {
        qgd(ellipse.D);
    }
}
