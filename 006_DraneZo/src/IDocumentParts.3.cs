/// <summary>
/// Hands out six separate providers through GetPartOne to GetPartSix.
/// </summary>
internal interface IDocumentParts
{
    IListBuilder GetPartOne();
    IColumnProvider GetPartTwo();
    IFontProvider2 GetPartThree();
    tta GetPartFour();
    IElementCollector GetPartFive();
    IBoxFactory GetPartSix();
}
