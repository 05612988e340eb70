/*
 * Sealed ComparisonBase subclass with only an empty public constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security;
internal sealed class ListBuilder : ComparisonBase
{
    public ListBuilder()
    {
    }
}
