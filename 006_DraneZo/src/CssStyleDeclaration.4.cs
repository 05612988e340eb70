/*
 * Stores a CSS style declaration as PropertyEntry objects keyed by integer ids that NameTable
 * assigns to property names. Alongside them, propertyOrder holds each id once, in first-insertion
 * order, so positional access stays stable. Text enters through CSSText and SetProperty: each
 * builds declaration text, has NameTable.ParseDeclaration turn it into a second
 * CssStyleDeclaration, and merges that one's entries in through AddEntry. Reads leave through
 * GetPropertyValue and CssSerializer, and shorthand names are composed by their IShorthandRule
 * definition. SetRule, AssignRule and ApplyRule write entries directly by id, skipping both the
 * parser and the read-only gate. Changes made through CSSText, SetProperty and RemoveProperty are
 * pushed to subscribers through OnNext.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This class is a container of key-value pairs where the key is an integer and the value is a css property.
/// </summary>
internal class CssStyleDeclaration : CssObjectBase, ICSSStyleDeclaration, IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration, IEnumerable<PropertyEntry>, IDisposable, ISubscriber<CssStyleDeclaration>
{
    /// <summary>
    /// Translates property names to integer ids and back, reports which ids are shorthands, and
    /// parses declaration text. Every lookup in this class goes through it.
    /// </summary>
    internal readonly StringPool NameTable;
    /// <summary>
    /// Set only by ApplyRule, and only once: it records the declared value of the display entry the
    /// first time that entry is applied while it has a value.
    /// </summary>
    private ColorValue ownerRule;
    /// <summary>
    /// Ids in the order they were first added, each id at most once. AddEntry keeps this list in
    /// step with entries; the indexer and IndexOfProperty read positions from it.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// The property entries keyed by id. Length counts this dictionary, and both enumerators walk
    /// its Values, so their order is the dictionary's order rather than propertyOrder.
    /// </summary>
    private Dictionary<int, PropertyEntry> entries = new Dictionary<int, PropertyEntry>();
    /// <summary>
    /// Receives OnNext(this) after text-level changes. It is set to null by ReleaseResources.
    /// </summary>
    private SubscriberList<CssStyleDeclaration> subscribers = new SubscriberList<CssStyleDeclaration>();
    /// <summary>
    /// Each new StyleFlags starts with DefaultFlag set. CheckFlag makes CSSText, SetProperty and
    /// RemoveProperty call CssGuard.ThrowReadOnly, and AssignRule sets ChangeFlag.
    /// </summary>
    public readonly StyleFlags Flags = new StyleFlags();

    internal CssStyleDeclaration(StringPool nameTable)
    {
        // The module is initialized through the pool's owner chain before the pool is stored, so
        // nameTable must not be null.
        nameTable.GetOwner().GetContext().GetCssModule().EnsureInitialized();
        NameTable = nameTable;
    }

    internal ColorValue GetOwnerRule()
    {
        return ownerRule;
    }
    
    private void SetOwnerRule(ColorValue rule)
    {
        ownerRule = rule;
    }
    public string CSSText
    {
        get
        {
            // Serializes the whole declaration, as opposed to GetPropertyValue, which serializes a
            // single value.
            return CssSerializer.Serialize((ICSSStyleDeclaration)this);
        }
        set
        {
            // The read-only check comes before the clears, so a guarded declaration keeps its
            // entries.
            if (Flags.HasFlag(StyleFlags.CheckFlag))
            {
                CssGuard.ThrowReadOnly();
            }

            // Both collections are emptied together, keeping the one-to-one match between entries
            // and propertyOrder. A null or empty value therefore leaves the declaration empty.
            entries.Clear();
            propertyOrder.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // The parser returns a separate declaration. Its PropertyEntry objects are moved
                // over by reference, not cloned, and propertyOrder follows the order in which its
                // dictionary is enumerated.
                var parsedDeclaration = (CssStyleDeclaration)NameTable.ParseDeclaration(value, null);

                foreach (KeyValuePair<int, PropertyEntry> keyValuePair in parsedDeclaration.entries)
                    AddEntry(keyValuePair.Value);
            }

            // Subscribers are notified even when the new text was empty and nothing was parsed.
            subscribers.OnNext(this);
        }
    }

    public virtual int Length
    {
        get
        {
            return entries.Count;
        }
    }
    public string this[int index]
    {
        get
        {
            // The bounds are checked against propertyOrder. For example, with propertyOrder [5,
            // 9], this[1] gives the name for id 9, while this[2] and this[-1] give an empty string
            // rather than throwing.
            if (index < 0 || propertyOrder.Count - 1 < index)
            {
                return string.Empty;
            }

            int index1 = propertyOrder[index];
            PropertyEntry styleDeclarationItem = FindEntry(index1);
            // Covers an id that sits in propertyOrder without a matching entry, which returns an
            // empty string as an out-of-range position does.
            if (styleDeclarationItem == null)
            {
                return string.Empty;
            }

            return NameTable.GetName(styleDeclarationItem.GetId());
        }
    }

    internal int IndexOfProperty(string propertyName)
    {
        // An empty name returns -1 before any lookup. A null name throws at the Length access.
        if (propertyName.Length == 0)
        {
            return -1;
        }

        int id = NameTable.GetId(propertyName);
        // The result is a position in propertyOrder, usable with the indexer, and -1 when the id
        // was never added.
        return propertyOrder.IndexOf(id);
    }

    public virtual ICssRule ParentRule
    {
        get
        {
            // This declaration never reports a parent rule; subclasses may override this.
            return null;
        }
    }

    public bool TryGetRule(int id, out ColorValue value)
    {
        value = null;
        PropertyEntry styleDeclarationItem = FindEntry(id);
        // An entry that exists but has no value set counts as absent, so value stays null and the
        // result is false. GetRule, by contrast, returns whatever value the entry holds.
        if (styleDeclarationItem != null && styleDeclarationItem.HasValue())
        {
            value = styleDeclarationItem.GetValue();
            return true;
        }
        return false;
    }

    public bool HasRule(int id)
    {
        PropertyEntry styleDeclarationItem = FindEntry(id);
        // Same test as TryGetRule: the entry must exist and HasValue must be true.
        return styleDeclarationItem != null && styleDeclarationItem.HasValue();
    }

    public string GetPropertyValue(string propertyName)
    {
        int id = NameTable.GetId(propertyName);
        ColorValue value = null;
        bool isEnabled = false;
        // A shorthand has no single stored value, so its definition builds one from the longhands
        // in this declaration. On this path isEnabled stays false.
        if (NameTable.IsShorthand(id))
        {
            value = ((IShorthandRule)NameTable.GetDefinition(id)).GetPropertyValue(this);
        }
        else
        {
            value = GetRule(id);
            // The entry lookup is separate from GetRule because GetRule cannot tell a missing
            // entry from an entry whose value is null.
            if (!entries.ContainsKey(id))
            {
                return string.Empty;
            }

            // The entry's IsEnabledA state is carried into serialization through the
            // CssValueContext built below.
            isEnabled = entries[id].IsEnabledA();
            // A value that CssValueHelper deems empty serializes to an empty string, the same as a
            // missing entry.
            if (CssValueHelper.IsEmpty(value))
            {
                return string.Empty;
            }
        }
        // Still needed for shorthands, whose definition can return null.
        if (value == null)
        {
            return string.Empty;
        }

        CssValueContext context = new CssValueContext();
        context.SetIsEnabledA(isEnabled);
        // For example, a longhand entry holding a color value produces that value's serialized
        // text, and an absent property produces an empty string.
        return CssSerializer.Serialize(value, (IDocumentOptions)context);
    }

    public ColorValue GetPropertyCSSValue(string propertyName)
    {
        // Returns the stored value object, or null when no entry exists. Shorthands are not
        // composed here.
        return GetRule(NameTable.GetId(propertyName));
    }

    public ColorValue GetRule(PropertyName propertyName)
    {
        return GetRule(NameTable.GetId(propertyName));
    }

    /// <summary>
    /// Virtual so derived declarations can supply values from elsewhere. The base version ignores
    /// HasValue.
    /// </summary>
    public virtual ColorValue GetRule(int id)
    {
        PropertyEntry styleDeclarationItem = FindEntry(id);
        if (styleDeclarationItem == null)
        {
            return null;
        }

        // May return null if the entry exists but its value was never set.
        return styleDeclarationItem.GetValue();
    }

    public string RemoveProperty(string propertyName)
    {
        // The guard comes first, so a read-only declaration removes nothing.
        if (Flags.HasFlag(StyleFlags.CheckFlag))
        {
            CssGuard.ThrowReadOnly();
        }

        int id = NameTable.GetId(propertyName);
        // The value is captured before removal so that it can be returned. For a shorthand id it
        // is whatever sits under the shorthand's own id, not a composed value.
        ColorValue propertyItemValue = GetRule(id);
        // A shorthand is removed by removing each of its longhands through a recursive call.
        // ToArray takes a snapshot first, and each recursive call notifies subscribers on its own.
        if (NameTable.IsShorthand(id))
            foreach (string longhandName in ((IShorthandRule)NameTable.GetDefinition(id)).GetLonghands().ToArray())
                RemoveProperty(longhandName);
        else
        {
            // The lookup is by name. A missing longhand returns an empty string without notifying
            // subscribers.
            PropertyEntry styleDeclarationItem = FindEntry(propertyName);
            if (styleDeclarationItem == null)
            {
                return string.Empty;
            }

            // Removing from both collections keeps them in step. Because AddEntry adds an id only
            // once, List.Remove deletes its only occurrence.
            entries.Remove(styleDeclarationItem.GetId());
            propertyOrder.Remove(styleDeclarationItem.GetId());
        }
        // Reached after a shorthand removal even when none of its longhands existed.
        subscribers.OnNext(this);
        if (propertyItemValue == null)
        {
            return string.Empty;
        }

        // Returns the removed value's CSS text, or an empty string when there was none.
        return propertyItemValue.CSSText;
    }

    public string GetPropertyPriority(string propertyName)
    {
        // The entry is looked up by the name's own id. For a shorthand, this looks only at an
        // entry stored under the shorthand's id, not at its longhands.
        PropertyEntry styleDeclarationItem = FindEntry(propertyName);
        if (styleDeclarationItem == null || !styleDeclarationItem.IsImportant())
        {
            return string.Empty;
        }

        // Returns the keyword without the leading "!" that SetProperty adds when building
        // declaration text.
        return "important";
    }

    public void SetProperty(string propertyName, string value)
    {
        // Uses an empty priority, so any importance set before is replaced by whatever the parser
        // produces for "name : value".
        SetProperty(propertyName, value, string.Empty);
    }

    public void SetProperty(string propertyName, string value, string priority)
    {
        // The read-only guard runs before validation, so it applies even to names that would be
        // ignored.
        if (Flags.HasFlag(StyleFlags.CheckFlag))
        {
            CssGuard.ThrowReadOnly();
        }

        // The lowered name is used only for the id check and for removal. The declaration text
        // built below still uses propertyName as given.
        string lowerInvariant = propertyName.ToLower(Culture.Invariant);
        // Unknown property names are ignored silently: no exception and no notification.
        if (NameTable.GetId(lowerInvariant) == -1)
        {
            return;
        }

        // Setting a null or empty value means removal, which carries its own notification.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(lowerInvariant);
            return;
        }
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else
        {
            // Only "important" in any letter case is accepted. Any other priority ignores the
            // whole call without changing anything.
            if (!string.Equals(priority, "important", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Turns the keyword into declaration syntax; for example, "Important" becomes
            // "!Important".
            priority = "!" + priority;
        }

        // For example, ("color", "red", "") gives "color : red ", which TrimEnd reduces to "color
        // : red". With "important" it gives "color : red !important".
        string str = string.Format("{0} : {1} {2}", propertyName, value, priority);

        var parsedDeclaration = (CssStyleDeclaration)NameTable.ParseDeclaration(str.TrimEnd(), null);

        // Merging rather than clearing keeps every other property. An id already present keeps its
        // place in propertyOrder and gets the new entry; a new id is appended.
        foreach (KeyValuePair<int, PropertyEntry> keyValuePair in parsedDeclaration.entries)
            AddEntry(keyValuePair.Value);

        // Notifies even if parsing produced no entries.
        subscribers.OnNext(this);
    }

    internal PropertyEntry FindEntry(PropertyName propertyName)
    {
        return FindEntry(NameTable.GetId(propertyName));
    }

    internal PropertyEntry FindEntry(string propertyName)
    {
        return FindEntry(NameTable.GetId(propertyName));
    }

    /// <summary>
    /// Virtual so derived declarations can change lookup. The base version returns null for an id
    /// that is absent.
    /// </summary>
    internal virtual PropertyEntry FindEntry(int id)
    {
        if (entries.ContainsKey(id))
        {
            return entries[id];
        }

        return null;
    }

    /// <summary>
    /// Creates the entry on first use and appends its id through AddEntry. Callers can therefore
    /// set fields on the result without checking for null.
    /// </summary>
    internal PropertyEntry GetOrCreateEntry(int id)
    {
        PropertyEntry styleDeclarationItem = FindEntry(id);
        if (styleDeclarationItem == null)
        {
            PropertyEntry propertyItem = new PropertyEntry(id);
            AddEntry(propertyItem);
            styleDeclarationItem = propertyItem;
        }
        return styleDeclarationItem;
    }
    /// <summary>
    /// Always sets inherited to false.
    /// </summary>
    public void SetRule(int id, ColorValue value, bool important)
    {
        SetRule(id, value, important, false);
    }

    /// <summary>
    /// Writes value, importance and the inherited flag directly. It does not set HasValue, check
    /// CheckFlag, set ChangeFlag or notify subscribers.
    /// </summary>
    public void SetRule(int id, ColorValue value, bool important, bool inherited)
    {
        PropertyEntry styleDeclarationItem = GetOrCreateEntry(id);
        styleDeclarationItem.SetValue(value);
        styleDeclarationItem.SetImportant(important);
        styleDeclarationItem.SetInherited(inherited);
    }

    public void AssignRule(string propertyName, ColorValue value, bool? important)
    {
        AssignRule(NameTable.GetId(propertyName), value, important);
    }

    /// <summary>
    /// Unlike SetRule, this marks the entry as having a value and sets ChangeFlag on the
    /// declaration. It also skips the read-only gate and notification.
    /// </summary>
    public void AssignRule(int id, ColorValue value, bool? important)
    {
        Flags.SetFlag(StyleFlags.ChangeFlag);
        PropertyEntry styleDeclarationItem = GetOrCreateEntry(id);
        styleDeclarationItem.SetHasValue(true);
        styleDeclarationItem.SetValue(value);
        // A null importance leaves the entry's existing importance untouched; only a supplied true
        // or false overwrites it.
        if (important.HasValue)
        {
            styleDeclarationItem.SetImportant(important.Value);
        }
    }

    /// <summary>
    /// Stores a computed value beside the declared one, creating the entry if needed.
    /// </summary>
    public void ApplyRule(int id, ColorValue value)
    {
        PropertyEntry styleDeclarationItem = GetOrCreateEntry(id);
        // The display id is looked up on every call. The owner rule is captured only when the
        // entry is display, already has a declared value, and nothing was captured before, so
        // later calls never replace it.
        if (styleDeclarationItem.GetId() == NameTable.GetId("display") && styleDeclarationItem.HasValue() && GetOwnerRule() == null)
        {
            SetOwnerRule(styleDeclarationItem.GetValue());
        }

        // The computed value is set after the capture, so the value captured for the owner rule is
        // the declared one.
        styleDeclarationItem.SetComputedValue(value);
    }

    /// <summary>
    /// Keeps propertyOrder and entries in step. For example, with order [3, 7], adding an entry for
    /// id 3 replaces the entry but leaves the order as is, while adding id 8 makes it [3, 7, 8].
    /// </summary>
    private void AddEntry(PropertyEntry entry)
    {
        if (!entries.ContainsKey(entry.GetId()))
        {
            propertyOrder.Add(entry.GetId());
        }

        entries[entry.GetId()] = entry;
    }

    /// <summary>
    /// Empties both collections together so the one-to-one match between them holds.
    /// </summary>
    protected void ClearEntries()
    {
        entries.Clear();
        propertyOrder.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with clones of the source's, so later edits on either
    /// side do not reach the other. The order follows source.entries.Values, not the source's
    /// propertyOrder.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration source)
    {
        ClearEntries();
        foreach (PropertyEntry entry in source.entries.Values)
        {
            AddEntry(entry.Clone());
        }

        // ownerRule and subscribers are left unchanged, and no notification is sent.
        Flags.SetFlag(source.Flags);
    }

    public IEnumerator<string> GetEnumerator()
    {
        // Yields one CSS text per entry, in dictionary order. The non-generic GetEnumerator also
        // returns this one.
        return new StyleTextEnumerator(this);
    }

    private sealed class StyleTextEnumerator : IEnumerator<string>, IDisposable, System.Collections.IEnumerator
    {
        public StyleTextEnumerator(CssStyleDeclaration declaration)
        {
            // Casting the dictionary's struct enumerator to the interface boxes it once. A
            // readonly struct field would copy on each call, and MoveNext would never advance. As
            // with any dictionary enumerator, changing entries during the walk makes MoveNext
            // throw.
            inner = (IEnumerator<PropertyEntry>)declaration.entries.Values.GetEnumerator();
        }

        public void Dispose()
        {
            inner.Dispose();
        }

        public bool MoveNext()
        {
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
        }

        public string Current
        {
            get
            {
                // An entry without a value yields an empty string, so the count of strings always
                // equals Length.
                ColorValue value = inner.Current.GetValue();
                if (!(value == null))
                {
                    return value.CSSText;
                }

                return string.Empty;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        private readonly IEnumerator<PropertyEntry> inner;
    }

    IEnumerator<PropertyEntry> IEnumerable<PropertyEntry>.GetEnumerator()
    {
        // Reached only through the IEnumerable<PropertyEntry> interface. It yields the live entry
        // objects, so changes to them show up in this declaration.
        return new PropertyEntryEnumerator(this);
    }
    private sealed class PropertyEntryEnumerator : IEnumerator<PropertyEntry>, IDisposable, System.Collections.IEnumerator
    {
        private readonly IEnumerator<PropertyEntry> inner;
        public PropertyEntryEnumerator(CssStyleDeclaration declaration)
        {
            // Boxed for the same reason as in StyleTextEnumerator, so MoveNext advances the single
            // copy held in inner.
            inner = (IEnumerator<PropertyEntry>)declaration.entries.Values.GetEnumerator();
        }
        public void Dispose()
        {
            inner.Dispose();
        }
        public bool MoveNext()
        {
            return inner.MoveNext();
        }
        public void Reset()
        {
            inner.Reset();
        }

        public PropertyEntry Current
        {
            get
            {
                return inner.Current;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // The non-generic walk yields the same CSS text strings as GetEnumerator, not
        // PropertyEntry objects.
        return GetEnumerator();
    }

    public override Type GetItemType()
    {
        // Reports the interface type rather than this concrete class.
        return typeof(ICSSStyleDeclaration);
    }

	internal sealed class StyleFlags : StyleFlagsBase
	{
		/// <summary>
		/// The four ids are assigned by the static constructor in registration order and are shared
		/// by every instance.
		/// </summary>
		public static readonly int DefaultFlag;
		public static readonly int CheckFlag;
		public static readonly int ReservedFlag;
		public static readonly int ChangeFlag;
		protected static readonly FlagStore FlagSet;
		static StyleFlags()
		{
			// Each Register call adds a named flag to one shared FlagStore and returns its id,
			// which GetFlagSet later hands to the base class.
			FlagStore flagStore = new FlagStore();
			CheckFlag = flagStore.Register("CSSStyleDeclaration/set_cssText");
			ChangeFlag = flagStore.Register("CSSStyleDeclaration/setPropertyValue");
			ReservedFlag = flagStore.Register("CSSStyleDeclaration/removeProperty");
			DefaultFlag = flagStore.Register("CSSStyleDeclaration");
			FlagSet = flagStore;
		}
		public StyleFlags()
		{
			// Every new flag set starts with DefaultFlag, so a fresh declaration has only that
			// flag.
			SetFlag(StyleFlags.DefaultFlag);
		}
		protected override FlagStore GetFlagSet()
		{
			return StyleFlags.FlagSet;
		}
	}
	/// <summary>
	/// Like every named property below, the getter goes through GetPropertyValue and the setter
	/// through SetProperty with no priority. Assigning null or an empty string therefore removes
	/// the property, and a read-only declaration rejects assignment.
	/// </summary>
	public string Azimuth
	{
		get
		{
			return GetPropertyValue("azimuth");
		}
		set
		{
			SetProperty("azimuth", value, string.Empty);
		}
	}
	/// <summary>
	/// Reading this name goes through the shorthand path in GetPropertyValue only if NameTable
	/// reports it as a shorthand, and writing it follows the same rule in SetProperty and
	/// RemoveProperty.
	/// </summary>
	public string Background
	{
		get
		{
			return GetPropertyValue("background");
		}
		set
		{
			SetProperty("background", value, string.Empty);
		}
	}
	public string BackgroundAttachment
	{
		get
		{
			return GetPropertyValue("background-attachment");
		}
		set
		{
			SetProperty("background-attachment", value, string.Empty);
		}
	}
	public string BackgroundColor
	{
		get
		{
			return GetPropertyValue("background-color");
		}
		set
		{
			SetProperty("background-color", value, string.Empty);
		}
	}
	public string BackgroundImage
	{
		get
		{
			return GetPropertyValue("background-image");
		}
		set
		{
			SetProperty("background-image", value, string.Empty);
		}
	}
	public string BackgroundPosition
	{
		get
		{
			return GetPropertyValue("background-position");
		}
		set
		{
			SetProperty("background-position", value, string.Empty);
		}
	}
	public string BackgroundRepeat
	{
		get
		{
			return GetPropertyValue("background-repeat");
		}
		set
		{
			SetProperty("background-repeat", value, string.Empty);
		}
	}
	public string Border
	{
		get
		{
			return GetPropertyValue("border");
		}
		set
		{
			SetProperty("border", value, string.Empty);
		}
	}
	public string BorderCollapse
	{
		get
		{
			return GetPropertyValue("border-collapse");
		}
		set
		{
			SetProperty("border-collapse", value, string.Empty);
		}
	}
	public string BorderColor
	{
		get
		{
			return GetPropertyValue("border-color");
		}
		set
		{
			SetProperty("border-color", value, string.Empty);
		}
	}
	public string BorderSpacing
	{
		get
		{
			return GetPropertyValue("border-spacing");
		}
		set
		{
			SetProperty("border-spacing", value, string.Empty);
		}
	}
	public string BorderStyle
	{
		get
		{
			return GetPropertyValue("border-style");
		}
		set
		{
			SetProperty("border-style", value, string.Empty);
		}
	}
	public string BorderTop
	{
		get
		{
			return GetPropertyValue("border-top");
		}
		set
		{
			SetProperty("border-top", value, string.Empty);
		}
	}
	public string BorderRight
	{
		get
		{
			return GetPropertyValue("border-right");
		}
		set
		{
			SetProperty("border-right", value, string.Empty);
		}
	}
	public string BorderBottom
	{
		get
		{
			return GetPropertyValue("border-bottom");
		}
		set
		{
			SetProperty("border-bottom", value, string.Empty);
		}
	}
	public string BorderLeft
	{
		get
		{
			return GetPropertyValue("border-left");
		}
		set
		{
			SetProperty("border-left", value, string.Empty);
		}
	}
	public string BorderTopColor
	{
		get
		{
			return GetPropertyValue("border-top-color");
		}
		set
		{
			SetProperty("border-top-color", value, string.Empty);
		}
	}
	public string BorderRightColor
	{
		get
		{
			return GetPropertyValue("border-right-color");
		}
		set
		{
			SetProperty("border-right-color", value, string.Empty);
		}
	}
	public string BorderBottomColor
	{
		get
		{
			return GetPropertyValue("border-bottom-color");
		}
		set
		{
			SetProperty("border-bottom-color", value, string.Empty);
		}
	}
	public string BorderLeftColor
	{
		get
		{
			return GetPropertyValue("border-left-color");
		}
		set
		{
			SetProperty("border-left-color", value, string.Empty);
		}
	}
	public string BorderTopStyle
	{
		get
		{
			return GetPropertyValue("border-top-style");
		}
		set
		{
			SetProperty("border-top-style", value, string.Empty);
		}
	}
	public string BorderRightStyle
	{
		get
		{
			return GetPropertyValue("border-right-style");
		}
		set
		{
			SetProperty("border-right-style", value, string.Empty);
		}
	}
	public string BorderBottomStyle
	{
		get
		{
			return GetPropertyValue("border-bottom-style");
		}
		set
		{
			SetProperty("border-bottom-style", value, string.Empty);
		}
	}
	public string BorderLeftStyle
	{
		get
		{
			return GetPropertyValue("border-left-style");
		}
		set
		{
			SetProperty("border-left-style", value, string.Empty);
		}
	}
	public string BorderTopWidth
	{
		get
		{
			return GetPropertyValue("border-top-width");
		}
		set
		{
			SetProperty("border-top-width", value, string.Empty);
		}
	}
	public string BorderRightWidth
	{
		get
		{
			return GetPropertyValue("border-right-width");
		}
		set
		{
			SetProperty("border-right-width", value, string.Empty);
		}
	}
	public string BorderBottomWidth
	{
		get
		{
			return GetPropertyValue("border-bottom-width");
		}
		set
		{
			SetProperty("border-bottom-width", value, string.Empty);
		}
	}
	public string BorderLeftWidth
	{
		get
		{
			return GetPropertyValue("border-left-width");
		}
		set
		{
			SetProperty("border-left-width", value, string.Empty);
		}
	}
	public string BorderWidth
	{
		get
		{
			return GetPropertyValue("border-width");
		}
		set
		{
			SetProperty("border-width", value, string.Empty);
		}
	}
	public string Bottom
	{
		get
		{
			return GetPropertyValue("bottom");
		}
		set
		{
			SetProperty("bottom", value, string.Empty);
		}
	}
	public string CaptionSide
	{
		get
		{
			return GetPropertyValue("caption-side");
		}
		set
		{
			SetProperty("caption-side", value, string.Empty);
		}
	}
	public string Clear
	{
		get
		{
			return GetPropertyValue("clear");
		}
		set
		{
			SetProperty("clear", value, string.Empty);
		}
	}
	public string Clip
	{
		get
		{
			return GetPropertyValue("clip");
		}
		set
		{
			SetProperty("clip", value, string.Empty);
		}
	}
	public string Color
	{
		get
		{
			return GetPropertyValue("color");
		}
		set
		{
			SetProperty("color", value, string.Empty);
		}
	}
	public string Content
	{
		get
		{
			return GetPropertyValue("content");
		}
		set
		{
			SetProperty("content", value, string.Empty);
		}
	}
	public string CounterIncrement
	{
		get
		{
			return GetPropertyValue("counter-increment");
		}
		set
		{
			SetProperty("counter-increment", value, string.Empty);
		}
	}
	public string CounterReset
	{
		get
		{
			return GetPropertyValue("counter-reset");
		}
		set
		{
			SetProperty("counter-reset", value, string.Empty);
		}
	}
	public string Cue
	{
		get
		{
			return GetPropertyValue("cue");
		}
		set
		{
			SetProperty("cue", value, string.Empty);
		}
	}
	public string CueAfter
	{
		get
		{
			return GetPropertyValue("cue-after");
		}
		set
		{
			SetProperty("cue-after", value, string.Empty);
		}
	}
	public string CueBefore
	{
		get
		{
			return GetPropertyValue("cue-before");
		}
		set
		{
			SetProperty("cue-before", value, string.Empty);
		}
	}
	public string Cursor
	{
		get
		{
			return GetPropertyValue("cursor");
		}
		set
		{
			SetProperty("cursor", value, string.Empty);
		}
	}
	public string Direction
	{
		get
		{
			return GetPropertyValue("direction");
		}
		set
		{
			SetProperty("direction", value, string.Empty);
		}
	}
	public string Display
	{
		get
		{
			return GetPropertyValue("display");
		}
		set
		{
			SetProperty("display", value, string.Empty);
		}
	}
	public string Elevation
	{
		get
		{
			return GetPropertyValue("elevation");
		}
		set
		{
			SetProperty("elevation", value, string.Empty);
		}
	}
	public string EmptyCells
	{
		get
		{
			return GetPropertyValue("empty-cells");
		}
		set
		{
			SetProperty("empty-cells", value, string.Empty);
		}
	}
	public string Float
	{
		get
		{
			return GetPropertyValue("float");
		}
		set
		{
			SetProperty("float", value, string.Empty);
		}
	}
	public string Font
	{
		get
		{
			return GetPropertyValue("font");
		}
		set
		{
			SetProperty("font", value, string.Empty);
		}
	}
	public string FontFamily
	{
		get
		{
			return GetPropertyValue("font-family");
		}
		set
		{
			SetProperty("font-family", value, string.Empty);
		}
	}
	public string FontSize
	{
		get
		{
			return GetPropertyValue("font-size");
		}
		set
		{
			SetProperty("font-size", value, string.Empty);
		}
	}
	public string FontSizeAdjust
	{
		get
		{
			return GetPropertyValue("font-size-adjust");
		}
		set
		{
			SetProperty("font-size-adjust", value, string.Empty);
		}
	}
	public string FontStretch
	{
		get
		{
			return GetPropertyValue("font-stretch");
		}
		set
		{
			SetProperty("font-stretch", value, string.Empty);
		}
	}
	public string FontStyle
	{
		get
		{
			return GetPropertyValue("font-style");
		}
		set
		{
			SetProperty("font-style", value, string.Empty);
		}
	}
	public string FontVariant
	{
		get
		{
			return GetPropertyValue("font-variant");
		}
		set
		{
			SetProperty("font-variant", value, string.Empty);
		}
	}
	public string FontWeight
	{
		get
		{
			return GetPropertyValue("font-weight");
		}
		set
		{
			SetProperty("font-weight", value, string.Empty);
		}
	}
	public string Height
	{
		get
		{
			return GetPropertyValue("height");
		}
		set
		{
			SetProperty("height", value, string.Empty);
		}
	}
	public string Left
	{
		get
		{
			return GetPropertyValue("left");
		}
		set
		{
			SetProperty("left", value, string.Empty);
		}
	}
	public string LetterSpacing
	{
		get
		{
			return GetPropertyValue("letter-spacing");
		}
		set
		{
			SetProperty("letter-spacing", value, string.Empty);
		}
	}
	public string LineHeight
	{
		get
		{
			return GetPropertyValue("line-height");
		}
		set
		{
			SetProperty("line-height", value, string.Empty);
		}
	}
	public string ListStyle
	{
		get
		{
			return GetPropertyValue("list-style");
		}
		set
		{
			SetProperty("list-style", value, string.Empty);
		}
	}
	public string ListStyleImage
	{
		get
		{
			return GetPropertyValue("list-style-image");
		}
		set
		{
			SetProperty("list-style-image", value, string.Empty);
		}
	}
	public string ListStylePosition
	{
		get
		{
			return GetPropertyValue("list-style-position");
		}
		set
		{
			SetProperty("list-style-position", value, string.Empty);
		}
	}
	public string ListStyleType
	{
		get
		{
			return GetPropertyValue("list-style-type");
		}
		set
		{
			SetProperty("list-style-type", value, string.Empty);
		}
	}
	public string Margin
	{
		get
		{
			return GetPropertyValue("margin");
		}
		set
		{
			SetProperty("margin", value, string.Empty);
		}
	}
	public string MarginTop
	{
		get
		{
			return GetPropertyValue("margin-top");
		}
		set
		{
			SetProperty("margin-top", value, string.Empty);
		}
	}
	public string MarginRight
	{
		get
		{
			return GetPropertyValue("margin-right");
		}
		set
		{
			SetProperty("margin-right", value, string.Empty);
		}
	}
	public string MarginBottom
	{
		get
		{
			return GetPropertyValue("margin-bottom");
		}
		set
		{
			SetProperty("margin-bottom", value, string.Empty);
		}
	}
	public string MarginLeft
	{
		get
		{
			return GetPropertyValue("margin-left");
		}
		set
		{
			SetProperty("margin-left", value, string.Empty);
		}
	}
	public string MarkerOffset
	{
		get
		{
			return GetPropertyValue("marker-offset");
		}
		set
		{
			SetProperty("marker-offset", value, string.Empty);
		}
	}
	public string Marks
	{
		get
		{
			return GetPropertyValue("marks");
		}
		set
		{
			SetProperty("marks", value, string.Empty);
		}
	}
	public string MaxHeight
	{
		get
		{
			return GetPropertyValue("max-height");
		}
		set
		{
			SetProperty("max-height", value, string.Empty);
		}
	}
	public string MaxWidth
	{
		get
		{
			return GetPropertyValue("max-width");
		}
		set
		{
			SetProperty("max-width", value, string.Empty);
		}
	}
	public string MinHeight
	{
		get
		{
			return GetPropertyValue("min-height");
		}
		set
		{
			SetProperty("min-height", value, string.Empty);
		}
	}
	public string MinWidth
	{
		get
		{
			return GetPropertyValue("min-width");
		}
		set
		{
			SetProperty("min-width", value, string.Empty);
		}
	}
	public string Orphans
	{
		get
		{
			return GetPropertyValue("orphans");
		}
		set
		{
			SetProperty("orphans", value, string.Empty);
		}
	}
	public string Outline
	{
		get
		{
			return GetPropertyValue("outline");
		}
		set
		{
			SetProperty("outline", value, string.Empty);
		}
	}
	public string OutlineColor
	{
		get
		{
			return GetPropertyValue("outline-color");
		}
		set
		{
			SetProperty("outline-color", value, string.Empty);
		}
	}
	public string OutlineStyle
	{
		get
		{
			return GetPropertyValue("outline-style");
		}
		set
		{
			SetProperty("outline-style", value, string.Empty);
		}
	}
	public string OutlineWidth
	{
		get
		{
			return GetPropertyValue("outline-width");
		}
		set
		{
			SetProperty("outline-width", value, string.Empty);
		}
	}
	public string Overflow
	{
		get
		{
			return GetPropertyValue("overflow");
		}
		set
		{
			SetProperty("overflow", value, string.Empty);
		}
	}
	public string Padding
	{
		get
		{
			return GetPropertyValue("padding");
		}
		set
		{
			SetProperty("padding", value, string.Empty);
		}
	}
	public string PaddingTop
	{
		get
		{
			return GetPropertyValue("padding-top");
		}
		set
		{
			SetProperty("padding-top", value, string.Empty);
		}
	}
	public string PaddingRight
	{
		get
		{
			return GetPropertyValue("padding-right");
		}
		set
		{
			SetProperty("padding-right", value, string.Empty);
		}
	}
	public string PaddingBottom
	{
		get
		{
			return GetPropertyValue("padding-bottom");
		}
		set
		{
			SetProperty("padding-bottom", value, string.Empty);
		}
	}
	public string PaddingLeft
	{
		get
		{
			return GetPropertyValue("padding-left");
		}
		set
		{
			SetProperty("padding-left", value, string.Empty);
		}
	}
	public string Page
	{
		get
		{
			return GetPropertyValue("page");
		}
		set
		{
			SetProperty("page", value, string.Empty);
		}
	}
	public string PageBreakAfter
	{
		get
		{
			return GetPropertyValue("page-break-after");
		}
		set
		{
			SetProperty("page-break-after", value, string.Empty);
		}
	}
	public string PageBreakBefore
	{
		get
		{
			return GetPropertyValue("page-break-before");
		}
		set
		{
			SetProperty("page-break-before", value, string.Empty);
		}
	}
	public string PageBreakInside
	{
		get
		{
			return GetPropertyValue("page-break-inside");
		}
		set
		{
			SetProperty("page-break-inside", value, string.Empty);
		}
	}
	public string Pause
	{
		get
		{
			return GetPropertyValue("pause");
		}
		set
		{
			SetProperty("pause", value, string.Empty);
		}
	}
	public string PauseAfter
	{
		get
		{
			return GetPropertyValue("pause-after");
		}
		set
		{
			SetProperty("pause-after", value, string.Empty);
		}
	}
	public string PauseBefore
	{
		get
		{
			return GetPropertyValue("pause-before");
		}
		set
		{
			SetProperty("pause-before", value, string.Empty);
		}
	}
	public string Pitch
	{
		get
		{
			return GetPropertyValue("pitch");
		}
		set
		{
			SetProperty("pitch", value, string.Empty);
		}
	}
	public string PitchRange
	{
		get
		{
			return GetPropertyValue("pitch-range");
		}
		set
		{
			SetProperty("pitch-range", value, string.Empty);
		}
	}
	public string PlayDuring
	{
		get
		{
			return GetPropertyValue("play-during");
		}
		set
		{
			SetProperty("play-during", value, string.Empty);
		}
	}
	public string Position
	{
		get
		{
			return GetPropertyValue("position");
		}
		set
		{
			SetProperty("position", value, string.Empty);
		}
	}
	public string Quotes
	{
		get
		{
			return GetPropertyValue("quotes");
		}
		set
		{
			SetProperty("quotes", value, string.Empty);
		}
	}
	public string Richness
	{
		get
		{
			return GetPropertyValue("richness");
		}
		set
		{
			SetProperty("richness", value, string.Empty);
		}
	}
	public string Right
	{
		get
		{
			return GetPropertyValue("right");
		}
		set
		{
			SetProperty("right", value, string.Empty);
		}
	}
	public string Size
	{
		get
		{
			return GetPropertyValue("size");
		}
		set
		{
			SetProperty("size", value, string.Empty);
		}
	}
	public string Speak
	{
		get
		{
			return GetPropertyValue("speak");
		}
		set
		{
			SetProperty("speak", value, string.Empty);
		}
	}
	public string SpeakHeader
	{
		get
		{
			return GetPropertyValue("speak-header");
		}
		set
		{
			SetProperty("speak-header", value, string.Empty);
		}
	}
	public string SpeakNumeral
	{
		get
		{
			return GetPropertyValue("speak-numeral");
		}
		set
		{
			SetProperty("speak-numeral", value, string.Empty);
		}
	}
	public string SpeakPunctuation
	{
		get
		{
			return GetPropertyValue("speak-punctuation");
		}
		set
		{
			SetProperty("speak-punctuation", value, string.Empty);
		}
	}
	public string SpeechRate
	{
		get
		{
			return GetPropertyValue("speech-rate");
		}
		set
		{
			SetProperty("speech-rate", value, string.Empty);
		}
	}
	public string Stress
	{
		get
		{
			return GetPropertyValue("stress");
		}
		set
		{
			SetProperty("stress", value, string.Empty);
		}
	}
	public string TableLayout
	{
		get
		{
			return GetPropertyValue("table-layout");
		}
		set
		{
			SetProperty("table-layout", value, string.Empty);
		}
	}
	public string TextAlign
	{
		get
		{
			return GetPropertyValue("text-align");
		}
		set
		{
			SetProperty("text-align", value, string.Empty);
		}
	}
	public string TextDecoration
	{
		get
		{
			return GetPropertyValue("text-decoration");
		}
		set
		{
			SetProperty("text-decoration", value, string.Empty);
		}
	}
	public string TextIndent
	{
		get
		{
			return GetPropertyValue("text-indent");
		}
		set
		{
			SetProperty("text-indent", value, string.Empty);
		}
	}
	public string TextShadow
	{
		get
		{
			return GetPropertyValue("text-shadow");
		}
		set
		{
			SetProperty("text-shadow", value, string.Empty);
		}
	}
	public string TextTransform
	{
		get
		{
			return GetPropertyValue("text-transform");
		}
		set
		{
			SetProperty("text-transform", value, string.Empty);
		}
	}
	public string Top
	{
		get
		{
			return GetPropertyValue("top");
		}
		set
		{
			SetProperty("top", value, string.Empty);
		}
	}
	public string UnicodeBidi
	{
		get
		{
			return GetPropertyValue("unicode-bidi");
		}
		set
		{
			SetProperty("unicode-bidi", value, string.Empty);
		}
	}
	public string VerticalAlign
	{
		get
		{
			return GetPropertyValue("vertical-align");
		}
		set
		{
			SetProperty("vertical-align", value, string.Empty);
		}
	}
	public string Visibility
	{
		get
		{
			return GetPropertyValue("visibility");
		}
		set
		{
			SetProperty("visibility", value, string.Empty);
		}
	}
	public string VoiceFamily
	{
		get
		{
			return GetPropertyValue("voice-family");
		}
		set
		{
			SetProperty("voice-family", value, string.Empty);
		}
	}
	public string Volume
	{
		get
		{
			return GetPropertyValue("volume");
		}
		set
		{
			SetProperty("volume", value, string.Empty);
		}
	}
	public string WhiteSpace
	{
		get
		{
			return GetPropertyValue("white-space");
		}
		set
		{
			SetProperty("white-space", value, string.Empty);
		}
	}
	public string Widows
	{
		get
		{
			return GetPropertyValue("widows");
		}
		set
		{
			SetProperty("widows", value, string.Empty);
		}
	}
	public string Width
	{
		get
		{
			return GetPropertyValue("width");
		}
		set
		{
			SetProperty("width", value, string.Empty);
		}
	}
	public string WordSpacing
	{
		get
		{
			return GetPropertyValue("word-spacing");
		}
		set
		{
			SetProperty("word-spacing", value, string.Empty);
		}
	}
	public string ZIndex
	{
		get
		{
			return GetPropertyValue("z-index");
		}
		set
		{
			SetProperty("Z-index", value, string.Empty);
		}
	}
	/// <summary>
	/// The grid properties use the same wrapper pattern. Their names are resolved through
	/// NameTable, so SetProperty ignores them silently if the pool has no id for them.
	/// </summary>
	public string GridTemplateColumns
	{
		get
		{
			return GetPropertyValue("grid-template-columns");
		}
		set
		{
			SetProperty("grid-template-columns", value, string.Empty);
		}
	}
	public string GridTemplateRows
	{
		get
		{
			return GetPropertyValue("grid-template-rows");
		}
		set
		{
			SetProperty("grid-template-rows", value, string.Empty);
		}
	}
	public string GridTemplateAreas
	{
		get
		{
			return GetPropertyValue("grid-template-areas");
		}
		set
		{
			SetProperty("grid-template-areas", value, string.Empty);
		}
	}
    /// <summary>
    /// The returned handle comes from the subscriber list. Observers then receive this declaration
    /// after each CSSText, SetProperty or RemoveProperty change.
    /// </summary>
    public IDisposable Subscribe(IEventObserver<CssStyleDeclaration> observer)
    {
        return subscribers.Subscribe(observer);
    }

    /// <summary>
    /// Only the disposing path does anything. It disposes the subscriber list, sets it to null and
    /// empties both entry collections together.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            // The null check lets Dispose be called more than once.
            if (subscribers != null)
            {
                subscribers.Dispose();
                subscribers = null;
            }
            entries.Clear();
            propertyOrder.Clear();
        }
    }

    /// <summary>
    /// Dispose should be the last call on a declaration: afterwards subscribers is null, and the
    /// methods that notify dereference it.
    /// </summary>
    public void Dispose()
    {
        ReleaseResources(true);
    }
}
