internal sealed partial class TagSet
{
    /// <summary>
    /// Stays null until the first non-empty AddTags call; ClearTags empties it but leaves it
    /// non-null.
    /// </summary>
    private System.Collections.Generic.IList<string> tags;
    private string label;
    private bool enabled;
    internal string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// Throws NullReferenceException when newTags is null. The first batch is copied as given,
    /// duplicates included, and later batches add only tags not already present. For example,
    /// ["a","a"] then ["a","b"] leaves a, a, b.
    /// </summary>
    public void AddTags(string[] newTags)
    {
        if (newTags.Length == 0)
        {
            return;
        }

        if (tags == null)
        {
            tags = new System.Collections.Generic.List<string>(newTags);
        }
        else
        {
            foreach (string tag in newTags)
            {
                if (!tags.Contains(tag))
                {
                    tags.Add(tag);
                }
            }
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so a caller's edits change this set. Returns null
    /// before any tags are added.
    /// </summary>
    internal System.Collections.Generic.IList<string> GetTags()
    {
        return tags;
    }

    public void ClearTags()
    {
        if (tags != null)
        {
            tags.Clear();
        }
    }
}
