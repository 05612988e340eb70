/// <summary>
/// Converter contract with three Convert overloads returning pfz, builders for text runs, blocks,
/// tables and paragraphs, and a GetResult that returns hux.
/// </summary>
internal interface IConverter
{
    pfz Convert(jhz p0);
    pfz Convert(zkv p0);
    pfz Convert(nre p0);
    ITextRun CreateTextRun(xfz p0);
    nbi CreateBlock(voe p0);
    twe CreateTable(aok p0);
    tap CreateParagraph(sfv p0);
    hux GetResult();
}
