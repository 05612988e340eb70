/*
 * Resolves a khp style into a wcv result through one method.
 */
using System.Resources;

internal interface IStyleResolver
{
    wcv Resolve(khp style);
}
