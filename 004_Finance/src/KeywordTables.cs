/// <summary>
/// Sealed holder of five static dictionaries that map strings to ints, one each for element,
/// attribute, function, operator and unit names.
/// </summary>
internal sealed class KeywordTables
{
    internal static System.Collections.Generic.Dictionary<string, int> ElementKeywords;
    internal static System.Collections.Generic.Dictionary<string, int> AttributeKeywords;
    internal static System.Collections.Generic.Dictionary<string, int> FunctionNames;
    internal static System.Collections.Generic.Dictionary<string, int> OperatorNames;
    internal static System.Collections.Generic.Dictionary<string, int> UnitNames;
}
