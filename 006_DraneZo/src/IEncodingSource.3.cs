/// <summary>
/// Returns a ushort unit for an element, a wide code for a node, and a ulong mask.
/// </summary>
internal interface IEncodingSource
{
    ushort GetUnit(HtmlElement element);
    ushort GetWideCode(Node2 node);
    ulong GetMask();
}
