/// <summary>
/// Holds one integer depth, set at construction and read through GetDepth.
/// </summary>
internal sealed class DepthSpec : NameBase3 {
    private int depth;

    public DepthSpec(int depth) : base(1, 6) {
        this.depth = depth;
    }

    public int GetDepth() {
        return depth;
    }
}
