internal sealed partial class NodeWrapper3 : FillStyle4
{
    /// <summary>
    /// Creates the wrapper from the specified reader.
    /// </summary>
    /// <param name="reader">The reader.</param>
    public static NodeWrapper3 Create(ReaderStream reader)
    {
        // Any mode other than zero reads through the table reader; only mode zero uses the classic
        // reader.
        if ((int)reader.GetContext().GetMode() != 0)
        {
            return new NodeWrapper3(reader.CreateTableReader().ReadEntry());
        }

        return new NodeWrapper3(reader.CreateClassicReader().ReadValue());
    }
}
