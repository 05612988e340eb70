/// <summary>
/// Three display modes, Any, Block and Flow, with implicit values zero to two.
/// </summary>
internal enum DisplayMode
{
    Any,
    Block,
    Flow
}
