/// <summary>
/// Wraps a ByteString, given directly or built from a string, as a data source whose ValueKind is
/// always FormulaFactory.awog and whose SourceValue is that ByteString.
/// </summary>
internal sealed class ExpressionAdapter : DataSourceBase
{
    private readonly ByteString source;

    public ExpressionAdapter(ByteString source)
    {
        this.source = source;
    }

    public ExpressionAdapter(string sourceString)
    {
        source = new ByteString(sourceString);
    }

    public ObjectIdentifier ValueKind()
    {
        return FormulaFactory.awog;
    }

    public WritableContent SourceValue()
    {
        return source;
    }
}
