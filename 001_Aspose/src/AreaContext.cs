/// <summary>
/// Holds a cell area and its cell count, fixed at construction as cbls() times cblr(), plus flags
/// and an empty overridable Reset.
/// </summary>
internal class AreaContext {
    internal readonly Aspose.Cells.CellArea Area;
    internal int cellCount;
    internal bool flagged;
    internal bool enabled = true;

    internal AreaContext(Aspose.Cells.CellArea area) {
        Area = area;
        cellCount = area.cbls() * area.cblr();
    }

    internal virtual void Reset() {
    }
}
