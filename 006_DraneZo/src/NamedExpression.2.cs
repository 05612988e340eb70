/*
 * An expression node whose subclasses must provide a display name.
 */
using System.Linq.Expressions;

internal abstract class NamedExpression : ExpressionNode
{
    internal abstract string GetDisplayName();
}
