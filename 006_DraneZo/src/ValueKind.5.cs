/// <summary>
/// Value categories numbered from zero for Undefined to seven for Reference.
/// </summary>
internal enum ValueKind
{
    Undefined = 0,
    Null = 1,
    Boolean = 2,
    Integer = 3,
    Real = 4,
    String = 5,
    Name = 6,
    Reference = 7
}
