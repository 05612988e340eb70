/// <summary>
/// Reads an optional bounds record from a token stream. After ReadStart, the loop reads tokens
/// until one of kind 0 ends it. A kind 1 token is parsed into a new ExtentBounds, and any other
/// kind is skipped by its payload.
/// </summary>
internal sealed class ExtentContainer
{
    internal ExtentBounds bounds;

    public ExtentContainer()
    {
    }

    internal void Read(RecordReader4 reader)
    {
        reader.ReadStart();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    // If kind 1 appears more than once, each occurrence replaces the earlier
                    // bounds, so only the last one is kept.
                    bounds = new ExtentBounds();
                    bounds.Read(reader);
                    break;
                default:
                    // Skipping by payload keeps the reader positioned at the next token, so
                    // unknown kinds do not derail the loop.
                    reader.Skip(token.Payload);
                    break;
            }
        }
    }

    internal sealed class ExtentBounds
    {
        internal double left;

        internal double top;

        internal double right;

        internal double bottom;

        public ExtentBounds()
        {
        }
    }
}
