/// <summary>
/// Lists nine placement modes, with Default as the zero value.
/// </summary>
internal enum Address {
    Default,
    Inline,
    Block,
    Float,
    Absolute,
    Fixed,
    Relative,
    Sticky,
    Static,
}
