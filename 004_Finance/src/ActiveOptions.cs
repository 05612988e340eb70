/// <summary>
/// Holds an owner level and an active flag that every constructor sets to true; the copying
/// constructor also takes the source's owner and, through CopyFlagFrom, its flag.
/// </summary>
internal class ActiveOptions : OwnedItem
{
    internal bool isActive;

    public ActiveOptions()
    {
        this.owner = CellValueKind.Default;
        this.isActive = true;
    }

    /// <param name="level">The level.</param>
    public ActiveOptions(CellValueKind level)
    {
        this.owner = level;
        this.isActive = true;
    }

    internal ActiveOptions(OwnedItem options)
    {
        this.owner = options.GetOwner();
        this.CopyFlagFrom(options);
        this.isActive = true;
    }

    public bool GetActive()
    {
        return this.isActive;
    }

    public void SetActive(bool value)
    {
        this.isActive = value;
    }
}
