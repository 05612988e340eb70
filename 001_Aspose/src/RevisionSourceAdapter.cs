/*
 * Forwards to a PrintJobWriter: GetPrimary returns its document and GetSecondary its options, with
 * no other state.
 */
#nullable enable
internal sealed class RevisionSourceAdapter
{
    [FieldFlagAttribute]
    private PrintJobWriter printJobWriter;
    internal RevisionSourceAdapter(PrintJobWriter writer)
    {
        printJobWriter = writer;
    }

    internal FontRegistry2 GetPrimary()
    {
        return printJobWriter.GetDocument();
    }

    internal PropertyBag3 GetSecondary()
    {
        return printJobWriter.GetOptions();
    }
}
