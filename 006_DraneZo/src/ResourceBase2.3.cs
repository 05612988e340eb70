/*
 * Abstract base over uec, wp, IParagraphList and IDocumentContext5 that requires a
 * DraneZo.Resources getter.
 */
using System.Runtime.CompilerServices;

internal abstract class ResourceBase2 : uec, wp, IParagraphList, IDocumentContext5
{
    [SpecialName]
    public abstract DraneZo.Resources GetResources2();
}
