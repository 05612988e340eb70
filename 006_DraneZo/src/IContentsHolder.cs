/*
 * Exposes an OperatorCollection and Resources, and offers Resources both as a property and as a
 * method.
 */
using DraneZo;

internal interface IContentsHolder
{
    OperatorCollection Contents { get; }

    Resources Resources { get; }

    Resources GetResources();
}
