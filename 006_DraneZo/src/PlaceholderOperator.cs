/// <summary>
/// Overrides only the operator name and takes all other behavior from ActionRegistry2.
/// </summary>
[System.Serializable]
internal sealed class PlaceholderOperator : ActionRegistry2
{
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-845025302);
    }
}
