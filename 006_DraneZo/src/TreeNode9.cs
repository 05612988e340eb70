/*
 * Tree node for a parsed element that keeps its name, attribute dictionary, content, parent link
 * and child list, plus many auxiliary lists and dictionaries. One attribute key is mirrored in a
 * private title field, which the constructor reads and SyncTitle writes back. MergeAttributes
 * fills missing attributes from Defaults and counts a key listed in the parsed style attribute as
 * present. Clone copies the node and its whole subtree.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal class TreeNode9
{
    public TreeNode9 Parent;
    private string title;
    private FillStyle5 fillStyle;
    private GraphicsPath outline;
    public Dictionary<string, string> Attributes = new Dictionary<string, string>();
    /// <summary>
    /// Every constructor puts one entry here through AddDefaults, and MergeAttributes copies
    /// entries into Attributes only where they are missing.
    /// </summary>
    public Dictionary<string, string> Defaults = new Dictionary<string, string>();
    public Dictionary<string, string> Extras = new Dictionary<string, string>();
    internal Dictionary<string, string> Meta = new Dictionary<string, string>();
    private List<TreeNode9> children = new List<TreeNode9>();
    public string ElementName = string.Empty;
    public string Content = string.Empty;
    internal List<string> Tags = new List<string>();
    internal List<string> Classes = new List<string>();
    internal List<string> Groups = new List<string>();
    internal List<string> Styles = new List<string>();
    internal List<string> Imports = new List<string>();
    internal List<string> Includes = new List<string>();
    public int Index = -1;
    internal List<string> Headers = new List<string>();
    internal List<string> Footers = new List<string>();
    internal List<string> Links = new List<string>();
    internal List<string> Keys = new List<string>();
    internal List<string> Values = new List<string>();
    internal List<string> Scripts = new List<string>();
    internal Dictionary<object, Matrix> Transforms = new Dictionary<object, Matrix>();

    public TreeNode9(string elementName, Dictionary<string, string> attributes, TreeNode9 parent)
    {
        ElementName = elementName;
        Parent = parent;
        // The caller's dictionary is stored by reference and replaces the initializer's. A null
        // argument skips the title lookup but leaves Attributes null, and SyncTitle,
        // MergeAttributes, ParseStyle and Clone all dereference it.
        Attributes = attributes;
        if (attributes != null)
        {
            if (attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
            {
                title = attributes[StringDecoder2.GetString(1580706934)];
            }
        }
        AddDefaults();
    }

    public TreeNode9()
    {
        AddDefaults();
    }

    internal void SyncTitle()
    {
        // A null title removes the attribute rather than storing null, so SyncTitle never writes a
        // null title value.
        if (title != null)
        {
            Attributes[StringDecoder2.GetString(1580706934)] = title;
        }
        else if (Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
        {
            Attributes.Remove(StringDecoder2.GetString(1580706934));
        }
    }

    private void AddDefaults()
    {
        // Dictionary.Add throws on a duplicate key, so this must run only once per instance, and
        // each constructor calls it exactly once.
        Defaults.Add(StringDecoder2.GetString(1580377686), StringDecoder2.GetString(1580698622));
    }

    public void MergeAttributes()
    {
        bool found = false;
        Dictionary<string, string> style = ParseStyle(this);
        // When the first key is present, directly or in the style attribute, and the second key
        // appears in neither place, the second key is added with a fixed value. Add cannot throw
        // here because absence was just checked.
        if (Attributes.ContainsKey(StringDecoder2.GetString(1580455509)) || style.ContainsKey(StringDecoder2.GetString(1580455509)))
        {
            if (!Attributes.ContainsKey(StringDecoder2.GetString(1580377686)) && !style.ContainsKey(StringDecoder2.GetString(1580377686)))
            {
                Attributes.Add(StringDecoder2.GetString(1580377686), StringDecoder2.GetString(1580726572));
            }
        }
        // Defaults holds that same second key. When the block above fires, its value therefore
        // wins, and the loop skips the default for that key.
        foreach (KeyValuePair<string, string> pair in Defaults)
        {
            found = false;
            // A default is skipped when the attribute exists or when the style attribute lists the
            // key, so existing values are never overwritten.
            if (Attributes.ContainsKey(pair.Key))
            {
                found = true;
            }
            else if (Attributes.ContainsKey(StringDecoder2.GetString(1580698838)) && style.ContainsKey(pair.Key))
            {
                found = true;
            }
            if (!found)
            {
                Attributes.Add(pair.Key, pair.Value);
            }
        }
    }

    private static Dictionary<string, string> ParseStyle(TreeNode9 node)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (!node.Attributes.ContainsKey(StringDecoder2.GetString(1580698838)))
        {
            return result;
        }
        // Splits the style text into declarations and then splits each declaration into key and
        // value. Pieces after the second are ignored, so a value that itself contains the
        // separator gets cut short.
        foreach (string part in node.Attributes[StringDecoder2.GetString(1580698838)].Split(SvgStyleApplier.ValueSeparators, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pieces = part.Split(new string[] { StringDecoder2.GetString(1580706436) }, System.StringSplitOptions.RemoveEmptyEntries);
            // Fragments without a value are dropped; a key repeated in the style string keeps the
            // last value.
            if (pieces.Length >= 2)
            {
                result[pieces[0].Trim()] = pieces[1].Trim();
            }
        }
        return result;
    }

    public virtual bool HasChildren()
    {
        return GetChildren().Count > 0;
    }

    public virtual TreeNode9 GetParent()
    {
        return Parent;
    }

    public List<TreeNode9> GetChildren()
    {
        return children;
    }

    public virtual FillStyle5 GetData()
    {
        return fillStyle;
    }

    public virtual GraphicsPath GetOutline()
    {
        return outline;
    }

    /// <summary>
    /// Fill style, outline, the string lists and Transforms are not copied; the copy gets
    /// only title, dictionaries, name, content, parent and cloned children.
    /// </summary>
    public virtual object Clone()
    {
        TreeNode9 copy = new TreeNode9();
        foreach (KeyValuePair<string, string> pair in Attributes)
        {
            if (!copy.Attributes.ContainsKey(pair.Key))
            {
                copy.Attributes.Add(pair.Key, pair.Value);
            }
        }
        // The guard matters because the new copy's constructor already ran AddDefaults. For that
        // key the copy keeps the constructor's value, so a changed entry in this node's Defaults
        // is not carried over.
        foreach (KeyValuePair<string, string> pair in Defaults)
        {
            if (!copy.Defaults.ContainsKey(pair.Key))
            {
                copy.Defaults.Add(pair.Key, pair.Value);
            }
        }
        foreach (KeyValuePair<string, string> pair in Extras)
        {
            if (!copy.Extras.ContainsKey(pair.Key))
            {
                copy.Extras.Add(pair.Key, pair.Value);
            }
        }
        foreach (KeyValuePair<string, string> pair in Meta)
        {
            if (!copy.Meta.ContainsKey(pair.Key))
            {
                copy.Meta.Add(pair.Key, pair.Value);
            }
        }
        copy.ElementName = ElementName;
        copy.Content = Content;
        copy.title = title;
        // Children's clones point to this copy as their parent.
        copy.Parent = Parent;
        foreach (TreeNode9 child in GetChildren())
        {
            TreeNode9 childCopy = (TreeNode9)child.Clone();
            childCopy.Parent = copy;
            copy.GetChildren().Add(childCopy);
        }
        return copy;
    }
}
