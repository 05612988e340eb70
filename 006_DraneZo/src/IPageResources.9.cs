/*
 * Container node that also exposes a Resources object.
 */
using DraneZo;

internal interface IPageResources : IContainerNode2, IPageContext2
{
    Resources GetResources();
}
