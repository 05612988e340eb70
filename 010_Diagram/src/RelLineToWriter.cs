/*
 * Reads values into a RelLineTo. ReadAttributes sets its IX and Del. OnEnd walks a TokenReader and
 * sends each of two token names to EmitX or EmitY, which hand the X or Y field to qgd.
 */
using Aspose.Diagram;

sealed class RelLineToWriter : ProcessingHandler
{
    private RelLineTo relLineTo;

    public RelLineToWriter(RelLineTo relLineTo, DisposableBase owner)
        : base(relLineTo.__nb8570371d9e171c0af5c0cd1(), owner)
    {
        this.relLineTo = relLineTo;
    }

    protected override void OnEnd()
    {
        TokenReader baseReader = new TokenReader();
        baseReader.ooh(string.Empty);
        while (ReaderHelper.dst(baseReader, StringTable.GetString2(-231419251)))
        {
            if (baseReader.ooh() == StringTable.GetString2(-231420291))
            {
                this.EmitX();
            }
            else if (baseReader.ooh() == StringTable.GetString2(-231420323))
            {
                this.EmitY();
            }
        }
    }

    protected void BindHandlers()
    {
        // Binds the same two names that OnEnd checks to MethodInvoker entries.
        this.qgd().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
        this.qgd().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
    }

    protected override void ReadAttributes()
    {
        // The object's current IX and Del are passed as dsr's second argument.
        this.relLineTo.IX = this.qgf().dsr(StringTable.GetString2(-231419198), this.relLineTo.IX);
        this.relLineTo.Del = this.qgf().dsr(StringTable.GetString2(-231419205), this.relLineTo.Del);
    }

    public void EmitX()
    {
        this.qgd(this.relLineTo.X);
    }

    public void EmitY()
    {
        this.qgd(this.relLineTo.Y);
    }
}
