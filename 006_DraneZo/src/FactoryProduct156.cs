/// <summary>
/// A resource whose handling does nothing.
/// </summary>
internal sealed class FactoryProduct156 : ResourceBase
{
    public FactoryProduct156(string name, ActionBase3 action)
    {
        // Stores the name and action in the base fields ancq and anco and sets anct to true.
        ancq = name;
        anco = action;
        anct = true;
    }

    #region Overridden Members

    /// <summary>
    /// The action passed here is ignored, and Reset likewise changes nothing.
    /// </summary>
    public override void Handle(ActionBase3 action)
    {
    }

    public override void Reset()
    {
    }

    #endregion
}
