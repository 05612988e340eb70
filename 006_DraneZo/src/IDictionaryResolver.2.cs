/*
 * Declares a builder turning a string-to-string dictionary into a ResolverResult.
 */
using System.Collections.Generic;

internal interface IDictionaryResolver
{
    ResolverResult Build(Dictionary<string, string> values);
}
