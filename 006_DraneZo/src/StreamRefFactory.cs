internal sealed partial class StreamRefFactory : FillStyle4
{
    public static StreamRefFactory Create(ReaderStream s)
    {
        var left = s;
        // A context mode other than the default selects the table reader and the default mode
        // selects the classic reader; either way, the reader's reference seeds the new factory.
        if (left.GetContext().GetMode() != default)
        {
            return new StreamRefFactory(s.CreateTableReader().GetReference());
        }
        else
        {
            return new StreamRefFactory(s.CreateClassicReader().GetReference());
        }
    }
}
