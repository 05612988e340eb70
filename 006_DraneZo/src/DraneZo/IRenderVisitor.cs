/*
 * Renders a value by passing it, together with a context of a type the caller chooses, through a
 * visitor typed for that context.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IRenderVisitor
{
    void Render<TContext>(IValueHolder value, IVisitor3<TContext> visitor, TContext context);
}
