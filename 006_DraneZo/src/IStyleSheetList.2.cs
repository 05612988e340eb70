/// <summary>
/// StyleSheetList surface: enumerable style sheets with a length count and an item indexer, both
/// under their DOM names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("StyleSheetList")]
[Exposure(ExposureLevel.All)]
internal interface IStyleSheetList : System.Collections.Generic.IEnumerable<IStyleSheet2>, System.Collections.IEnumerable {
    [DomName("length")]
    int Length {
        get;
    }

    [DomName("item")]
    IStyleSheet2 this[int index] {
        get;
    }
}
