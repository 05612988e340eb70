/*
 * Reads one connection row from a shape chunk's bytes into a Connection, then resolves its
 * formulas against the matching connection of the master shape. The read step takes fields at
 * fixed offsets, nine bytes apart for the numeric cells, and stops early on short rows. OnEndRead
 * passes each cell's formula, the master's formula or null when there is no master, the flag byte
 * at index 45 and a bit mask for that cell to ResolveUnitFormula.
 */
using System;
using Aspose.Diagram;

internal class ConnectionSheet:FormulaRecordReader
{
    private Connection connection;
    private byte[] data;
    private BlockSegment chunk;

    public ConnectionSheet(DocumentContext2 diagram, Connection connection, BlockSegment shapeChunk, LocalizedNameCollection loadOptions):base(diagram,shapeChunk.GetData(), connection.adbb(), 48, loadOptions)
    {
        this.connection = connection;
        data = shapeChunk.GetData();
        chunk = shapeChunk;
    }

    protected override void OnEndRead()
    {
        // Rows too short to hold the flag byte at index 45 keep the values as read, with no
        // formula resolution, Prompt included.
        if (data.Length < 46)
            return;
        int flag = data[45]; //所有属性变量

        Connection master = GetMasterConnection();
        ResolveUnitFormula(connection.X.Ufe, master?.X.Ufe, 0, flag, 1); //X 1
        ResolveUnitFormula(connection.Y.Ufe, master?.Y.Ufe, 1, flag, 2); //Y 2
        ResolveUnitFormula(connection.DirX.Ufe, master?.DirX.Ufe, 2, flag, 4); //DirX 4
        ResolveUnitFormula(connection.DirY.Ufe, master?.DirY.Ufe, 3, flag, 8); //DirY 8
        ResolveUnitFormula(connection.Type.Ufe, master?.Type.Ufe, 4, flag, 16); //Type 16
        ResolveUnitFormula(connection.AutoGen.Ufe, master?.AutoGen.Ufe, 5, flag, 32); //AutoGen 32
        // Prompt is resolved by reference at index 6, whatever the flag bits say.
        ResolveUnitReference(connection.Prompt.Ufev, 6);
    }

    protected Connection GetConnection()
    {
        return connection;
    }

    protected BlockSegment GetSheet()
    {
        return chunk;
    }

    protected virtual Connection GetMasterConnection()
    {
        // Matched by this connection's IX; null when there is no master shape or it has no
        // connections.
        Connection master = GetMasterShape() == null || GetMasterShape().Connections == null ?
            null : GetMasterShape().Connections.adbz(connection.IX);
        return master;
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        OnWriteHeader();
        ReadX();
        ReadY();
        // Shorter rows hold only X and Y; DirX through AutoGen are read only when at least 38
        // bytes exist, and Prompt only beyond 42.
        if (data.Length >= 38)
        {
            ReadDirX();
            ReadDirY();
            ReadType();
            ReadAutoGen();
            if (data.Length > 42)
            {
                ReadPrompt();
            }
        }
    }

    protected virtual void OnWriteHeader() { }

    private void ReadX()
    {
        ReadValue(GetConnection().X.Ufe, 0);
        ReadValue(GetConnection().X, 1);
    }

    private void ReadY()
    {
        ReadValue(GetConnection().Y.Ufe, 9);
        ReadValue(GetConnection().Y, 10);
    }

    private void ReadDirX()
    {
        ReadValue(GetConnection().DirX.Ufe, 18);
        ReadValue(GetConnection().DirX, 19);
    }

    private void ReadDirY()
    {
        ReadValue(GetConnection().DirY.Ufe, 27);
        ReadValue(GetConnection().DirY, 28);
    }

    private void ReadType()
    {
        // Stored as the raw byte value cast to the enum, one byte rather than nine like the cells
        // around it.
        GetConnection().Type.Value = (TypeConnectionValue)data[36];
    }

    private void ReadAutoGen()
    {
        ReadValue(GetConnection().AutoGen, 37);
    }

    private void ReadPrompt()
    {
        ReadValue(GetConnection().Prompt, 38, 6);
    }
}
