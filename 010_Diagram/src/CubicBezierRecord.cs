/// <summary>
/// Fills a relative cubic Bezier row section in the wrapped RelCubBezTo object from parsed source
/// data. OnProcess copies the row's IX and Del attributes first. OnEnd then walks the nested cells
/// and sends each one named X, Y, A, B, C or D to its matching Process method. Each Process method
/// passes that cell of the section to ApplyValue. Cells with any other name are skipped.
/// </summary>
internal sealed class CubicBezierRecord : ProcessingHandler
{
    private Aspose.Diagram.RelCubBezTo bezier;
    /// <summary>
    /// The section is kept so that each Process method writes into the cell objects of this same
    /// instance.
    /// </summary>
    public CubicBezierRecord(Aspose.Diagram.RelCubBezTo section, DisposableBase cellParser) : base(section.__nb8570371d9e171c0af5c0cd1(), cellParser)
    {
        this.bezier = section;
    }

    override protected void OnEnd()
    {
        // The tokenizer starts with an empty name, so nothing matches until source.dst has loaded
        // the next cell.
        TokenReader iCellTokenizer = new TokenReader();
        iCellTokenizer.ooh(string.Empty);
        // Repeats while dst returns true for "Row". Each pass compares the current name against
        // the six cell names, and the first match runs its handler.
        while (source.dst(iCellTokenizer, "Row"))
        {
            if (iCellTokenizer.ooh() == "X")
            {
                ProcessX();
            }
            else if (iCellTokenizer.ooh() == "Y")
            {
                ProcessY();
            }
            else if (iCellTokenizer.ooh() == "A")
            {
                ProcessA();
            }
            else if (iCellTokenizer.ooh() == "B")
            {
                ProcessB();
            }
            else if (iCellTokenizer.ooh() == "C")
            {
                ProcessC();
            }
            else if (iCellTokenizer.ooh() == "D")
            {
                ProcessD();
            }
        }
    }

    /// <summary>
    /// Registers the cellHandler to the registrar.
    /// </summary>
    protected void RegisterHandlers()
    {
        // Binds each of the six cell names to a MethodInvoker, which is built from this object and
        // a method name string.
        this.GetOptions().Register("X", new MethodInvoker[] { new MethodInvoker(this, "param_x") });
        this.GetOptions().Register("Y", new MethodInvoker[] { new MethodInvoker(this, "param_y") });
        this.GetOptions().Register("A", new MethodInvoker[] { new MethodInvoker(this, "param_a") });
        this.GetOptions().Register("B", new MethodInvoker[] { new MethodInvoker(this, "param_b") });
        this.GetOptions().Register("C", new MethodInvoker[] { new MethodInvoker(this, "param_c") });
        this.GetOptions().Register("D", new MethodInvoker[] { new MethodInvoker(this, "param_d") });
    }

    override protected void OnProcess()
    {
        // Passes each field's current value as the second argument, and the returned value
        // replaces the field.
        bezier.IX = this.GetSource().dsr("IX", bezier.IX);
        bezier.Del = this.GetSource().dsr("Del", bezier.Del);
    }
    /// <summary>
    /// Exports the x element.
    /// </summary>
    public void ProcessX()
    {
        this.ApplyValue(bezier.X);
    }
    /// <summary>
    /// Exports the y element.
    /// </summary>
    public void ProcessY()
    {
        this.ApplyValue(bezier.Y);
    }
    /// <summary>
    /// Exports the A element.
    /// </summary>
    public void ProcessA()
    {
        this.ApplyValue(bezier.A);
    }
    /// <summary>
    /// Exports the B element.
    /// </summary>
    public void ProcessB()
    {
        this.ApplyValue(bezier.B);
    }
    /// <summary>
    /// Exports the C element.
    /// </summary>
    public void ProcessC()
    {
        this.ApplyValue(bezier.C);
    }
    /// <summary>
    /// Exports the d element.
    /// </summary>
    public void ProcessD()
    {
        this.ApplyValue(bezier.D);
    }
}
