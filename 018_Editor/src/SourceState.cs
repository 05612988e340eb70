/*
 * SourceState is a mutable holder for a position, a name and a target collection.
 * CssTextCollection keys stylesheets by source name and converts them to CSS texts in insertion
 * order.
 */
using System;

internal sealed class SourceState
{
    private long position;
    private string name;
    private ItemCollection target;


    public SourceState()
    {
        // The target starts as an empty collection, but SetTarget accepts any value, null
        // included.
        target = new ItemCollection();
    }


    public long GetPosition()
    {
        return position;
    }


    public void SetPosition (long value)
    {
        position = value;
    }


    public string GetName()
    {
        return name;
    }


    public void SetName (string value)
    {
        name = value;
    }


    public ItemCollection GetTarget()
    {
        return target;
    }


    public void SetTarget (ItemCollection value)
    {
        target = value;
    }
}
/// <summary>
/// A list of css stylesheets keyed by their source name.
/// </summary>
internal sealed class CssTextCollection : System.Collections.ObjectModel.KeyedCollection<string, CssStylesheet>
{
    #region Construction
    internal CssTextCollection()
    {
    }


    internal CssTextCollection(CssStylesheet primaryResource)
    {
        if (primaryResource == null)
        {
            throw new ArgumentNullException("primaryResource");
        }

        // Adding goes through KeyedCollection, which throws ArgumentException if a stylesheet with
        // the same source name is already present.
        this.Add(primaryResource);
    }
    #endregion Construction


    #region Methods
    /// <summary>
    /// Extracts key from item.
    /// </summary>
    protected override string GetKeyForItem(CssStylesheet resource)
    {
        // The key is taken when an item is added, so a source name changed later is not reflected
        // in lookups.
        return resource.GetSourceName();
    }


    /// <summary>
    /// Gets the css texts of all stylesheets in the list.
    /// </summary>
    /// <param name="options">The serialization options.</param>
    /// <returns>The css texts.</returns>
    internal System.Collections.Generic.List<GalnoRas.Editor.HtmlCss.Resources.Textual.CssText> ToCssTexts (
        ISerializationOptions options)
    {
        // Capacity is set to Count, since each stylesheet yields exactly one text.
        var result = new System.Collections.Generic.List<GalnoRas.Editor.HtmlCss.Resources.Textual.CssText>(this.Count);

        foreach (CssStylesheet resource in this)
        {
            result.Add(resource.ToCssText(options));
        }

        return result;
    }
    #endregion Methods
}
