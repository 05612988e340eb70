/*
 * Two static readonly dictionaries mapping names to PathData and PathData back to names.
 */
using System.Collections.Generic;

internal static class LookupTables
{
    private static readonly IDictionary<string, PathData> pathsByName;

    private static readonly IDictionary<PathData, string> namesByPath;
}
