/*
 * Comparison exception whose message is always the fixed header-definition error text.
 */
using GalnoRas.Comparison.Common.Exceptions;
internal sealed class HeaderDefinitionException : ComparisonException
{
    public HeaderDefinitionException() : base("An error occured while defining a header.")
    {
    }
}
