/// <summary>
/// Abstract block that serializes itself through ToBytes and keeps the TableArea it was built with.
/// </summary>
internal abstract class ContentBlock : FlagOperand
{
    private readonly TableArea area;

    public abstract byte[] ToBytes();

    internal ContentBlock(bool flag, TableArea area) : base(flag)
    {
        this.area = area;
    }

    public TableArea GetParentContext()
    {
        return area;
    }
}
