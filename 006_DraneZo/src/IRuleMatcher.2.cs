/// <summary>
/// Reports a match and applies a pattern and replacement to a char sequence, optionally with an int
/// table.
/// </summary>
internal interface IRuleMatcher
{
    bool IsMatch();

    ICharSequence ApplyRule(ICharSequence input, string pattern, string replacement);

    ICharSequence ApplyRuleWithTable(ICharSequence input, int[][] table, string pattern, string replacement);
}
