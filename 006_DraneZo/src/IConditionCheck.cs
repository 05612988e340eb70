/// <summary>
/// Tests a zvs value and returns whether the condition holds.
/// </summary>
internal interface IConditionCheck
{
    bool Check(zvs value);
}
