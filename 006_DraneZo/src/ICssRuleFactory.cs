/// <summary>
/// Single factory method that turns a wea source into a kpe rule.
/// </summary>
internal interface ICssRuleFactory
{
    kpe CreateRule(wea source);
}
