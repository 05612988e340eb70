/// <summary>
/// Tags a parsed object or section by kind; None (0) is separate from Null (1), so an unset tag is
/// distinct from a null object.
/// </summary>
internal enum ObjectKind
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
