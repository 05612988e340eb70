/// <summary>
/// Direction of a scan.
/// </summary>
internal enum ScanDirection : byte
{
    Forward,
    Backward,
}

/// <summary>
/// Order in which a tree is traversed.
/// </summary>
internal enum TraversalStrategy : byte
{
    DepthFirst,
    BreadthFirst,
}

/// <summary>
/// Kind of the source document and the library that handles it.
/// </summary>
internal enum SourceFormat : byte
{
    /// <summary>
    /// NotSupported is the zero value, so an unset SourceFormat reads as not supported.
    /// </summary>
    NotSupported,
    SomeoneAspose,
    Words,
    Cells,
    Slides,
    Pdf,
    Epub,
    Text,
    Markdown,
    WordsEbook,
    Email,
}

/// <summary>
/// HTML content categories of an element.
/// </summary>
[System.Flags]
internal enum ElementCategory : byte
{
    /// <summary>
    /// Bit values up to 128 fill the byte; one more category would need a wider base type.
    /// </summary>
    None = 0,
    Metadata = 1,
    Flow = 2,
    Sectioning = 4,
    Heading = 8,
    Phrasing = 16,
    Embedded = 32,
    Interactive = 64,
    FormAssociated = 128,
}

/// <summary>
/// A point on a grid.
/// </summary>
internal struct GridPoint
{
    /// <summary>
    /// Mutable struct: a copy taken from a collection or property does not change the stored point.
    /// </summary>
    public int X;
    public int Y;
}
