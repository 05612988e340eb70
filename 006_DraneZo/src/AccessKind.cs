/// <summary>
/// Three kinds of access to a member: plain data, getter or setter.
/// </summary>
internal enum AccessKind
{
    Data,
    Get,
    Set
}
