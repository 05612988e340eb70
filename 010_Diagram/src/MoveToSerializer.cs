/*
 * Reads and writes a MoveTo geometry row, which has the IX and Del attributes plus X and Y cells.
 * ReadSections scans child tokens and passes the X and Y cells to the base WriteCell.
 * WriteDefaults emits both cells by name, X before Y, and WriteAttributes writes IX then Del.
 */
using Aspose.Diagram;
internal sealed class MoveToSerializer : ElementBase
{
    private MoveTo moveTo;
    public MoveToSerializer(MoveTo element, DisposableBase2 owner) : base(element.GetParent(), owner)
    {
        moveTo = element;
    }
    protected override void ReadSections()
    {
        TokenReader reader = new TokenReader();
        // The terminator is the row key that GeomSerializer.ReadRow maps to WriteMoveTo. Names
        // other than X and Y are skipped.
        while (GetSheet().ReadNext(reader, StringTable.GetString2(-231466413)))
        {
            string name;
            if ((name = reader.GetName()) != null)
            {
                if (name == StringTable.GetString2(-231420291))
                {
                    WriteXValue();
                }
                else if (name == StringTable.GetString2(-231420323))
                {
                    WriteYValue();
                }
            }
        }
    }

    protected override void WriteDefaults()
    {
        WriteXValueNamed(StringTable.GetString2(-231420291));
        WriteYValueNamed(StringTable.GetString2(-231420323));
    }

    protected override void ReadAttributes()
    {
        // Current values are the defaults, so missing attributes keep the MoveTo's existing IX and
        // Del.
        moveTo.IX = GetSheet().ReadAttribute(StringTable.GetString2(-231419198), moveTo.IX);
        moveTo.Del = GetSheet().ReadAttribute(StringTable.GetString2(-231419205), moveTo.Del);
    }

    protected override void WriteAttributes()
    {
        GetList().WriteAttribute(StringTable.GetString2(-231419198), moveTo.IX);
        GetList().WriteAttribute(StringTable.GetString2(-231419205), moveTo.Del);
    }

    public void WriteXValue()
    {
        // Despite the Write name, this passes the MoveTo's existing X cell to the base WriteCell;
        // the Y handler does the same for Y.
        this.WriteCell(moveTo.X);
    }

    public void WriteYValue()
    {
        this.WriteCell(moveTo.Y);
    }

    public void WriteXValueNamed(string name)
    {
        this.WriteCell(name, moveTo.X);
    }

    public void WriteYValueNamed(string name)
    {
        this.WriteCell(name, moveTo.Y);
    }
}
