/*
 * Resolves a dictionary of string variables into a single result.
 */
using System.Collections.Generic;

internal interface IVariableResolver
{
    sr Resolve(System.Collections.Generic.Dictionary<string, string> variables);
}
