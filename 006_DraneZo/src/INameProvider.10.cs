/*
 * Supplies a name string through one parameterless method.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;

internal interface INameProvider
{
    string GetName();
}
