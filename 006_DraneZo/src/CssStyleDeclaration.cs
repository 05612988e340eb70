/*
 * Keeps a set of style property entries keyed by integer property id, plus a list of those ids in
 * insertion order so entries can be read back by position. Text becomes entries by asking the
 * StyleEngine to parse a declaration string into a temporary CssStyleDeclaration and copying that
 * declaration's NodeState entries into this one. Reads go through the engine to map names to ids,
 * and for properties the engine reports as inherited, a DependencyResolver builds the value from
 * this declaration's other entries. The text mutators CSSText, SetProperty and RemoveProperty
 * check the ReadOnly flag and notify subscribers through the shared ObserverGroup. The id-based
 * setters and CopyFrom do neither. The long run of named string properties are thin wrappers over
 * GetPropertyValue and SetProperty, and two nested enumerators walk the entries either as
 * NodeState objects or as their value text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Enumerating this type as strings yields each entry's value text, while enumerating it as
/// NodeState yields the entries themselves. Both enumerations read the dictionary directly rather
/// than the positional order, so they can differ from the order the indexer reports. Subscribers
/// registered through ISubscribable receive this instance whenever a text mutator changes it.
/// </summary>
internal class CssStyleDeclaration : ObservableModel, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, IStyleDeclaration, IEnumerable<NodeState>, IDisposable, ISubscribable<CssStyleDeclaration>
{
    #region Fields

    /// <summary>
    /// Set once in the constructor. Every name-to-id lookup, property-name lookup, inherited check
    /// and text parse in this class goes through it.
    /// </summary>
    internal readonly StyleEngine csEngine;

    /// <summary>
    /// Written only by SetOwnValue, and only while it is still null, so it holds the first captured
    /// value. Nothing in this class clears it again, including ClearEntries, CopyFrom and disposal.
    /// </summary>
    private CssValue3 activeValue;
    /// <summary>
    /// Each entry is stored under the id returned by its own GetTypeCode(). SetCssPropertyItem and
    /// GetOrCreateEntry both rely on that, so an entry's key and type code always agree.
    /// </summary>
    private Dictionary<int, NodeState> cssProperties = new Dictionary<int, NodeState>();
    /// <summary>
    /// Holds the same ids as cssProperties, each once, in the order they were first added. Every
    /// path that adds, removes or clears entries updates both collections together so the
    /// positional indexer and Length stay consistent.
    /// </summary>
    private List<int> indexOrder = new List<int>();
    /// <summary>
    /// Receives one Call(this) per completed text mutation. Dispose releases it and sets the field
    /// to null.
    /// </summary>
    private ObserverGroup<CssStyleDeclaration> notifier = new ObserverGroup<CssStyleDeclaration>();

    /// <summary>
    /// A new instance starts with InitialFlags set. The ReadOnly bit blocks the text mutators, and
    /// SetImportant raises ImportantFlag on the whole declaration.
    /// </summary>
    public readonly CssFlags flags = new CssFlags();

    #endregion

    #region Ctor

    /// <summary>Initializes a new instance of the <see cref="CssStyleDeclaration" /> class.</summary>
    /// <param name="engine">Engine.</param>

    internal CssStyleDeclaration(StyleEngine engine)
    {
        // Construction is gated on the owning document's thread guard, and the check runs before
        // the engine reference is stored.
        engine.GetEnvironment().GetDocument().GetThreadGuard().Verify();

        csEngine = engine;
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Returns null until SetOwnValue has captured a value for its one special property id.
    /// </summary>
    internal CssValue3 GetActiveValue()
    {
        return activeValue;
    }

    private void SetActiveValue(CssValue3 value)
    {
        activeValue = value;
    }

    #endregion

    /// <summary>
    /// Serialization of the whole declaration is delegated to StyleSerializer. Assigning text
    /// replaces every entry rather than merging.
    /// </summary>
    public string CSSText
    {
        get
        {
            return StyleSerializer.Serialize((ICssStyleDeclaration)this);
        }
        set
        {
            // The read-only check comes before the clear, so a read-only declaration is tested
            // before any entry is dropped.
            if (flags.HasFlag(CssFlags.ReadOnly))
            {
                ThrowHelper.ThrowError7();
            }
            // Both collections are cleared together. A null or empty assignment therefore leaves
            // the declaration empty, and subscribers are still notified.
            cssProperties.Clear();
            indexOrder.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                // The engine parses the text into a temporary declaration, and its NodeState
                // instances are inserted here as they are, not cloned. The resulting order follows
                // the order in which the temporary dictionary yields its pairs.
                foreach (KeyValuePair<int, NodeState> keyValuePair in ((CssStyleDeclaration)csEngine.GetPathByName(value, null)).cssProperties)
                {
                    SetCssPropertyItem(keyValuePair.Value);
                }
            }
            // Subscribers get a single notification after the whole replacement, not one per
            // entry.
            notifier.Call(this);
        }
    }

    /// <summary>
    /// This is the number of dictionary entries, which equals indexOrder.Count because every path
    /// that changes one collection also changes the other.
    /// </summary>
    public virtual int Length
    {
        get
        {
            return cssProperties.Count;
        }
    }

    /// <summary>
    /// Maps a position to an id through indexOrder, then to the entry, then to a property name
    /// through the engine. For example, if ids 12 and then 5 were added, this[0] gives the name for
    /// 12 and this[1] gives the name for 5. Both this[2] and this[-1] give an empty string rather
    /// than throwing.
    /// </summary>
    public string this[int index]
    {
        get
        {
            if (index < 0 || indexOrder.Count - 1 < index)
            {
                return string.Empty;
            }
            int num = indexOrder[index];
            NodeState cssProperty = FindEntryById(num);
            if (cssProperty == null)
            {
                return string.Empty;
            }
            return csEngine.GetPropertyName(cssProperty.GetTypeCode());
        }
    }

    /// <summary>
    /// Returns the position of the name's id in insertion order, or -1 for an empty name or an id
    /// that is not present. The name must not be null, because .Length is read first.
    /// </summary>
    internal int IndexOfName(string propertyName)
    {
        if (propertyName.Length == 0)
        {
            return -1;
        }
        int id = csEngine.GetPropertyIndex(propertyName);
        return indexOrder.IndexOf(id);
    }

    /// <summary>
    /// This base class never has a parent rule. The property is virtual so derived declarations can
    /// supply one.
    /// </summary>
    public virtual ICssRule ParentRule
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Only entries marked selected count as set here. An entry that exists without the selected
    /// mark reports false with a null value, even though GetValueById would still return its data.
    /// </summary>
    public bool TryGetValue(int id, out CssValue3 value)
    {
        NodeState cssProperty = FindEntryById(id);
        if (cssProperty != null && cssProperty.IsSelected())
        {
            value = cssProperty.GetData();
            return true;
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Applies the same test as TryGetValue: the entry must exist and be selected.
    /// </summary>
    public bool IsSet(int id)
    {
        NodeState cssProperty = FindEntryById(id);
        return cssProperty != null && cssProperty.IsSelected();
    }

    /// <summary>
    /// Produces serialized text along one of two paths. Inherited properties are composed by the
    /// engine's DependencyResolver from this declaration and are serialized without the read-only
    /// setting. Other properties must have their own entry. That entry's read-only bit is passed to
    /// the serializer, and a macro value reads as empty. Every missing or null case returns an
    /// empty string rather than null.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        int cssId = csEngine.GetPropertyIndex(propertyName);
        CssValue3 value = null;
        bool isReadOnly = false;
        // For these ids the value comes from ResolveUnique, not from a stored entry, so a result
        // can appear even when no entry exists under this id.
        if (csEngine.IsInherited(cssId))
        {
            value = ((DependencyResolver)csEngine.GetProperty(cssId)).ResolveUnique(this);
        }
        else
        {
            value = GetValueById(cssId);
            // Presence is checked after the value is fetched, so an id with no entry returns an
            // empty string before the read-only flag is read from the dictionary.
            if (!cssProperties.ContainsKey(cssId))
            {
                return string.Empty;
            }
            isReadOnly = cssProperties[cssId].IsReadOnly();
            // Values that ExpressionValue classifies as macros are hidden from this text view and
            // return an empty string. GetPropertyCssValue still returns them.
            if (ExpressionValue.IsMacroValue(value))
            {
                return string.Empty;
            }
        }
        if (value == null)
        {
            return string.Empty;
        }
        CssValue3 cssValue = value;
        // A fresh DocumentContext3 per call carries only the read-only bit into StyleSerializer.
        // Inherited properties keep the default of false.
        DocumentContext3 settings = new DocumentContext3();
        settings.SetReadOnly(isReadOnly);
        return StyleSerializer.Serialize(cssValue, (WriterSettings)settings);
    }

    /// <summary>
    /// Returns the raw stored value with no selected check and no inherited resolution. A name
    /// without an entry gives null.
    /// </summary>
    public CssValue3 GetPropertyCssValue(string propertyName)
    {
        return GetValueById(csEngine.GetPropertyIndex(propertyName));
    }

    /// <summary>
    /// Same as GetPropertyCssValue, but the engine resolves the id from a ValueKind2 key instead of
    /// a name.
    /// </summary>
    public CssValue3 GetValueByKey(ValueKind2 key)
    {
        return GetValueById(csEngine.GetPropertyIndex(key));
    }

    /// <summary>
    /// Returns an entry's data whether or not it is selected. Derived classes can override the
    /// lookup.
    /// </summary>
    public virtual CssValue3 GetValueById(int id)
    {
        NodeState cssProperty = FindEntryById(id);
        if (cssProperty == null)
        {
            return null;
        }
        return cssProperty.GetData();
    }

    /// <summary>
    /// The current value is captured before anything is removed, so the returned text is what the
    /// property held. An inherited property is removed by recursing on each of its dependency keys.
    /// Each nested call that reaches the end also notifies, so one removal can produce several
    /// notifications.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (flags.HasFlag(CssFlags.ReadOnly))
        {
            ThrowHelper.ThrowError7();
        }
        int index;
        int cssId = csEngine.GetPropertyIndex(propertyName);
        NodeState cssProperty;
        CssValue3 value = GetValueById(cssId);
        if (csEngine.IsInherited(cssId))
        {
            // The resolver's dependency keys are copied into an array, and each is removed through
            // this same method. That means each key goes through the read-only check and the
            // inherited test again.
            string[] keys = ((DependencyResolver)csEngine.GetProperty(cssId)).GetDependencyKeys().ToArray();
            for (index = 0; index < keys.Length; index++)
            {
                RemoveProperty(keys[index]);
            }
        }
        else
        {
            // A name with no stored entry returns an empty string here, and subscribers are not
            // notified.
            cssProperty = FindEntryByName(propertyName);
            if (cssProperty == null)
            {
                return string.Empty;
            }
            // The id is removed from both collections. Because each id appears only once in
            // indexOrder, List.Remove takes out exactly that position and later positions shift
            // down by one.
            cssProperties.Remove(cssProperty.GetTypeCode());
            indexOrder.Remove(cssProperty.GetTypeCode());
        }
        notifier.Call(this);
        // For an inherited property this returns the text of the value fetched before the
        // recursion, or an empty string if there was none.
        if (value == null)
        {
            return string.Empty;
        }
        return value.CSSText;
    }

    /// <summary>
    /// Reports a priority only for an entry whose hidden bit is set. SetValueById and SetImportant
    /// write the important argument into that bit. The returned text is the same decoded string
    /// that SetProperty accepts as a priority.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        NodeState cssProperty = FindEntryByName(propertyName);
        if (cssProperty == null || !cssProperty.IsHidden())
        {
            return string.Empty;
        }
        return StringDecoder2.GetString(1580377350);
    }

    /// <summary>
    /// Setting without a priority goes through the full path with an empty priority.
    /// </summary>
    public void SetProperty(string propertyName, string cssValue)
    {
        SetProperty(propertyName, cssValue, string.Empty);
    }

    /// <summary>
    /// Steps in order: read-only check, name lookup, removal on an empty value, priority
    /// validation, then parse and merge. Unlike the CSSText setter, the merge keeps other
    /// properties. A parsed id that already exists replaces its entry in place and keeps its
    /// position.
    /// </summary>
    public void SetProperty(string propertyName, string cssValue, string priority)
    {
        if (flags.HasFlag(CssFlags.ReadOnly))
        {
            ThrowHelper.ThrowError7();
        }
        // The lowercased name, using Resources2.Culture, is used for the known-name check and for
        // removal. The text built for parsing uses propertyName as passed.
        string text = propertyName.ToLower(Resources2.Culture);
        // An unknown name is ignored silently: nothing changes and no notification is sent.
        if (csEngine.GetPropertyIndex(text) == -1)
        {
            return;
        }
        // Assigning null or empty text removes the property. RemoveProperty sends its own
        // notification, so this method returns without notifying again.
        if (string.IsNullOrEmpty(cssValue))
        {
            RemoveProperty(text);
            return;
        }
        // Only two priorities are accepted: an empty one, or the decoded string compared without
        // regard to case. Any other priority makes the whole call do nothing.
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else if (string.Equals(priority, StringDecoder2.GetString(1580377350), StringComparison.OrdinalIgnoreCase))
        {
            // An accepted priority is prefixed with a second decoded string before it is placed in
            // the declaration text.
            priority = StringDecoder2.GetString(1580377366) + priority;
        }
        else
        {
            return;
        }
        // Builds one declaration string from the name, value and priority using a decoded format
        // string. Trailing whitespace is trimmed before the engine parses it into a temporary
        // declaration.
        string cssString = string.Format(StringDecoder2.GetString(1580377390), propertyName, cssValue, priority);
        CssStyleDeclaration cssstyleDeclaration = (CssStyleDeclaration)csEngine.GetPathByName(cssString.TrimEnd(), null);
        // The parse can yield more than one entry; every entry it produces is merged here through
        // SetCssPropertyItem.
        foreach (KeyValuePair<int, NodeState> keyValuePair in cssstyleDeclaration.cssProperties)
        {
            SetCssPropertyItem(keyValuePair.Value);
        }
        notifier.Call(this);
    }

    #region Private methods

    /// <summary>
    /// Resolves a ValueKind2 key to an id through the engine, then looks up the entry by that id.
    /// </summary>
    internal NodeState FindEntry(ValueKind2 key)
    {
        return FindEntryById(csEngine.GetPropertyIndex(key));
    }

    /// <summary>
    /// Resolves the name without lowercasing it, so case handling depends on the engine's
    /// GetPropertyIndex.
    /// </summary>
    internal NodeState FindEntryByName(string propertyName)
    {
        return FindEntryById(csEngine.GetPropertyIndex(propertyName));
    }

    /// <summary>
    /// Returns null instead of throwing for an absent id. This method is virtual, and every name
    /// and key lookup in this class ends here.
    /// </summary>
    internal virtual NodeState FindEntryById(int id)
    {
        if (!cssProperties.ContainsKey(id))
        {
            return null;
        }
        return cssProperties[id];
    }

    /// <summary>
    /// Returns the existing entry, or creates one whose type code is the id and appends it to the
    /// end of the order. For example, on an empty declaration, GetOrCreateEntry(7) makes Length 1
    /// and this[0] names id 7, and a second call returns that same instance.
    /// </summary>
    internal NodeState GetOrCreateEntry(int id)
    {
        NodeState cssProperty = FindEntryById(id);
        if (cssProperty == null)
        {
            NodeState created = new NodeState(id);
            cssProperty = created;
            SetCssPropertyItem(created);
        }
        return cssProperty;
    }

    #endregion

    #region CSS.OM

    #region Internal methods

    /// <summary>
    /// Shorthand for the four-argument form with isVisible set to false.
    /// </summary>
    public void SetValueById(int propertyId, CssValue3 value, bool isImportant)
    {
        SetValueById(propertyId, value, isImportant, false);
    }

    /// <summary>
    /// Writes data, the hidden bit from isImportant, and the visible bit onto the entry. The
    /// selected state that TryGetValue and IsSet test is not changed. This method bypasses the
    /// read-only flag and sends no notification.
    /// </summary>
    public void SetValueById(int propertyId, CssValue3 value, bool isImportant, bool isVisible)
    {
        NodeState cssproperty = GetOrCreateEntry(propertyId);
        cssproperty.SetData(value);
        cssproperty.SetHidden(isImportant);
        cssproperty.SetVisible(isVisible);
    }

    /// <summary>
    /// The name is resolved to an id by the engine unchanged, then handled by the id overload.
    /// </summary>
    public void SetImportant(string propertyName, CssValue3 value, bool? isImportant)
    {
        SetImportant(csEngine.GetPropertyIndex(propertyName), value, isImportant);
    }

    /// <summary>
    /// Marks the declaration-level ImportantFlag and the entry as selected, then stores the value.
    /// A null isImportant leaves the entry's hidden bit as it was, which for a newly created entry
    /// is the NodeState default. The read-only flag is not checked and no notification is sent.
    /// </summary>
    public void SetImportant(int propertyId, CssValue3 value, bool? isImportant)
    {
        flags.SetFlag(CssFlags.ImportantFlag);
        NodeState cssproperty = GetOrCreateEntry(propertyId);
        cssproperty.SetSelected(true);
        cssproperty.SetData(value);
        if (isImportant.HasValue)
        {
            cssproperty.SetHidden(isImportant.Value);
        }
    }

    /// <summary>
    /// Replaces an entry's data and marks it read-only through SetDataAndReadOnly. For the one
    /// property id looked up from the decoded name, the entry's earlier data is first kept as the
    /// active value. That happens only if the entry was selected and nothing had been captured yet,
    /// so the first selected value survives later overwrites.
    /// </summary>
    public void SetOwnValue(int propertyId, CssValue3 value)
    {
        NodeState cssproperty = GetOrCreateEntry(propertyId);
        if (cssproperty.GetTypeCode() == csEngine.GetPropertyIndex(StringDecoder2.GetString(1580726235)))
        {
            if (cssproperty.IsSelected() && GetActiveValue() == null)
            {
                SetActiveValue(cssproperty.GetData());
            }
        }
        cssproperty.SetDataAndReadOnly(value);
    }

    #endregion

    /// <summary>
    /// The key always comes from the entry's own type code. Replacing keeps the id's position, and
    /// a new id is appended. For example, with order [3, 9], inserting an entry whose code is 3
    /// leaves the order unchanged but swaps the stored object, and then inserting code 4 gives [3,
    /// 9, 4].
    /// </summary>
    private void SetCssPropertyItem(NodeState property)
    {
        if (cssProperties.ContainsKey(property.GetTypeCode()))
        {
            cssProperties[property.GetTypeCode()] = property;
            return;
        }
        cssProperties.Add(property.GetTypeCode(), property);
        indexOrder.Add(property.GetTypeCode());
    }

    /// <summary>
    /// Only the two entry collections are emptied. Flags, the active value and subscribers are left
    /// as they are, and no notification is sent.
    /// </summary>
    protected void ClearEntries()
    {
        cssProperties.Clear();
        indexOrder.Clear();
    }

    /// <summary>
    /// Stores Clone() results rather than the other declaration's NodeState instances, in the order
    /// the other dictionary yields its values. It then copies the flags, including ReadOnly. The
    /// read-only check runs on none of this, no notification is sent, and the active value is not
    /// copied.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration other)
    {
        ClearEntries();
        foreach (NodeState property in other.cssProperties.Values)
        {
            SetCssPropertyItem(property.Clone());
        }
        flags.CopyFrom(other.flags);
    }

    /// <summary>
    /// Yields value text, not property names, unlike the positional indexer. Adding an entry while
    /// enumerating invalidates the underlying dictionary enumerator.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new CssTextEnumerator(this);
    }

    /// <summary>
    /// Yields the stored NodeState instances directly, so changes made through them affect this
    /// declaration.
    /// </summary>
    IEnumerator<NodeState> IEnumerable<NodeState>.GetEnumerator()
    {
        return new ValueEnumerator(this);
    }

    /// <summary>
    /// The non-generic enumeration follows the string form and yields value text.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Reports ICssStyleDeclaration as the interface this model implements.
    /// </summary>
    public override Type GetImplInterfaceType()
    {
        return typeof(ICssStyleDeclaration);
    }

    #region CssStyleDeclaration properties

    /// <summary>
    /// This wrapper and the others like it each pass one decoded property name to GetPropertyValue
    /// and SetProperty with no priority. So reading an absent property gives an empty string,
    /// assigning empty text removes it, and writing to a read-only declaration goes through
    /// SetProperty's check.
    /// </summary>
    public string Azimuth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580680438));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580680438), value, string.Empty);
        }
    }

    public string Background
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580655000));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580655000), value, string.Empty);
        }
    }

    public string BackgroundAttachment
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580680364));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580680364), value, string.Empty);
        }
    }

    public string BackgroundColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725482));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725482), value, string.Empty);
        }
    }

    public string BackgroundImage
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725491));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725491), value, string.Empty);
        }
    }

    public string BackgroundPosition
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580680368));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580680368), value, string.Empty);
        }
    }

    public string BackgroundRepeat
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580680324));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580680324), value, string.Empty);
        }
    }

    public string Border
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580693832));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580693832), value, string.Empty);
        }
    }

    public string BorderCollapse
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725400));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725400), value, string.Empty);
        }
    }

    public string BorderColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725414));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725414), value, string.Empty);
        }
    }

    public string BorderSpacing
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580679308));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580679308), value, string.Empty);
        }
    }

    public string BorderStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725427));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725427), value, string.Empty);
        }
    }

    public string BorderTop
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726121));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726121), value, string.Empty);
        }
    }

    public string BorderRight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726136));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726136), value, string.Empty);
        }
    }

    public string BorderBottom
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726021));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726021), value, string.Empty);
        }
    }

    public string BorderLeft
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726033));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726033), value, string.Empty);
        }
    }

    public string BorderTopColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692241));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692241), value, string.Empty);
        }
    }

    public string BorderRightColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692327));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692327), value, string.Empty);
        }
    }

    public string BorderBottomColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580691628));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580691628), value, string.Empty);
        }
    }

    public string BorderLeftColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692319));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692319), value, string.Empty);
        }
    }

    public string BorderTopStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692076));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692076), value, string.Empty);
        }
    }

    public string BorderRightStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692386));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692386), value, string.Empty);
        }
    }

    public string BorderBottomStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692459));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692459), value, string.Empty);
        }
    }

    public string BorderLeftStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692378));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692378), value, string.Empty);
        }
    }

    public string BorderTopWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692139));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692139), value, string.Empty);
        }
    }

    public string BorderRightWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692217));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692217), value, string.Empty);
        }
    }

    public string BorderBottomWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692006));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692006), value, string.Empty);
        }
    }

    public string BorderLeftWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580692177));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580692177), value, string.Empty);
        }
    }

    public string BorderWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726108));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726108), value, string.Empty);
        }
    }

    public string Bottom
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580719880));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580719880), value, string.Empty);
        }
    }

    public string CaptionSide
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580695103));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580695103), value, string.Empty);
        }
    }

    public string Clear
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580719223));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580719223), value, string.Empty);
        }
    }

    public string Clip
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726051));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726051), value, string.Empty);
        }
    }

    public string Color
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580696711));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580696711), value, string.Empty);
        }
    }

    public string Content
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725538));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725538), value, string.Empty);
        }
    }

    public string CounterIncrement
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377403));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377403), value, string.Empty);
        }
    }

    public string CounterReset
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580449438));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580449438), value, string.Empty);
        }
    }

    public string Cue
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580654744));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580654744), value, string.Empty);
        }
    }

    public string CueAfter
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580654738));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580654738), value, string.Empty);
        }
    }

    public string CueBefore
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580654754));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580654754), value, string.Empty);
        }
    }

    public string Cursor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726068));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726068), value, string.Empty);
        }
    }

    public string Direction
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726219));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726219), value, string.Empty);
        }
    }

    /// <summary>
    /// This uses the same decoded key that SetOwnValue compares against. So this is the property
    /// whose earlier selected value SetOwnValue keeps as the active value.
    /// </summary>
    public string Display
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726235));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726235), value, string.Empty);
        }
    }

    public string Elevation
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580633930));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580633930), value, string.Empty);
        }
    }

    public string EmptyCells
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580633952));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580633952), value, string.Empty);
        }
    }

    public string Float
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580695505));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580695505), value, string.Empty);
        }
    }

    public string Font
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580697201));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580697201), value, string.Empty);
        }
    }

    public string FontFamily
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726268));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726268), value, string.Empty);
        }
    }

    public string FontSize
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726158));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726158), value, string.Empty);
        }
    }

    public string FontSizeAdjust
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580691674));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580691674), value, string.Empty);
        }
    }

    public string FontStretch
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580655372));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580655372), value, string.Empty);
        }
    }

    public string FontStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726174));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726174), value, string.Empty);
        }
    }

    public string FontVariant
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726185));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726185), value, string.Empty);
        }
    }

    public string FontWeight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726202));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726202), value, string.Empty);
        }
    }

    public string Height
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725828));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725828), value, string.Empty);
        }
    }

    public string Left
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725851));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725851), value, string.Empty);
        }
    }

    public string LetterSpacing
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724309));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724309), value, string.Empty);
        }
    }

    public string LineHeight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725868));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725868), value, string.Empty);
        }
    }

    public string ListStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377539));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377539), value, string.Empty);
        }
    }

    public string ListStyleImage
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725886));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725886), value, string.Empty);
        }
    }

    public string ListStylePosition
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377554));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377554), value, string.Empty);
        }
    }

    public string ListStyleType
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725767));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725767), value, string.Empty);
        }
    }

    public string Margin
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725805));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725805), value, string.Empty);
        }
    }

    public string MarginTop
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725995));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725995), value, string.Empty);
        }
    }

    public string MarginRight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725982));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725982), value, string.Empty);
        }
    }

    public string MarginBottom
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725792));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725792), value, string.Empty);
        }
    }

    public string MarginLeft
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725964));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725964), value, string.Empty);
        }
    }

    public string MarkerOffset
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377588));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377588), value, string.Empty);
        }
    }

    public string Marks
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580438546));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580438546), value, string.Empty);
        }
    }

    public string MaxHeight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657738));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657738), value, string.Empty);
        }
    }

    public string MaxWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580726010));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580726010), value, string.Empty);
        }
    }

    public string MinHeight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657894));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657894), value, string.Empty);
        }
    }

    public string MinWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657905));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657905), value, string.Empty);
        }
    }

    public string Orphans
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580672209));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580672209), value, string.Empty);
        }
    }

    public string Outline
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580674504));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580674504), value, string.Empty);
        }
    }

    public string OutlineColor
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377472));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377472), value, string.Empty);
        }
    }

    public string OutlineStyle
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377516));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377516), value, string.Empty);
        }
    }

    public string OutlineWidth
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377528));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377528), value, string.Empty);
        }
    }

    public string Overflow
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725924));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725924), value, string.Empty);
        }
    }

    public string Padding
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580725941));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580725941), value, string.Empty);
        }
    }

    public string PaddingTop
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724495));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724495), value, string.Empty);
        }
    }

    public string PaddingRight
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724579));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724579), value, string.Empty);
        }
    }

    public string PaddingBottom
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724555));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724555), value, string.Empty);
        }
    }

    public string PaddingLeft
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724566));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724566), value, string.Empty);
        }
    }

    public string Page
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580719449));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580719449), value, string.Empty);
        }
    }

    public string PageBreakAfter
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658437));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658437), value, string.Empty);
        }
    }

    public string PageBreakBefore
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658450));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658450), value, string.Empty);
        }
    }

    public string PageBreakInside
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658490));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658490), value, string.Empty);
        }
    }

    public string Pause
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658565));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658565), value, string.Empty);
        }
    }

    public string PauseAfter
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658585));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658585), value, string.Empty);
        }
    }

    public string PauseBefore
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658603));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658603), value, string.Empty);
        }
    }

    public string Pitch
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580719682));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580719682), value, string.Empty);
        }
    }

    public string PitchRange
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658612));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658612), value, string.Empty);
        }
    }

    public string PlayDuring
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580658246));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580658246), value, string.Empty);
        }
    }

    public string Position
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724516));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724516), value, string.Empty);
        }
    }

    public string Quotes
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580439505));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580439505), value, string.Empty);
        }
    }

    public string Richness
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580656976));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580656976), value, string.Empty);
        }
    }

    public string Right
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580719903));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580719903), value, string.Empty);
        }
    }

    public string Size
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580717151));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580717151), value, string.Empty);
        }
    }

    public string Speak
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657132));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657132), value, string.Empty);
        }
    }

    public string SpeakHeader
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657120));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657120), value, string.Empty);
        }
    }

    public string SpeakNumeral
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657037));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657037), value, string.Empty);
        }
    }

    public string SpeakPunctuation
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657049));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657049), value, string.Empty);
        }
    }

    public string SpeechRate
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657057));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657057), value, string.Empty);
        }
    }

    public string Stress
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580656734));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580656734), value, string.Empty);
        }
    }

    public string TableLayout
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580656640));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580656640), value, string.Empty);
        }
    }

    public string TextAlign
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724533));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724533), value, string.Empty);
        }
    }

    public string TextDecoration
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724676));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724676), value, string.Empty);
        }
    }

    public string TextIndent
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580718091));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580718091), value, string.Empty);
        }
    }

    public string TextShadow
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657516));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657516), value, string.Empty);
        }
    }

    public string TextTransform
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580671993));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580671993), value, string.Empty);
        }
    }

    public string Top
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580697898));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580697898), value, string.Empty);
        }
    }

    public string UnicodeBidi
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657408));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657408), value, string.Empty);
        }
    }

    public string VerticalAlign
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724734));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724734), value, string.Empty);
        }
    }

    public string Visibility
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724613));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724613), value, string.Empty);
        }
    }

    public string VoiceFamily
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657453));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657453), value, string.Empty);
        }
    }

    public string Volume
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580657470));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580657470), value, string.Empty);
        }
    }

    public string WhiteSpace
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724648));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724648), value, string.Empty);
        }
    }

    public string Widows
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580672231));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580672231), value, string.Empty);
        }
    }

    public string Width
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724628));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724628), value, string.Empty);
        }
    }

    public string WordSpacing
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724296));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724296), value, string.Empty);
        }
    }

    /// <summary>
    /// This is the last wrapper inside the region. The grid wrappers below it follow the same
    /// pattern.
    /// </summary>
    public string ZIndex
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580724666));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580724666), value, string.Empty);
        }
    }

    #endregion

    /// <summary>
    /// Same get and set pattern as the region above, so unknown names are ignored and empty
    /// assignments remove the entry.
    /// </summary>
    public string GridTemplateColumns
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377156));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377156), value, string.Empty);
        }
    }

    public string GridTemplateRows
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377192));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377192), value, string.Empty);
        }
    }

    public string GridTemplateAreas
    {
        get
        {
            return GetPropertyValue(StringDecoder2.GetString(1580377203));
        }
        set
        {
            SetProperty(StringDecoder2.GetString(1580377203), value, string.Empty);
        }
    }

    #endregion

    /// <summary>
    /// The returned IDisposable comes from the ObserverGroup. Handlers receive this instance after
    /// each text mutation.
    /// </summary>
    public IDisposable Subscribe(IValueObserver<CssStyleDeclaration> handler)
    {
        return notifier.Subscribe(handler);
    }

    #region IDisposable

    /// <summary>
    /// Only the disposing path does work: it releases the observer group and empties the entries.
    /// Flags and the active value are left unchanged. A call with false does nothing.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            if (notifier != null)
            {
                // The group is disposed once, and the null check lets a repeated Dispose skip it.
                notifier.Dispose();
                notifier = null;
            }
            cssProperties.Clear();
            indexOrder.Clear();
        }
    }

    /// <summary>
    /// Has no finalizer counterpart, so cleanup happens only when a caller disposes explicitly.
    /// </summary>
    public void Dispose()
    {
        DisposeResources(true);
    }

    #endregion

    /// <summary>
    /// Wraps the dictionary's value enumerator so the NodeState enumeration is exposed through this
    /// class's own type. Every member forwards directly to the wrapped enumerator.
    /// </summary>
    private sealed class ValueEnumerator : IEnumerator<NodeState>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<NodeState> values;

        public ValueEnumerator(CssStyleDeclaration owner)
        {
            // The enumerator is taken at construction time, so it sees the dictionary's current
            // values and follows the dictionary's rules on modification during enumeration.
            values = owner.cssProperties.Values.GetEnumerator();
        }

        public void Dispose()
        {
            values.Dispose();
        }

        public bool MoveNext()
        {
            return values.MoveNext();
        }

        public void Reset()
        {
            values.Reset();
        }

        public NodeState Current
        {
            get
            {
                return values.Current;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }

    /// <summary>
    /// Also walks the dictionary values, but Current turns each entry into its value text on every
    /// read.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<NodeState> values;

        public CssTextEnumerator(CssStyleDeclaration owner)
        {
            // Taken from the same dictionary as ValueEnumerator, so both enumerations visit
            // entries in the same order.
            values = owner.cssProperties.Values.GetEnumerator();
        }

        public void Dispose()
        {
            values.Dispose();
        }

        public bool MoveNext()
        {
            return values.MoveNext();
        }

        public void Reset()
        {
            values.Reset();
        }

        public string Current
        {
            get
            {
                // An entry with no data reads as an empty string, so the enumeration never yields
                // null.
                CssValue3 value = values.Current.GetData();
                if (value == null)
                {
                    return string.Empty;
                }
                return value.CSSText;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }

    /// <summary>
    /// Names four flags through the FlagSet5 name list and gives each declaration's flag set a
    /// starting value.
    /// </summary>
    internal sealed class CssFlags : FlagSet5
    {
        public static readonly int InitialFlags;
        public static readonly int ReadOnly;
        public static readonly int ScopedFlag;
        public static readonly int ImportantFlag;
        protected static readonly FlagSet5.FlagNameList FlagTable;

        /// <summary>
        /// Each AddName call returns the identifier for one name, and the identifiers are assigned
        /// once here, before any CssFlags instance exists. InitialFlags is registered last.
        /// </summary>
        static CssFlags()
        {
            FlagSet5.FlagNameList names = new FlagSet5.FlagNameList();
            ReadOnly = names.AddName(StringDecoder2.GetString(1580377411));
            ImportantFlag = names.AddName(StringDecoder2.GetString(1580377427));
            ScopedFlag = names.AddName(StringDecoder2.GetString(1580377440));
            InitialFlags = names.AddName(StringDecoder2.GetString(1580377456));
            FlagTable = names;
        }

        /// <summary>
        /// Every new flag set starts with InitialFlags on and the other three flags off until
        /// SetFlag or CopyFrom sets them.
        /// </summary>
        public CssFlags()
        {
            SetFlag(InitialFlags);
        }

        /// <summary>
        /// All instances share the single static name table, so flag identifiers mean the same
        /// thing in every declaration.
        /// </summary>
        protected override FlagSet5.FlagNameList GetNameList()
        {
            return FlagTable;
        }
    }
}
