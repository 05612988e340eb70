/// <summary>
/// Stores a ReaderOptions given at construction, passes 2 and 5 to its base, and returns it from
/// GetValue.
/// </summary>
internal sealed class ItemHolder2 : Pair6
{
    private ReaderOptions options;

    public ItemHolder2(ReaderOptions m) : base(2, 5)
    {
        this.options = m;
    }

    public ReaderOptions GetValue()
    {
        var x = this;
        var result = x.options;

        return result;
    }
}
