/*
 * Keeps the comparison options given at construction as readonly, beside a visitor field that the
 * constructor leaves null.
 */
using GalnoRas.Comparison.Common.Exceptions;
using GalnoRas.Comparison.Result;
internal sealed class VisitorRunner
{
    private readonly ComparisonOptions options;
    private ChangeVisitor visitor;
    internal VisitorRunner(ComparisonOptions options)
    {
        this.options = options;
    }
}
