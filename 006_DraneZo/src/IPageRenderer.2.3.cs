/*
 * Declares two Render overloads that take a resource scope, a cancellation token and an element
 * array. They differ by a fss or IPageRenderer2 argument.
 */
using System.Threading;

[ElementKindAttribute(ApiLevel.Level2)]
internal interface IPageRenderer
{
    void Render(IResourceScope p0, CancellationToken p1, fss p2, ElementNode[] p3);

    void Render(IResourceScope p0, CancellationToken p1, IPageRenderer2 p2, ElementNode[] p3);

}
