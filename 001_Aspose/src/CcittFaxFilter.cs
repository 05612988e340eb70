/*
 * Stream filter that leaves data unchanged on Decode and creates no filter stream; its work is
 * writing a filter entry whose K value comes from the filter kind.
 */
using System.IO;

internal sealed class CcittFaxFilter : StreamFilter
{
    private FilterParams kind;

    internal CcittFaxFilter(FilterParams kind)
    {
        this.kind = kind;
    }

    internal override System.IO.MemoryStream Decode(System.IO.MemoryStream dataOut)
    {
        return dataOut;
    }

    internal override void WriteFilterEntry(PdfWriter2 dataOut)
    {
        base.WriteFilterEntry(dataOut);
        dataOut.tgk("33097");
        // K is 0 for Ccitt3 and -1 for Ccitt4; any other kind throws an InvalidData exception.
        dataOut.tgi("13", GetKParameter());
        dataOut.tgi("14", 173);
        dataOut.tgk("33283");
    }

    protected override FilterStream CreateFilterStream(System.IO.Stream inStream)
    {
        // No filter stream is provided, so callers get null.
        return null;
    }

    private int GetKParameter()
    {
        switch (kind)
        {
        case FilterParams.Ccitt3:
            return 0;

        case FilterParams.Ccitt4:
            return -1;

        default:
            throw CellsHelpers.CreateCellsException(Aspose.Cells.ExceptionType.InvalidData, "Unknown kind specifed.");
        }
    }

    protected override string GetFilterName => "TIFF";
}
