/// <summary>
/// Tests whether one item matches a rule.
/// </summary>
internal interface IRuleMatcher
{
    bool Matches(hjk item);
}
