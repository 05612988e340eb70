// ReSharper disable All

internal sealed class NoOpAction : ActionBase3
{
    #region Public Methods

    public override string GetDescription()
    {
        return StringTable5.Lookup(-844700240);
    }

    /// <summary>
    /// Hands this action to cqmx; GetDescription, OnBegin and OnEnd have no effects of their own.
    /// </summary>
    public override void Execute()
    {
        cqmx(this);
    }

    public override void OnBegin(ChangeArgs ruleBuilder)
    {
    }

    public override void OnEnd(ChangeArgs ruleBuilder)
    {
    }

    #endregion
}
