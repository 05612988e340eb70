/// <summary>
/// Lists PDF token kinds with explicit values, from None at 0, the default, to Header at 13.
/// </summary>
internal enum PdfTokenType : int
{
    None = 0,
    Null = 1,
    String = 2,
    Name = 3,
    Comment = 4,
    Boolean = 5,
    Array = 6,
    Dictionary = 7,
    Object = 8,
    Stream = 9,
    Number = 10,
    Trailer = 11,
    FdfTrailer = 12,
    Header = 13,
}
