/// <summary>
/// Resource that only stores a name and its parser; Bind and Evaluate do nothing.
/// </summary>
internal sealed class FactoryProduct255 : ResourceBase
{
    public FactoryProduct255( string name, ActionBase3 parser )
    {
        currentText = name;
        parentParser = parser;
    }

    public override void Bind( ActionBase3 parser )
    {
    }

    public override void Evaluate()
    {
    }
}
