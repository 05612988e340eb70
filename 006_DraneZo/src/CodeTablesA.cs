/*
 * Six static string-to-int tables with no initializer in this class, so each is null until other
 * code assigns it.
 */
using System.Collections.Generic;

internal sealed class CodeTablesA
{
    internal static Dictionary<string, int> CodeIndexA;

    internal static Dictionary<string, int> CodeIndexB;

    internal static Dictionary<string, int> CodeIndexC;

    internal static Dictionary<string, int> CodeIndexD;

    internal static Dictionary<string, int> CodeIndexE;

    internal static Dictionary<string, int> CodeIndexF;
}
