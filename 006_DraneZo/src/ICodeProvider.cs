/// <summary>
/// Supplies 16-bit codes for elements and Config nodes, plus a 64-bit count of codes.
/// </summary>
internal interface ICodeProvider
{
    ushort GetCodeFor(Element2 p0);

    ushort GetCodeForNode(Config p0);

    ulong GetCodeCount();
}
