using System;

/// <summary>
/// Creates regions from the stored width value.
/// </summary>
internal sealed class RegionFactory : RegionProviderBase
{
    /// <summary>
    /// Creates a region.
    /// </summary>
    /// <param name="x">X coordinate.</param>
    /// <param name="y">Y coordinate.</param>
    /// <param name="width">The requested width.</param>
    /// <param name="height">The requested height.</param>
    /// <returns>The region.</returns>
    public override Region CreateRegion(int x, int y, int width, int height)
    {
        // The height argument is not used; the stored value is passed in its place. The overload
        // below also uses the stored value as the width. Example: a stored 40 with width 100 and
        // height 30 gives a 40 by 40 region.
        int storedWidth = Convert.ToInt32(fgro[StringTable2.GetString2(-1499686374)]);
        return CreateRegion(x, y, width, storedWidth, false, false, 0, 0);
    }

    /// <summary>
    /// Attaches this factory.
    /// </summary>
    public override void Attach()
    {
        fgsd(this);
    }

    /// <summary>
    /// Sets the owner node.
    /// </summary>
    /// <param name="node">The owner node.</param>
    public override void SetOwner(INodeVisitor node)
    {
        fgrz = node;
    }

    /// <summary>
    /// Gets the key name.
    /// </summary>
    /// <returns>The key name.</returns>
    public override string KeyName()
    {
        return StringTable2.GetString2(-1499710421);
    }

    /// <summary>
    /// Gets the stored width value.
    /// </summary>
    /// <returns>The stored value.</returns>
    public int GetStoredValue()
    {
        // Convert.ToInt32 returns zero for a null entry and throws when the entry cannot be
        // converted to an integer.
        return Convert.ToInt32(this.fgro[StringTable2.GetString2(-1499686374)]);
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    /// <returns>The label.</returns>
    public override string Label()
    {
        return StringTable2.GetString2(-1499710302);
    }

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <returns>The description.</returns>
    public override string Description()
    {
        return StringTable2.GetString2(-1499688779);
    }

    /// <summary>
    /// Creates a region, optionally trimmed at the top and bottom.
    /// </summary>
    /// <param name="x">X coordinate.</param>
    /// <param name="y">Y coordinate.</param>
    /// <param name="width">The requested width.</param>
    /// <param name="height">The height.</param>
    /// <param name="trimTop">Whether to trim the top.</param>
    /// <param name="trimBottom">Whether to trim the bottom.</param>
    /// <param name="topInset">The top inset.</param>
    /// <param name="bottomInset">The bottom inset.</param>
    /// <returns>The region.</returns>
    public Region CreateRegion(int x, int y, int width, int height, bool trimTop, bool trimBottom, int topInset, int bottomInset)
    {
        // The width argument is ignored. The region width always comes from the stored value.
        int a = Convert.ToInt32(this.fgro[StringTable2.GetString2(-1499686374)]);
        int b = y;
        int c = height;
        if (trimTop)
        {
            // Trimming the top moves the top edge down and shortens the region by the same inset.
            // Example: y 10, height 50, top inset 5 gives y 15, height 45.
            b += topInset;
            c -= topInset;
        }

        if (trimBottom)
        {
            // Trimming the bottom only shortens the height, and nothing keeps it from going
            // negative. Example: height 50 with both insets 5 gives 40.
            c -= bottomInset;
        }

        return new Region(x, b, a, c);
    }
}
