/// <summary>
/// CMYK color stored as an array of four numeric components.
/// </summary>
internal sealed class CmykColor : PdfArray2, IRectangleNode
{
    #region Constructors

    /// <summary>
    /// Builds the array with four entries from PdfObjectFactory.fpxx(0), in the order cyan,
    /// magenta, yellow, black, so indices 0 to 3 exist before any property is used.
    /// </summary>
    internal CmykColor(INodeContainer container)
        : base(container)
    {
        AppendRange(new PdfObject[] { PdfObjectFactory.fpxx(0), PdfObjectFactory.fpxx(0), PdfObjectFactory.fpxx(0), PdfObjectFactory.fpxx(0) });
    }

    /// <summary>
    /// Runs the parameterless constructor first so the four entries exist, then writes each value
    /// through the setters; values are stored as given, with no range check.
    /// </summary>
    internal CmykColor(INodeContainer container, double cyan, double magenta, double yellow, double black)
        : this(container)
    {
        this.Cyan = cyan;
        this.Magenta = magenta;
        this.Yellow = yellow;
        this.Black = black;
    }

    #endregion
    #region Public properties

    public double Cyan
    {
        get { return base[0].__n7cd3014c58b48086f2484ecf().GetDouble(); }
        set { this[0].__n7cd3014c58b48086f2484ecf().SetDouble(value); }
    }

    public double Magenta
    {
        get
        {
            // When entry 1 passes the __n5a785295b18b9d9dc573f12f check, the value comes from the
            // first element of the snapshot from __n11a3872c28fcfe6b207b95d2; otherwise entry 1 is
            // read directly. The setter always writes directly.
            if (this[1].__n5a785295b18b9d9dc573f12f())
                return this[1].__n11a3872c28fcfe6b207b95d2().Snapshot()[0].__n7cd3014c58b48086f2484ecf().GetDouble();
            else
                return this[1].__n7cd3014c58b48086f2484ecf().GetDouble();
        }
        set { this[1].__n7cd3014c58b48086f2484ecf().SetDouble(value); }
    }

    public double Yellow
    {
        get { return base[2].__n7cd3014c58b48086f2484ecf().GetDouble(); }
        set { this[2].__n7cd3014c58b48086f2484ecf().SetDouble(value); }
    }

    public double Black
    {
        get { return base[3].__n7cd3014c58b48086f2484ecf().GetDouble(); }
        set { this[3].__n7cd3014c58b48086f2484ecf().SetDouble(value); }
    }
    #endregion
}
