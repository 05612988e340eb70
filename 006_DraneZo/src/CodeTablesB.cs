/*
 * Six more static string-to-int tables, also null until other code assigns them, so lookups need
 * an earlier setup step.
 */
using System.Collections.Generic;

internal sealed class CodeTablesB
{
    internal static Dictionary<string, int> CodeIndexG;

    internal static Dictionary<string, int> CodeIndexH;

    internal static Dictionary<string, int> CodeIndexI;

    internal static Dictionary<string, int> CodeIndexJ;

    internal static Dictionary<string, int> CodeIndexK;

    internal static Dictionary<string, int> CodeIndexL;
}
