/// <summary>
/// Loads one connection: it stores an id and a style collection, then ApplyMasterData writes that
/// id onto the connection and, when the collection holds an entry with that id, copies the entry's
/// name and value into Name and NameU.
/// </summary>
internal sealed class ConnectionLoader : ConnectionLoaderBase
{
    private StyleCollection2 connects;
    private int connectionId;

    public ConnectionLoader(DocumentContext2 context, Aspose.Diagram.Connection connection, byte[] data, int id, StyleCollection2 connects, LocalizedNameCollection names)
        : base(context, connection, data, names)
    {
        this.connects = connects;
        this.connectionId = id;
    }

    protected override void ApplyMasterData()
    {
        Aspose.Diagram.Connection connection = abci();
        connection.ID = connectionId;
        // With no matching entry, Name and NameU keep the values they already had.
        EntryData entry = connects.FindById((long)connectionId);
        if (entry != null)
        {
            connection.Name = entry.GetName();
            connection.NameU = entry.GetValue();
        }
    }

    protected override Aspose.Diagram.Connection __nafc1f8530bbae792bea9ad62()
    {
        // Returns null when irj() yields null; otherwise it looks up Connections by the
        // connection's current ID, which ApplyMasterData overwrites.
        return this.irj() == null ? null :
            this.irj().Connections.adby((long)this.abci().ID);
    }
}
