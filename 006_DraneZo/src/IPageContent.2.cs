/*
 * Page content as an OperatorCollection with Resources, readable both as a property and through
 * GetResources.
 */
using DraneZo;

internal interface IPageContent
{
    OperatorCollection Contents { get; }

    Resources Resources { get; }

    Resources GetResources();
}
