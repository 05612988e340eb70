/*
 * Moves a DataConnection's six settings (ID, FileName, ConnectionString, Command, Timeout,
 * AlwaysUseConnectionFile) to and from stored attributes, using the same string-table key for each
 * setting in both directions. OnLoad reads each value back from the sheet's eyo call, passing the
 * connection's current value along with the key. WriteHeader writes the six values in the same
 * order. Validate wraps WriteHeader inside an element.
 */
using Aspose.Diagram;
internal sealed class DataConnectionSettings : DocumentProcessorBase
{



    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="dataConn">Current connection dataconnection being saved</param>
    /// <param name="parentInfo">SaveParentInfor</param>
    public DataConnectionSettings(DataConnection dataConn, DisposableBase2 parentInfo) : base(dataConn.adgf(), parentInfo)
    {
        // The connection is kept so that OnLoad and WriteHeader can read and assign its
        // properties. The base constructor receives the connection's adgf result.
        this.connection = dataConn;
    }

    /// <summary>
    /// DataConnection being saved
    /// </summary>
    private DataConnection connection;

    /// <summary>
    /// Updates the connection's values from their attributes.
    /// </summary>
    protected override void OnLoad()
    {
        // ID
        this.connection.ID = this.GetSheet().eyo(StringTable.GetString2(-231419230), connection.ID);
        // FileName
        this.connection.FileName = this.GetSheet().eyo(StringTable.GetString2(-231434255), connection.FileName);
        // ConnectionString  
        this.connection.ConnectionString = this.GetSheet().eyo(StringTable.GetString2(-231434304), connection.ConnectionString);
        // Command
        this.connection.Command = this.GetSheet().eyo(StringTable.GetString2(-231434321), connection.Command);
        //Timeout
        this.connection.Timeout = this.GetSheet().eyo(StringTable.GetString2(-231434307), connection.Timeout);
        // AlwaysUseConnectionFile
        this.connection.AlwaysUseConnectionFile = this.GetSheet().eyo(StringTable.GetString2(-231434317), connection.AlwaysUseConnectionFile);
    }

    /// <summary>
    /// Writes the connection's values.
    /// </summary>
    protected override void WriteHeader()
    {
        // Id
        this.GetList().snv(StringTable.GetString2(-231419230), this.connection.ID);
        // FileName
        this.GetList().snx(StringTable.GetString2(-231434255), this.connection.FileName, null);
        // ConnectionString
        this.GetList().snw(StringTable.GetString2(-231434304), this.connection.ConnectionString);
        // Command
        this.GetList().snw(StringTable.GetString2(-231434321), this.connection.Command);
        // Timeout
        this.GetList().snw(StringTable.GetString2(-231434307), this.connection.Timeout);
        // AlwaysUseConnectionFile
        this.GetList().snw(StringTable.GetString2(-231434317), this.connection.AlwaysUseConnectionFile);
    }


    /// <summary>
    /// Writes an element around the connection's attributes, unless the context check says
    /// otherwise.
    /// </summary>
    public override void Validate()
    {
        // Nothing at all is written when this context call returns true.
        if (!this.GetContext().__na9ad7503c5e09269c9b033da())
        {
            // Opens an element named by the context's wom value. The attribute writes in
            // WriteHeader must come after this call and before the closing call below.
            this.GetList().snv(this.GetContext().wom(), WriteMode.Element);
            WriteHeader();
            // This parameterless snw overload ends the element that snv opened above.
            this.GetList().snw();
        }
    }
}
