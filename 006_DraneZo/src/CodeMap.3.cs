/*
 * Holds two private lookup tables between color names and ArgbColor values, one for each
 * direction.
 */
using System.Collections.Generic;

internal static class CodeMap
{
    /// <summary>
    /// Readonly fixes only the reference, which can be assigned just in a static initializer or
    /// static constructor; entries can still be added or removed.
    /// </summary>
    private static readonly IDictionary<string, ArgbColor> colorsByName;

    /// <summary>
    /// Keys here are colors, so names whose ArgbColor values are equal cannot each keep an entry; a
    /// lookup by color yields at most one name.
    /// </summary>
    private static readonly IDictionary<ArgbColor, string> namesByColor;
}
