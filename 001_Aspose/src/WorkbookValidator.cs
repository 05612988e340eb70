/*
 * Checks that the context holds a stream under either of two names. If neither is found, it throws
 * a CellsException of type FileFormat.
 */
using System.IO;
using Aspose.Cells;

internal sealed class WorkbookValidator
{
    public WorkbookValidator()
    {
    }

    internal void EnsureContentStream(EncryptionContext context)
    {
        MemoryStream stream = context.udu().anyf(StringTable.xjd(-301338789));
        if (stream == null)
        {
            stream = context.udu().anyf(StringTable.xjd(-301338796));
        }

        if (stream == null)
        {
            throw new CellsException(ExceptionType.FileFormat, StringTable.xjd(-301928288));
        }
    }
}
