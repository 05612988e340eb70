/*
 * Holds one CSS declaration block as property entries keyed by the integer property index that
 * Context assigns to each property name. A separate list records the order in which each index was
 * first added, and the positional indexer reads that list. Text input from the CSSText setter and
 * SetProperty is parsed by Context into a temporary declaration, and that declaration's entries
 * are merged into this one. The string-based mutators check the ReadOnly flag and then notify
 * subscribers. The index-based SetValue, AddValue and SetRawValue do neither. Every named accessor
 * such as Color or Margin forwards to GetPropertyValue or SetProperty with a lowercase CSS name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class CssStyleDeclaration : CssNode, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, IDeclarationList, IEnumerable<PropertyEntry>, IDisposable, IObservableSource<CssStyleDeclaration>
{
	/// <summary>
	/// Maps property names to indexes and back, and parses declaration text. Every lookup and parse
	/// in this class goes through it.
	/// </summary>
	internal readonly CssContext Context;

	/// <summary>
	/// Set only by SetRawValue. It keeps the display value that was in place before the first raw
	/// overwrite of a specified display entry.
	/// </summary>
	private CssValue originalDisplayValue;

	/// <summary>
	/// Property indexes in the order they were first added. AddEntry appends an index only when it
	/// is new, so replacing an entry keeps its position. RemoveProperty and the clear paths keep
	/// this list in step with entries.
	/// </summary>
	private readonly List<int> order = new List<int>();

	/// <summary>
	/// Stores the entry for each property index. At most one entry exists per property.
	/// </summary>
	private Dictionary<int, PropertyEntry> entries = new Dictionary<int, PropertyEntry>();

	/// <summary>
	/// Set to null by Dispose2. It tells subscribers about changes made through the CSSText setter,
	/// SetProperty and RemoveProperty.
	/// </summary>
	private ChangeNotifier<CssStyleDeclaration> notifier = new ChangeNotifier<CssStyleDeclaration>();

	/// <summary>
	/// Each new instance starts with the Default flag (see the StyleFlags constructor). CopyFrom
	/// and AddValue add flags later.
	/// </summary>
	public readonly StyleFlags flags = new StyleFlags();

	internal CssStyleDeclaration(CssContext context)
	{
		// Calls GetDocument on the context immediately, so the context must already be attached to
		// a document when a declaration is built.
		context.GetDocument().GetSettings().Metrics.Increment();
		Context = context;
	}

	public CssValue OriginalDisplayValue
	{
		get
		{
			return originalDisplayValue;
		}
		private set
		{
			originalDisplayValue = value;
		}
	}

	/// <summary>
	/// The getter serializes the whole block. The setter replaces the block entirely.
	/// </summary>
	public string CSSText
	{
		get
		{
			return CssSerializer.Serialize(this);
		}
		set
		{
			if (flags.HasFlag(StyleFlags.ReadOnly))
			{
				ReadOnlyGuard.ThrowReadOnly();
			}
			// Both collections are cleared before parsing, so a null or empty value leaves the
			// declaration empty and still notifies subscribers.
			entries.Clear();
			order.Clear();
			if (!string.IsNullOrEmpty(value))
			{
				// The parse result must be a CssStyleDeclaration, because its private entries are
				// read directly. Its PropertyEntry objects are adopted as they are, not cloned.
				foreach (KeyValuePair<int, PropertyEntry> item in ((CssStyleDeclaration)Context.ParseDeclaration(value, null)).entries)
				{
					AddEntry(item.Value);
				}
			}
			notifier.Notify(this);
		}
	}

	/// <summary>
	/// Counts the entries in the dictionary. Because AddEntry and the removal paths keep the order
	/// list in step, this equals the highest valid indexer position plus one.
	/// </summary>
	public virtual int Length => entries.Count;

	public string this[int index]
	{
		get
		{
			// An out-of-range position returns an empty string instead of throwing. For example,
			// with 3 entries, index 3 fails because order.Count - 1 = 2 is less than 3, and index
			// -1 fails the first test.
			if (index < 0 || order.Count - 1 < index)
			{
				return string.Empty;
			}
			// Translates the position into a property index, then into the stored entry, and
			// finally into the property's name through Context.
			int num = order[index];
			PropertyEntry entry = FindEntry(num);
			if (entry == null)
			{
				return string.Empty;
			}
			return Context.GetPropertyName(entry.GetIndex());
		}
	}

	public virtual ICssRule ParentRule => null;

	/// <summary>
	/// Only specified entries count as present. An entry created by EnsureEntry or SetValue without
	/// being marked specified gives false here, while GetValue still returns its value.
	/// </summary>
	public bool TryGetValue(int nameIndex, out CssValue declaration)
	{
		PropertyEntry entry = FindEntry(nameIndex);
		if (entry != null && entry.IsSpecified())
		{
			declaration = entry.GetValue();
			return true;
		}
		declaration = null;
		return false;
	}

	/// <summary>
	/// Returns false both when the property has no entry and when its entry is not marked
	/// important.
	/// </summary>
	public bool IsImportant(int nameIndex)
	{
		PropertyEntry entry = FindEntry(nameIndex);
		return entry != null && entry.IsImportant();
	}

	public string GetPropertyValue(string propertyName)
	{
		int propertyIndex = Context.GetPropertyIndex(propertyName);
		// GetValue returns null when the property has no entry, and that case yields an empty
		// string rather than null.
		CssValue value = GetValue(propertyIndex);
		if (value == null)
		{
			return string.Empty;
		}
		CssValue cssValue = value;
		ValueFormatOptions options = new ValueFormatOptions();
		// The stored entry's implicit flag sets the embed-fonts option, so the same value can
		// serialize differently depending on whether it was set implicitly.
		options.SetEmbedFonts(entries[propertyIndex].IsImplicit());
		return CssSerializer.Serialize(cssValue, options);
	}

	public CssValue GetPropertyCssValue(string propertyName)
	{
		return GetValue(Context.GetPropertyIndex(propertyName));
	}

	public CssValue GetValue(PropertyName name)
	{
		return GetValue(Context.GetPropertyIndex(name));
	}

	/// <summary>
	/// Returns null when the property has no entry. It ignores the specified flag, unlike
	/// TryGetValue.
	/// </summary>
	public virtual CssValue GetValue(int propertyIndex)
	{
		PropertyEntry entry = FindEntry(propertyIndex);
		if (entry == null)
		{
			return null;
		}
		return entry.GetValue();
	}

	public string RemoveProperty(string propertyName)
	{
		if (flags.HasFlag(StyleFlags.ReadOnly))
		{
			ReadOnlyGuard.ThrowReadOnly();
		}
		// The name is looked up as given. SetProperty passes an already lowercased name.
		PropertyEntry entry = FindEntry(propertyName);
		if (entry == null)
		{
			return string.Empty;
		}
		// The value is read before the entry is removed, so its CSS text can still be returned
		// afterwards.
		CssValue value = GetValue(entry.GetIndex());
		entries.Remove(entry.GetIndex());
		order.Remove(entry.GetIndex());
		// Notifies only when an entry was actually removed. An absent property returns an empty
		// string with no notification.
		notifier.Notify(this);
		return value == null ? string.Empty : value.CSSText;
	}

	public string GetPropertyPriority(string propertyName)
	{
		PropertyEntry entry = FindEntry(propertyName);
		if (entry == null || !entry.IsImportant())
		{
			return string.Empty;
		}
		// Returns the bare keyword without the leading "!".
		return "important";
	}

	/// <summary>
	/// Uses no priority, so the property is stored as not important.
	/// </summary>
	public void SetProperty(string propertyName, string newPropertyValue)
	{
		SetProperty(propertyName, newPropertyValue, string.Empty);
	}

	public void SetProperty(string propertyName, string newPropertyValue, string priority)
	{
		if (flags.HasFlag(StyleFlags.ReadOnly))
		{
			ReadOnlyGuard.ThrowReadOnly();
		}
		// The name is lowercased with the invariant culture for the lookup, but the caller's
		// original spelling is what goes into the formatted declaration text.
		string text = propertyName.ToLower(TextCulture.Invariant);
		if (Context.GetPropertyIndex(text) == -1)
		{
			// A property name the context does not know is ignored without an error or a
			// notification.
			return;
		}
		if (string.IsNullOrEmpty(newPropertyValue))
		{
			// A null or empty value removes the property. RemoveProperty then handles both the
			// notification and the read-only check.
			RemoveProperty(text);
			return;
		}
		if (string.IsNullOrEmpty(priority))
		{
			priority = string.Empty;
		}
		else
		{
			// Any priority other than a case-insensitive "important" makes the whole call do
			// nothing. For example, "IMPORTANT" becomes "!IMPORTANT", while "high" returns at
			// once.
			if (!"important".Equals(priority, StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			priority = "!" + priority;
		}
		// Builds a one-property declaration from a format string that takes the name, value and
		// priority in that order. The string is parsed in the same way as the CSSText setter.
		string text2 = string.Format(StringTable.GetString(-1310194768), propertyName, newPropertyValue, priority);
		foreach (KeyValuePair<int, PropertyEntry> item in ((CssStyleDeclaration)Context.ParseDeclaration(text2, null)).entries)
		{
			// Every entry the parse yields is merged. An existing entry with the same index is
			// replaced but keeps its position in the order list.
			AddEntry(item.Value);
		}
		// Notifies even when the parse yields no entries.
		notifier.Notify(this);
	}

	internal PropertyEntry FindEntry(PropertyName name)
	{
		return FindEntry(Context.GetPropertyIndex(name));
	}

	internal PropertyEntry FindEntry(string name)
	{
		return FindEntry(Context.GetPropertyIndex(name));
	}

	/// <summary>
	/// Returns null when the property has no entry. The named overloads resolve the index through
	/// Context first.
	/// </summary>
	internal virtual PropertyEntry FindEntry(int propertyIndex)
	{
		if (entries.ContainsKey(propertyIndex))
		{
			return entries[propertyIndex];
		}
		return null;
	}

	/// <summary>
	/// Returns the existing entry or creates a blank one. A new entry is registered at the end of
	/// the order list, so it also becomes visible to the indexer and Length.
	/// </summary>
	internal PropertyEntry EnsureEntry(int propertyIndex)
	{
		PropertyEntry entry = FindEntry(propertyIndex);
		if (entry == null)
		{
			PropertyEntry created = (entry = new PropertyEntry(propertyIndex));
			AddEntry(created);
		}
		return entry;
	}

	/// <summary>
	/// Sets a value that is not marked implicit.
	/// </summary>
	public void SetValue(int propertyIndex, CssValue propertyValue, bool isImportant)
	{
		SetValue(propertyIndex, propertyValue, isImportant, isImplicit: false);
	}

	/// <summary>
	/// Writes the value, importance and implicit flag on the entry without checking ReadOnly and
	/// without notifying subscribers. The specified flag of the entry is not changed.
	/// </summary>
	public void SetValue(int propertyIndex, CssValue propertyValue, bool isImportant, bool isImplicit)
	{
		PropertyEntry entry = EnsureEntry(propertyIndex);
		entry.SetValue(propertyValue);
		entry.SetImportant(isImportant);
		entry.SetImplicit(isImplicit);
	}

	public void AddValue(string name, CssValue propertyValue, bool? isImportant)
	{
		AddValue(Context.GetPropertyIndex(name), propertyValue, isImportant);
	}

	public void AddValue(int nameIndex, CssValue propertyValue, bool? isImportant)
	{
		// Marks the whole declaration Assignable whenever any value is added through this path.
		flags.SetFlag(StyleFlags.Assignable);
		PropertyEntry entry = EnsureEntry(nameIndex);
		// Marks the entry specified, so TryGetValue will report it.
		entry.SetSpecified(value: true);
		entry.SetValue(propertyValue);
		// A null isImportant leaves the importance of an existing entry unchanged. A newly created
		// entry keeps its default.
		if (isImportant.HasValue)
		{
			entry.SetImportant(isImportant.Value);
		}
	}

	/// <summary>
	/// Stores a value through AssignValue rather than SetValue. It does not check ReadOnly and does
	/// not notify subscribers.
	/// </summary>
	public void SetRawValue(int nameIndex, CssValue propertyValue)
	{
		PropertyEntry entry = EnsureEntry(nameIndex);
		// Keeps the previous display value, but only the first time a specified display entry is
		// overwritten. For example, display "block" followed by a raw "none" records "block", and
		// a later raw "inline" still leaves "block" recorded.
		if (entry.GetIndex() == Context.GetPropertyIndex("display") && entry.IsSpecified() && OriginalDisplayValue == null)
		{
			OriginalDisplayValue = entry.GetValue();
		}
		entry.AssignValue(propertyValue);
	}

	/// <summary>
	/// Adds or replaces an entry while keeping entries and order in step. It is the only shown path
	/// that appends to the order list.
	/// </summary>
	private void AddEntry(PropertyEntry item)
	{
		if (!entries.ContainsKey(item.GetIndex()))
		{
			order.Add(item.GetIndex());
		}
		entries[item.GetIndex()] = item;
	}

	/// <summary>
	/// Empties the declaration without a ReadOnly check and without a notification.
	/// </summary>
	protected void Clear2()
	{
		entries.Clear();
		order.Clear();
	}

	/// <summary>
	/// Replaces this declaration's entries with clones of the source's entries and then applies the
	/// source's flags. Subscribers are not notified.
	/// </summary>
	public void CopyFrom(CssStyleDeclaration rule)
	{
		Clear2();
		// The order list is rebuilt from the source dictionary's value enumeration, not from the
		// source's own order list.
		foreach (PropertyEntry value in rule.entries.Values)
		{
			// Each entry is cloned, so later changes to the source's entry objects are not made
			// through the same references.
			PropertyEntry copy = (PropertyEntry)value.Clone();
			AddEntry(copy);
		}
		flags.SetFlag(rule.flags);
	}

	/// <summary>
	/// Yields the CSS text of each entry's value, in dictionary enumeration order rather than the
	/// order used by the indexer.
	/// </summary>
	public IEnumerator<string> GetEnumerator()
	{
		return new TextEnumerator(this);
	}

	/// <summary>
	/// Yields the stored PropertyEntry objects themselves, in dictionary order.
	/// </summary>
	IEnumerator<PropertyEntry> IEnumerable<PropertyEntry>.GetEnumerator()
	{
		return new ValueEnumerator(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Reports ICssStyleDeclaration as the interface type for this node.
	/// </summary>
	public override Type GetInterfaceType()
	{
		return typeof(ICssStyleDeclaration);
	}

	/// <summary>
	/// Each named accessor follows the same pattern. The getter returns an empty string when the
	/// property is unset. The setter goes through SetProperty with no priority, so null or empty
	/// removes the property and a read-only declaration throws.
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

	/// <summary>
	/// Setting display through this accessor goes through SetProperty and not SetRawValue, so it
	/// never fills OriginalDisplayValue.
	/// </summary>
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

	/// <summary>
	/// Like every getter here, the font getter's output depends on the entry's implicit flag, which
	/// GetPropertyValue passes to the serializer as the embed-fonts option.
	/// </summary>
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
			SetProperty("z-index", value, string.Empty);
		}
	}

	/// <summary>
	/// Observers receive this declaration after a change made through the CSSText setter,
	/// SetProperty or RemoveProperty. SetValue, AddValue, SetRawValue and CopyFrom do not notify
	/// them.
	/// </summary>
	public IDisposable Subscribe(IObserver2<CssStyleDeclaration> writer)
	{
		return notifier.Subscribe(writer);
	}

	protected virtual void Dispose2(bool disposing)
	{
		// When disposing is false, nothing is released.
		if (disposing)
		{
			// The null check lets Dispose be called more than once. The notifier is disposed only
			// the first time.
			if (notifier != null)
			{
				notifier.Dispose();
				notifier = null;
			}
			// The entries are cleared without a notification, because the notifier is already gone
			// at this point.
			entries.Clear();
			order.Clear();
		}
	}

	public void Dispose()
	{
		Dispose2(disposing: true);
	}

	/// <summary>
	/// Adapts the dictionary's value enumerator to IEnumerator of PropertyEntry. It inherits that
	/// enumerator's rule that the dictionary must not change while enumeration is in progress.
	/// </summary>
	private sealed class ValueEnumerator : IEnumerator<PropertyEntry>, IDisposable, IEnumerator
	{
		private readonly IEnumerator<PropertyEntry> inner;

		public ValueEnumerator(CssStyleDeclaration obj)
		{
			// The struct enumerator is boxed once into the interface field, so MoveNext advances a
			// single shared state instead of copies.
			inner = (IEnumerator<PropertyEntry>)obj.entries.Values.GetEnumerator();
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

		public PropertyEntry Current => inner.Current;

		object IEnumerator.Current => Current;
	}

	/// <summary>
	/// Walks the same dictionary values as ValueEnumerator but exposes each entry's value as CSS
	/// text.
	/// </summary>
	private sealed class TextEnumerator : IEnumerator<string>, IDisposable, IEnumerator
	{
		private readonly IEnumerator<PropertyEntry> inner;

		public TextEnumerator(CssStyleDeclaration obj)
		{
			inner = (IEnumerator<PropertyEntry>)obj.entries.Values.GetEnumerator();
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
				// An entry with no value yields an empty string, so the sequence always has one
				// item per entry.
				CssValue value = inner.Current.GetValue();
				if (!(value != null))
				{
					return string.Empty;
				}
				return value.CSSText;
			}
		}

		object IEnumerator.Current => Current;
	}

	/// <summary>
	/// Flag set for declarations, with its own registry of four named flags.
	/// </summary>
	internal sealed class StyleFlags : FlagSet
	{
		public static readonly int Default;

		public static readonly int ReadOnly;

		public static readonly int Computed;

		public static readonly int Assignable;

		protected static readonly FlagRegistry Registry;

		/// <summary>
		/// Registers the flags in the order ReadOnly, Assignable, Computed, Default. Each one gets
		/// the identifier that the registry returns for it.
		/// </summary>
		static StyleFlags()
		{
			FlagRegistry registry = new FlagRegistry();
			int readOnly = registry.Register(StringTable.GetString(-1310194747));
			int assignable = registry.Register(StringTable.GetString(-1310194699));
			int computed = registry.Register(StringTable.GetString(-1310194714));
			Default = registry.Register(StringTable.GetString(-1310194794));
			Registry = registry;
			ReadOnly = readOnly;
			Assignable = assignable;
			Computed = computed;
		}

		/// <summary>
		/// Every instance starts with the Default flag set.
		/// </summary>
		public StyleFlags()
		{
			SetFlag(Default);
		}

		/// <summary>
		/// Points the FlagSet base at the registry shared by all StyleFlags instances.
		/// </summary>
		protected override FlagRegistry GetRegistry()
		{
			return Registry;
		}
	}
}
