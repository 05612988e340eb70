/// <summary>
/// Releases buffer items through the resource holder.
/// </summary>
internal sealed class ItemReleaser : ResourceHolderBase2
{
    /// <summary>
    /// The array is handed to brpb unchanged, with no null check here.
    /// </summary>
    public void ReleaseItems(BufferItem[] items)
    {
        brpb(items);
    }
}
