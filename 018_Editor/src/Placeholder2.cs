/*
 * An empty sealed class holding only a parameterless public constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;

internal sealed class Placeholder2
{
    public Placeholder2()
    {
    }
}
