/*
 * One static string-to-int table, null until some other code assigns it.
 */
using System.Collections.Generic;

internal sealed class CodeTablesC
{
    internal static Dictionary<string, int> CodeIndexM;
}
