using Aspose.Diagram;

/// <summary>
/// Handler for Ellipse element.
/// </summary>
internal sealed class EllipseShapeBinder : ElementBase
{
    // the active Ellipse object
    private Ellipse ellipseCell;

    /// <summary>
    /// constructs a new instance.
    /// </summary>
    /// <param name="ellipseCell">The ellipse.</param>
    /// <param name="context">The element reader context.</param>
    public EllipseShapeBinder(Ellipse ellipseCell, DisposableBase2 context)
        : base(ellipseCell.__nb8570371d9e171c0af5c0cd1(), context)
    {
        this.ellipseCell = ellipseCell;
    }

    /// <summary>
    /// Setup and register element handlers
    /// </summary>
    protected override void CreateBindings()
    {
        // Each cell name gets two handlers, one for the plain form and one for the named form.
        abar().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)), new MethodInvoker(this, StringTable.GetString2(-231420343)) });

        abar().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)), new MethodInvoker(this, StringTable.GetString2(-231420375)) });

        abar().Register(StringTable.GetString2(-231420797), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420773)), new MethodInvoker(this, StringTable.GetString2(-231421073)) });

        abar().Register(StringTable.GetString2(-231412290), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451084)), new MethodInvoker(this, StringTable.GetString2(-231451120)) });

        abar().Register(StringTable.GetString2(-231422198), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451128)), new MethodInvoker(this, StringTable.GetString2(-231450908)) });

        abar().Register(StringTable.GetString2(-231421462), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451108)), new MethodInvoker(this, StringTable.GetString2(-231450888)) });
    }

    protected override void ProcessEvents()
    {
        TokenReader elementName = new TokenReader();
        // Reads child elements until the closing element named by this string is reached.
        while (abap().eyo(elementName, StringTable.GetString2(-231451098)))
        {
            string _local;
            _local = elementName.ooh();
            // A null name is skipped, and unknown cell names are ignored.
            if (_local != null)
            {
                if (_local == StringTable.GetString2(-231420291))
                {
                    ApplyX();
                }
                else if (_local == StringTable.GetString2(-231420323))
                {
                    ApplyY();
                }
                else if (_local == StringTable.GetString2(-231420797))
                {
                    ApplyA();
                }
                else if (_local == StringTable.GetString2(-231412290))
                {
                    ApplyB();
                }
                else if (_local == StringTable.GetString2(-231422198))
                {
                    ApplyC();
                }
                else if (_local == StringTable.GetString2(-231421462))
                {
                    ApplyD();
                }
            }
        }
    }

    protected override void BindHandlers()
    {
        ApplyXWithName(StringTable.GetString2(-231420291));
        ApplyYWithName(StringTable.GetString2(-231420323));
        ApplyAWithName(StringTable.GetString2(-231420797));
        ApplyBWithName(StringTable.GetString2(-231412290));
        ApplyCWithName(StringTable.GetString2(-231422198));
        ApplyDWithName(StringTable.GetString2(-231421462));
    }

    protected override void ReadFromSource()
    {
        // process IX attribute
        this.ellipseCell.IX = (int)abap().eyo(StringTable.GetString2(-231419198), this.ellipseCell.IX);
        // process Del attribute
        this.ellipseCell.Del = (bool)abap().eyo(StringTable.GetString2(-231419205), this.ellipseCell.Del);
    }

    /// <summary>
    /// Writes the same two attributes that ReadFromSource reads, so the two must be changed
    /// together.
    /// </summary>
    protected override void WriteToTarget()
    {
        // process IX attribute
        abaq().snw(StringTable.GetString2(-231419198), this.ellipseCell.IX);
        // process Del attribute
        abaq().snw(StringTable.GetString2(-231419205), this.ellipseCell.Del);
    }

    /// <summary>
    /// Handler for the X cell.
    /// </summary>
    public void ApplyX()
    {
        // The plain handlers read or write the cell value of the current element.
        this.fuq(this.ellipseCell.X);
    }

    /// <summary>
    /// Handler for the Y cell.
    /// </summary>
    public void ApplyY()
    {
        this.fuq(this.ellipseCell.Y);
    }

    /// <summary>
    /// Handler for the A cell.
    /// </summary>
    public void ApplyA()
    {
        this.fuq(this.ellipseCell.A);
    }

    /// <summary>
    /// Handler for the B cell.
    /// </summary>
    public void ApplyB()
    {
        this.fuq(this.ellipseCell.B);
    }

    /// <summary>
    /// Handler for the C cell.
    /// </summary>
    public void ApplyC()
    {
        this.fuq(this.ellipseCell.C);
    }

    /// <summary>
    /// Handler for the D cell.
    /// </summary>
    public void ApplyD()
    {
        this.fuq(this.ellipseCell.D);
    }

    /// <summary>
    /// Handler for the X cell.
    /// </summary>
    /// <param name="_name"></param>
    public void ApplyXWithName(string _name)
    {
        // The named handlers bind the cell to the given element name instead of the current one.
        this.fuq(_name, this.ellipseCell.X);
    }

    /// <summary>
    /// Handler for the Y cell.
    /// </summary>
    /// <param name="_name"></param>
    public void ApplyYWithName(string _name)
    {
        this.fuq(_name, this.ellipseCell.Y);
    }

    /// <summary>
    /// Handler for the A cell.
    /// </summary>
    /// <param name="_name"></param>
    public void ApplyAWithName(string _name)
    {
        this.fuq(_name, this.ellipseCell.A);
    }

    /// <summary>
    /// Handler for the B cell.
    /// </summary>
    /// <param name="_name"></param>
    public void ApplyBWithName(string _name)
    {
        this.fuq(_name, this.ellipseCell.B);
    }

    /// <summary>
    /// Handler for the C cell.
    /// </summary>
    /// <param name="_name"></param>
    public void ApplyCWithName(string _name)
    {
        this.fuq(_name, this.ellipseCell.C);
    }

    /// <summary>
    /// Handler for the D cell.
    /// </summary>
    /// <param name="_name"></param>
    public void ApplyDWithName(string _name)
    {
        this.fuq(_name, this.ellipseCell.D);
    }
}
