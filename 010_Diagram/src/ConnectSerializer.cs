/*
 * Loads and saves the six attributes of a Connect element: source sheet, cell and part, and target
 * sheet, cell and part. OnLoad reads them from the sheet reader into the Connect. WriteHeader
 * writes them back through the list writer under the same six attribute names, and OnFinish has no
 * child content to handle.
 */
using Aspose.Diagram;
internal sealed class ConnectSerializer : DocumentProcessorBase
{
    private Connect connect;
    public ConnectSerializer(Connect element, DisposableBase2 owner) : base(element.GetParent(), owner)
    {
        connect = element;
    }

    protected override void OnLoad()
    {
        // Each read passes the current value as its default, so an absent attribute leaves the
        // field unchanged.
        connect.FromSheet = GetSheet().ReadAttribute(StringTable.GetString2(-231413279), connect.FromSheet);
        connect.FromCell = GetSheet().ReadAttribute(StringTable.GetString2(-231413263), connect.FromCell);
        // The part enums travel as plain integers: cast to int for the default, then cast back to
        // the enum on return.
        connect.FromPart = (FromPartValue)GetSheet().ReadAttribute(StringTable.GetString2(-231413312), unchecked((int)(connect.FromPart)));
        connect.ToSheet = GetSheet().ReadAttribute(StringTable.GetString2(-231413289), connect.ToSheet);
        connect.ToCell = GetSheet().ReadAttribute(StringTable.GetString2(-231413339), connect.ToCell);
        connect.ToPart = (ToPartValue)GetSheet().ReadAttribute(StringTable.GetString2(-231413318), unchecked((int)(connect.ToPart)));
    }

    protected override void OnFinish()
    {
    }

    protected override void WriteHeader()
    {
        GetList().WriteAttribute(StringTable.GetString2(-231413279), connect.FromSheet);
        GetList().WriteAttribute(StringTable.GetString2(-231413263), connect.FromCell);
        GetList().WriteAttribute(StringTable.GetString2(-231413312), unchecked((int)(connect.FromPart)));
        GetList().WriteAttribute(StringTable.GetString2(-231413289), connect.ToSheet);
        GetList().WriteAttribute(StringTable.GetString2(-231413339), connect.ToCell);
        GetList().WriteAttribute(StringTable.GetString2(-231413318), unchecked((int)(connect.ToPart)));
    }
}
