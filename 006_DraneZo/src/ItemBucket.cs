using System.Collections.Generic;

/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed class ItemBucket
{
    private List<IFeatureFlags> items;

    internal ItemBucket()
    {
        // Created empty in the constructor, so GetItems never returns null.
        items = new List<IFeatureFlags>();
    }

    /// <summary>
    /// Gets the items.
    /// </summary>
    public List<IFeatureFlags> GetItems()
    {
        // The live list is returned, so callers' edits change this bucket.
        return items;
    }
}
