/// <summary>
/// Supplies its boxes as a single array of ebq items.
/// </summary>
internal interface IBoxSequence {
    ebq[] GetBoxes();
}
