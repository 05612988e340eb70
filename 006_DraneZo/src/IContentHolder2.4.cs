/*
 * Exposes an operator collection and resources, by property and by method.
 */
using DraneZo;

internal interface IContentHolder2
{
    OperatorCollection Contents
    {
        get;
    }

    Resources Resources
    {
        get;
    }

    Resources GetResources();
}
