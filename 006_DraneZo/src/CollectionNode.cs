/// <summary>
/// Collection node.
/// </summary>
internal sealed class CollectionNode : ActionBase3
{
    /// <summary>
    /// Gets the display name.
    /// </summary>
    /// <returns>The display name.</returns>
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844724904);
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Sets the owner.
    /// </summary>
    /// <param name="value">The owner.</param>
    public override void SetOwner(ChangeArgs value)
    {
        this.cqmt = value;
    }

    /// <summary>
    /// Clears the node when the counts of its lists differ.
    /// </summary>
    public override void ValidateCounts()
    {
        // Only the counts are compared; lists of equal length are left alone whatever they hold.
        if (this.cqmi.Count != this.cqmk.Count)
        {
            cqmx(this);
        }
    }
}
