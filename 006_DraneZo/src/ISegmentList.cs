/// <summary>
/// Indexed segments and controls, a presence test, bounds and items.
/// </summary>
internal interface ISegmentList {
    IElement GetSegment(int index);
    IElement GetControl(int index);
    bool HasSegment(int index);
    IElement GetBounds();
    IMeasurable2 GetItems();
}
