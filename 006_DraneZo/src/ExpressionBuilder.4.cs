/// <summary>
/// Abstract builder producing an xpi from a token, shape factory and arguments.
/// </summary>
internal abstract class ExpressionBuilder
{
    internal abstract xpi Build(ContentToken token, IShapeFactory factory, ArgumentList arguments);
}
