/// <summary>
/// Holds a graphics style's transform, fill brush, line width, dash pattern and opacity, writes all
/// but the opacity to a Command in a fixed order, and copies itself field by field; the fill starts
/// transparent and the line width at zero.
/// </summary>
internal sealed class GraphicsStyle : StyleBase2
{
    private Matrix2 transform;

    private ColorBrush fillBrush = new ColorBrush(System.Drawing.Color.Transparent);

    private LineWidthSetting lineWidth = new LineWidthSetting(0);

    private NamedNode dashPattern;

    private int opacity;
    internal GraphicsStyle()
        : base(ContentKind.Graphics)
    {
    }

    internal Matrix2 GetTransform()
    {
        return this.transform;
    }

    internal void SetTransform(Matrix2 value)
    {
        this.transform = value;
    }

    internal ColorBrush GetFillBrush()
    {
        return this.fillBrush;
    }

    internal void SetFillBrush(ColorBrush value)
    {
        this.fillBrush = value;
    }

    internal LineWidthSetting GetLineWidth()
    {
        return this.lineWidth;
    }

    internal void SetLineWidth(LineWidthSetting value)
    {
        this.lineWidth = value;
    }

    internal NamedNode GetDashPattern()
    {
        return this.dashPattern;
    }

    internal void SetDashPattern(NamedNode value)
    {
        this.dashPattern = value;
    }

    internal int GetOpacity()
    {
        return this.opacity;
    }

    internal void SetOpacity(int value)
    {
        this.opacity = value;
    }

    /// <summary>
    /// Writes the OperatorCodes.bkbn code as a '*' character and any other code through cmxa, then
    /// returns the same command so calls can chain.
    /// </summary>
    private Command WriteOperand(Command command, int code)
    {
        if (code == OperatorCodes.bkbn)
        {
            command.cmwk('*');
            return command;
        }
        else
        {
            command.cmxa(code);
            return command;
        }
    }

    /// <summary>
    /// Order written: '(', transform bkbp, '+', transform bkbq, a table string, transform bkbo, a
    /// table string, the fill brush, a table string, the line width, a space and the dash pattern.
    /// </summary>
    internal override void WriteTo(Command command)
    {
        command.cmwk('(');
        this.WriteOperand(command, transform.bkbp).cmwk('+');
        this.WriteOperand(command, transform.bkbq).cmwl(StringTable.bcuv(517043318));
        this.WriteOperand(command, transform.bkbo);
        command.cmwl(StringTable.bcuv(517042705));
        this.fillBrush.Execute(command, false);
        command.cmwl(StringTable.bcuv(517042788));
        this.lineWidth.Execute(command, false);
        command.cmwk(' ');
        this.dashPattern.Execute(command, true);
    }

    /// <summary>
    /// Plain field assignment, so any reference-type values are shared between this style and the
    /// copy.
    /// </summary>
    internal override IStyleCopy __nd5649dcea597cd3d2ac55f54()
    {
        var obj = new GraphicsStyle();
        obj.transform = this.transform;
        obj.fillBrush = this.fillBrush;
        obj.lineWidth = this.lineWidth;
        obj.dashPattern = this.dashPattern;
        obj.opacity = this.opacity;
        return obj;
    }
}
