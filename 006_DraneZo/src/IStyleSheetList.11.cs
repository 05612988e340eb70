/// <summary>
/// Read-only DOM StyleSheetList: a length and an item indexer, compiled under the name Sheet, that
/// returns style sheets by index, plus enumeration over the sheets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("StyleSheetList")]
[ComVisible(CompatibilityLevel.Full)]
internal interface IStyleSheetList : System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    [DomName("length")]
    int Length { get; }

    [DomName("item")]
    [System.Runtime.CompilerServices.IndexerName("Sheet")]
    ICssStyleSheet this[int index] { get; }
}
