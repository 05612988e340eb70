/// <summary>
/// Writes one DataConnection as a single XML element whose attributes carry its ID, file name,
/// connection string, command, timeout and connection-file flag.
/// </summary>
internal sealed class DataConnectionWriter {

  private Aspose.Diagram.DataConnection connection;
  private XmlStreamWriter writer;

  internal DataConnectionWriter(Aspose.Diagram.DataConnection e, XmlStreamWriter f) {
    connection = e;
    writer = f;
  }

  internal void WriteConnection() {
    // Attributes must be written after StartElement and before the element is closed.
    writer.StartElement(StringTable.GetString2(-231434466));
    WriteProperties();
    writer.EndEmptyOrFullElement();
  }

  private void WriteProperties() {
    writer.WriteAttribute(StringTable.GetString2(-231419230), (long)connection.ID);
    // These three go through WriteNonEmptyAttribute, while the ID, timeout and flag use
    // WriteAttribute unconditionally.
    writer.WriteNonEmptyAttribute(StringTable.GetString2(-231434255), connection.FileName);
    writer.WriteNonEmptyAttribute(StringTable.GetString2(-231434304), connection.ConnectionString);
    writer.WriteNonEmptyAttribute(StringTable.GetString2(-231434321), connection.Command);

    writer.WriteAttribute(StringTable.GetString2(-231434307), connection.Timeout);
    writer.WriteAttribute(StringTable.GetString2(-231434317), connection.AlwaysUseConnectionFile);
  }
}
