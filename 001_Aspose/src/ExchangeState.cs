/// <summary>
/// Holds five CellStyleHolder2 slots, PointX through PointU, and two status flags, IsReady and
/// IsComplete.
/// </summary>
internal sealed class ExchangeState {
    public ExchangeState() {
    }

    internal CellStyleHolder2 PointX;

    internal CellStyleHolder2 PointY;

    internal CellStyleHolder2 PointZ;

    internal CellStyleHolder2 PointT;

    internal CellStyleHolder2 PointU;

    internal bool IsReady;

    internal bool IsComplete;
}
