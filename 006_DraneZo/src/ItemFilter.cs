/*
 * Holds the item kinds, tags and categories a filter allows, and starts with all three empty. An
 * item passes or fails by matching its runtime type against the allowed kinds.
 */
using System.Collections.Generic;

internal sealed class ItemFilter
{
    private List<ItemKind6> kinds;
    private string[] tags;
    private List<CategoryInfo> categories;

    internal ItemFilter()
    {
        SetKinds(new List<ItemKind6>());
        SetTags(new string[0]);
        SetCategories(new List<CategoryInfo>());
    }

    internal List<ItemKind6> GetKinds()
    {
        return kinds;
    }

    internal void SetKinds(List<ItemKind6> value)
    {
        kinds = value;
    }

    internal string[] GetTags()
    {
        return tags;
    }

    internal void SetTags(string[] value)
    {
        tags = value;
    }

    internal List<CategoryInfo> GetCategories()
    {
        return categories;
    }

    internal void SetCategories(List<CategoryInfo> value)
    {
        categories = value;
    }

    public static ConfigBuilder CreateBuilder()
    {
        return new ConfigBuilder();
    }

    internal bool HasKind(ItemKind6 kind)
    {
        return GetKinds().Contains(kind);
    }

    /// <summary>
    /// An item is rejected as soon as it is one of the five checked types and that type's kind is
    /// missing from the list. An item matching several types must pass every check, and one
    /// matching none is accepted. With the empty default list, every item of a checked type fails,
    /// and tags and categories play no part here.
    /// </summary>
    internal bool IsAccepted(ProviderBase3 item)
    {
        if (item is IRule && !HasKind(ItemKind6.Rule))
        {
            return false;
        }
        if (item is TextItem2 && !HasKind(ItemKind6.Text))
        {
            return false;
        }
        if (item is GroupItem && !HasKind(ItemKind6.Group))
        {
            return false;
        }
        if (item is IHtmlRule && !HasKind(ItemKind6.HtmlRule))
        {
            return false;
        }
        return !(item is IDescriptorProvider) || HasKind(ItemKind6.Descriptor);
    }
}
