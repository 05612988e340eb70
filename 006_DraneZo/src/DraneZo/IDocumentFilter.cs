/*
 * Contract mapping one filter result to another; because input and output share a type, calls can
 * be chained.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IDocumentFilter
{
    IFilterResult Transform(IFilterResult input);
}
