/// <summary>
/// A BaseBinder that holds the given ScaledSource and returns it from GetSource.
/// </summary>
internal sealed class SourceWrapper : BaseBinder
{
    private ScaledSource source;

    public SourceWrapper(ScaledSource exportWSheet)
    {
        source = exportWSheet;
    }

    public ScaledSource GetSource()
    {
        return source;
    }
}
