/*
 * Turns the spreadsheet format reported by the context options into a name from the string table.
 * Four formats get their own names, and every other format shares one fallback name.
 */
using Aspose.Cells;

/// <summary>
/// Resolves the name of a spreadsheet file format.
/// </summary>
internal sealed class FileFormatNameResolver
{
    private readonly ContextOptions options;

    public FileFormatNameResolver(ContextOptions options)
    {
        // The options are stored without a null check, so they must be non-null before
        // GetFormatName is called.
        this.options = options;
    }

    public string GetFormatName()
    {
        FileFormatType fileFormatType = this.options.GetFileFormatType();

        switch (fileFormatType)
        {
            case FileFormatType.Xlsx:
                return StringTable.GetTagName(-510291083);

            case FileFormatType.Xlsm:
                return StringTable.GetTagName(-510291139);

            case FileFormatType.Xltm:
                return StringTable.GetTagName(-510291216);

            case FileFormatType.Xlsb:
                return StringTable.GetTagName(-510291015);

            // Every FileFormatType value not listed above ends here, so the result cannot tell
            // those formats apart.
            default:
                return StringTable.GetTagName(-510290984);
        }
    }
}
