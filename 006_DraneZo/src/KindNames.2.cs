/*
 * Declares paired static dictionaries mapping names to ArgbColor values and ArgbColor values back
 * to names.
 */
using System.Collections.Generic;

internal static class KindNames
{
    private static readonly System.Collections.Generic.IDictionary<string, ArgbColor> colorsByName;
    private static readonly System.Collections.Generic.IDictionary<ArgbColor, string> namesByColor;
}
