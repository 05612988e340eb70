/// <summary>
/// Range with start and end string segments and a PdfIntegerValue kind.
/// </summary>
internal interface IRangeProvider : IListNode, IPdfObject, IKeyedSource
{
    IStringSegment Start();

    IStringSegment End();

    PdfIntegerValue Kind();
}
