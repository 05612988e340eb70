/// <summary>
/// Kinds of property accessor: plain data, getter or setter, with Data as the default zero value.
/// </summary>
enum AccessorKind
{
    Data,
    Get,
    Set
}
