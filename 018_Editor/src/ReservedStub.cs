/*
 * An empty class with only a public parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;

internal sealed class ReservedStub
{
    public ReservedStub() { }
}
