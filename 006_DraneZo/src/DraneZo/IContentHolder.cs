/*
 * Contract exposing an operator collection and resources, the resources both as a property and
 * through a method.
 */
namespace DraneZo;

internal interface IContentHolder
{
    OperatorCollection Contents { get; }
    Resources Resources { get; }
    Resources GetResources();
}
