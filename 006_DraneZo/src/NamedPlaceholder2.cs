/// <summary>
/// Resource that stores its string data and range when constructed, sets anct to true and ignores
/// Attach and Detach.
/// </summary>
internal sealed class NamedPlaceholder2 : ResourceBase
{
    #region Constructors
    public NamedPlaceholder2(string data, ActionBase3 range)
    {
        this.ancq = data; this.anco = range;
        this.anct = true;
    }
    #endregion

    #region Methods
    public override void Attach(ActionBase3 range)
    {
    }

    public override void Detach()
    {
    }
    #endregion
}
