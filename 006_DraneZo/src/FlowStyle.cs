/// <summary>
/// Three flow styles, with Any at 0 as the default, then Block and Flow.
/// </summary>
internal enum FlowStyle
{
    Any,

    Block,

    Flow,
}
