/// <summary>
/// Stores a maximum depth fixed at construction and returned by GetValue; the base receives 5 and
/// 20.
/// </summary>
internal sealed class BoundedWrapper : Pair6
{
    private readonly int m_maxAllowedDepth;

    public BoundedWrapper(int maxAllowedDepth) : base(5, 20)
    {
        this.m_maxAllowedDepth = maxAllowedDepth;
    }

    public int GetValue()
    {
        var self = this;
        return self.m_maxAllowedDepth;
    }
}
