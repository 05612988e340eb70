/*
 * Base for named providers that produce encoding sources for a document. Each provider carries a
 * context, tags and an enabled flag. Lookups search ProfileSets by namespace URI. The variant with
 * a context returns a shallow copy, so the context and enabled flag it sets stay on the copy and
 * do not reach the shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal abstract class ProviderBase3 : TreeNode6, ICloneable
{
    private NamedItemSet _context;
    private string[] _tags;
    private bool _enabled;
    internal abstract IList<EncodingSource> GetChildren(Document8 document);
    /// <summary>
    /// New providers start enabled. The context and tags stay null until they are set.
    /// </summary>
    protected ProviderBase3(string name, string description)
        : base(name)
    {
        this.SetDescription(description);
        this.SetEnabled(true);
    }

    public NamedItemSet GetContext()
    {
        return this._context;
    }

    internal void SetContext(NamedItemSet context)
    {
        this._context = context;
    }

    public string[] GetTags()
    {
        return this._tags;
    }

    internal void SetTags(string[] tags)
    {
        this._tags = tags;
    }

    public bool IsEnabled()
    {
        return this._enabled;
    }

    internal void SetEnabled(bool enabled)
    {
        this._enabled = enabled;
    }

    /// <summary>
    /// Returns the first provider whose namespace URI equals the name, or null when none does.
    /// </summary>
    internal static ProviderBase3 FindByName(string name)
    {
        return Enumerable.FirstOrDefault(ProfileSets.GetAllSets(), (ProviderBase3 provider) => provider.GetNamespaceUri() == name);
    }

    internal static ProviderBase3 FindByNameWithContext(string name, NamedItemSet context, bool enabled)
    {
        ProviderBase3 found = ProviderBase3.FindByName(name);
        if (found != null)
        {
            // Clones so the context and flag set below stay on the copy. When nothing is found,
            // null is returned.
            ProviderBase3 @this = (ProviderBase3)found.Clone();
            @this.SetContext(context);
            @this.SetEnabled(enabled);

            return @this;
        }

        return found;
    }

    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the tags array and the context object with
    /// the original.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
