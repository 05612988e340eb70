/*
 * Exposes a collection of content operators and its resources, which are available both as a
 * property and as a method.
 */
using DraneZo;

internal interface IContentHost
{
    OperatorCollection Contents { get; }
    Resources Resources { get; }
    Resources GetResources();
}
