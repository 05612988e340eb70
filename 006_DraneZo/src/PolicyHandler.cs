/// <summary>
/// ApplyPolicy has an empty body, so applying a target does nothing.
/// </summary>
sealed class PolicyHandler : PolicyBase
{
    public void ApplyPolicy(PolicyTarget target)
    {
    }
}
