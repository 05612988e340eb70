/// <summary>
/// Single boolean query reporting whether the implementer's flag is set.
/// </summary>
internal interface IFlaggable {
    bool IsFlagSet();
}
