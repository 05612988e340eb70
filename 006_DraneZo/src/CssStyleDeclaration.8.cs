/// <summary>
/// Holds a set of CSS declarations keyed by integer property ids, and remembers the order in which
/// each id was first added so that positional access stays stable. Text enters through CSSText or
/// SetProperty(string, ...). Both hand a declaration string to the context's parser, merge the
/// parsed declaration's entries into this one and then notify subscribers. The int-keyed setters
/// SetValue, SetProperty(int, ...) and SetDisplayValue change entries directly and raise no
/// notification. Reads go through FindEntry, while grouped keys are assembled by a GroupingStepBase
/// from this declaration. The long run of named properties forwards each one to GetPropertyValue
/// and SetProperty.
/// </summary>
internal class CssStyleDeclaration : NotifyingObject, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle, System.Collections.Generic.IEnumerable<CssEntry>, System.IDisposable, IObservableSource<CssStyleDeclaration>
{
	internal readonly Context context;

	/// <summary>
	/// Holds the value an entry held before SetDisplayValue first replaced its display value. It is
	/// captured once and never reset here.
	/// </summary>
	private CssValue originalDisplayValue;

	/// <summary>
	/// Keys in first-insertion order, which gives the order for the integer indexer and
	/// IndexOfProperty. SetEntry appends a key only when entries lacks it, so each key appears at
	/// most once and a replaced entry keeps its slot.
	/// </summary>
	private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();

	/// <summary>
	/// Property entries by integer key. The key of each entry equals its gdut() value, because
	/// SetEntry stores it that way. The key set should always match propertyOrder, so every removal
	/// or clear must touch both collections.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, CssEntry> entries = new System.Collections.Generic.Dictionary<int, CssEntry>();

	/// <summary>
	/// Subscribers told through OnSuccess after each string-based change. Dispose2 sets this field
	/// to null.
	/// </summary>
	private ObserverList<CssStyleDeclaration> observers = new ObserverList<CssStyleDeclaration>();

	/// <summary>
	/// Per-instance state bits. The constructor of StyleFlags starts with InitialFlag set, and the
	/// string-based mutators check ReadOnlyFlag.
	/// </summary>
	public readonly StyleFlags Flags = new StyleFlags();

	internal CssStyleDeclaration(Context context)
	{
		// This call on the context's chain runs once for every declaration built, before the
		// context is stored. A null context fails here.
		context.cvju().bsef().Metrics.dwnc();
		this.context = context;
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
	/// Reading serializes the whole declaration through CssSerializer. Writing replaces every entry
	/// with those parsed from the given text.
	/// </summary>
	public string CSSText
	{
		get
		{
			return CssSerializer.fqjf((ICssStyleDeclaration)this);
		}
		set
		{
			// When the read-only flag is set, ParseErrors.dsov() is called before anything is
			// cleared. The replacement goes ahead only if that call returns.
			if (Flags.dwbu(StyleFlags.ReadOnlyFlag))
			{
				ParseErrors.dsov();
			}
			// Both collections are cleared together so that propertyOrder never keeps keys without
			// entries. A null or empty value therefore leaves the declaration empty.
			entries.Clear();
			propertyOrder.Clear();
			if (!string.IsNullOrEmpty(value))
			{
				// The context parses the text into a separate declaration, and its entries are
				// merged here. The same CssEntry objects are stored, and they enter propertyOrder
				// in the parsed dictionary's enumeration order.
				foreach (System.Collections.Generic.KeyValuePair<int, CssEntry> current in ((CssStyleDeclaration)context.__na0c20bd1cac62705f12e379f(value, null)).entries)
				{
					SetEntry(current.Value);
				}
			}
			// Subscribers are notified once after the merge, even when the value was empty and
			// nothing was added.
			observers.OnSuccess(this);
		}
	}

	/// <summary>
	/// Counts entries, which matches propertyOrder.Count as long as the two stay in step.
	/// </summary>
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
			// A negative index or one past the end yields an empty string. For example, with three
			// properties, Count - 1 is 2, so index 3 is rejected.
			if (index < 0 || propertyOrder.Count - 1 < index)
			{
				return string.Empty;
			}
			int key = propertyOrder[index];
			// The entry is looked up again by key, so a key left in propertyOrder without an entry
			// still yields an empty string.
			CssEntry entry = FindEntry(key);
			if (entry == null)
			{
				return string.Empty;
			}
			// The result is whatever context.cvjy gives for the entry's key. It is not the
			// property value.
			return context.cvjy(entry.gdut());
		}
	}

	internal int IndexOfProperty(string propertyName)
	{
		// An empty name short-circuits to -1 before the context lookup. A null name is not handled
		// and fails on Length.
		if (propertyName.Length == 0)
		{
			return -1;
		}
		int item = context.cvjz(propertyName);
		// The position follows first-insertion order. It is -1 when the key was never added or has
		// been removed.
		return propertyOrder.IndexOf(item);
	}

	public virtual ICssRule2 ParentRule => null;

	/// <summary>
	/// An entry alone is not enough: gdvb() must also be true. An entry made by GetOrCreateEntry
	/// with no value set can therefore report false.
	/// </summary>
	public bool TryGetValue(int key, out CssValue value)
	{
		CssEntry entry = FindEntry(key);
		if (entry != null && entry.gdvb())
		{
			value = entry.gdvf();
			return true;
		}
		value = null;
		return false;
	}

	public bool HasValue(int key)
	{
		CssEntry entry = FindEntry(key);
		return entry != null && entry.gdvb();
	}

	/// <summary>
	/// Produces serialized text for one property, or an empty string when there is nothing to show.
	/// </summary>
	public string GetPropertyValue(string propertyName)
	{
		int key = context.cvjz(propertyName);
		CssValue value = null;
		bool strict = false;
		// Keys that cvkb accepts have no stored entry of their own to read. Their value is built
		// by the GroupingStepBase from cvka, which reads this declaration, and they are serialized
		// non-strict.
		if (context.cvkb(key))
		{
			value = ((GroupingStepBase)context.cvka(key)).__nc107a4e272b5ce582114fc00(this);
		}
		else
		{
			// GetValue runs before the ContainsKey check. The check still decides the outcome, so
			// a missing entry returns an empty string.
			value = GetValue(key);
			if (!entries.ContainsKey(key))
			{
				return string.Empty;
			}
			// The entry's gduz() flag becomes the Strict option for serialization below.
			strict = entries[key].gduz();
			// Values that CssValueHelper.fgqf accepts are reported as empty, as if the property
			// were unset.
			if (CssValueHelper.fgqf(value))
			{
				return string.Empty;
			}
		}
		// Reached on the grouped path when the step returns null, or on the plain path when the
		// entry holds a null value.
		if (value == null)
		{
			return string.Empty;
		}
		CssWriteOptions options = new CssWriteOptions();
		options.SetStrict(strict);
		return CssSerializer.fqjf(value, (IDocumentOptions)options);
	}

	/// <summary>
	/// Returns the stored value object directly. Grouped keys are not assembled here, unlike in
	/// GetPropertyValue.
	/// </summary>
	public CssValue GetPropertyCssValue(string propertyName)
	{
		return GetValue(context.cvjz(propertyName));
	}

	public CssValue GetValue(ValueKind kind)
	{
		return GetValue(context.cvjz(kind));
	}

	/// <summary>
	/// Virtual so that subclasses can change lookup. It returns null when there is no entry, and
	/// whatever gdvf() holds otherwise, without checking gdvb().
	/// </summary>
	public virtual CssValue GetValue(int key)
	{
		CssEntry entry = FindEntry(key);
		if (entry == null)
		{
			return null;
		}
		return entry.gdvf();
	}

	/// <summary>
	/// Removes a property and returns its former text. Grouped keys are removed by removing each
	/// name their step lists.
	/// </summary>
	public string RemoveProperty(string propertyName)
	{
		if (Flags.dwbu(StyleFlags.ReadOnlyFlag))
		{
			ParseErrors.dsov();
		}
		int key = context.cvjz(propertyName);
		// The value is captured before removal so that it can be returned. For a grouped key it is
		// the value stored under that key itself, if any.
		CssValue value = GetValue(key);
		if (context.cvkb(key))
		{
			// ToArray takes a snapshot, so the recursive removals cannot disturb the list being
			// walked. Each recursive call checks read-only and notifies subscribers on its own.
			string[] array = ((GroupingStepBase)context.cvka(key)).__nfc300814238d7bda2d6e9dc2().ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				RemoveProperty(array[i]);
			}
		}
		else
		{
			CssEntry entry = FindEntry(propertyName);
			if (entry == null)
			{
				// An unknown plain property returns early, so subscribers are not notified and
				// nothing changes.
				return string.Empty;
			}
			// The key is removed from both collections so that the indexer and Length stay
			// consistent. List.Remove drops the single occurrence that SetEntry allowed.
			entries.Remove(entry.gdut());
			propertyOrder.Remove(entry.gdut());
		}
		// A grouped removal notifies here once more, after the per-member notifications.
		observers.OnSuccess(this);
		if (value == null)
		{
			return string.Empty;
		}
		return value.CSSText;
	}

	public string GetPropertyPriority(string propertyName)
	{
		CssEntry entry = FindEntry(propertyName);
		// Without an entry, or when gduv() is false, the priority is an empty string. Otherwise it
		// is a fixed string from the table.
		if (entry == null || !entry.gduv())
		{
			return string.Empty;
		}
		return StringTable2.GetString2(2122001090);
	}

	public void SetProperty(string propertyName, string value)
	{
		// An empty priority means the declaration is set without a priority marker.
		SetProperty(propertyName, value, string.Empty);
	}

	public void SetProperty(string name, string value, string priority)
	{
		if (Flags.dwbu(StyleFlags.ReadOnlyFlag))
		{
			ParseErrors.dsov();
		}
		// The lowercase name is used only for the lookup and for the removal path. The formatted
		// declaration below uses name as passed.
		string propertyName = name.ToLower(Cultures.akhv);
		// A name that cvjz maps to -1 is ignored without any notification.
		if (context.cvjz(propertyName) == -1)
		{
			return;
		}
		// A null or empty value removes the property instead of setting it.
		if (string.IsNullOrEmpty(value))
		{
			RemoveProperty(propertyName);
			return;
		}
		// The only accepted priorities are empty or the table string, compared ordinal and
		// case-insensitive. Any other priority makes the call return with nothing changed.
		if (string.IsNullOrEmpty(priority))
		{
			priority = string.Empty;
		}
		else if (string.Equals(priority, StringTable2.GetString2(2122001090), System.StringComparison.OrdinalIgnoreCase))
		{
			// The accepted priority keeps the caller's casing, with a table prefix added in front
			// for the formatted text.
			priority = StringTable2.GetString2(2122001714) + priority;
		}
		else
		{
			return;
		}
		// Name, value and priority are formatted into a single declaration so that the context
		// parser handles them as full CSS text. A shorthand may therefore produce several entries.
		string declaration = string.Format(StringTable2.GetString2(2122001722), name, value, priority);
		// TrimEnd with an empty char array strips trailing white space, such as the gap left by an
		// empty priority. The parsed entries overwrite those with the same keys and leave all
		// other entries in place.
		foreach (System.Collections.Generic.KeyValuePair<int, CssEntry> current in ((CssStyleDeclaration)context.__na0c20bd1cac62705f12e379f(declaration.TrimEnd(new char[0]), null)).entries)
		{
			SetEntry(current.Value);
		}
		observers.OnSuccess(this);
	}

	internal CssEntry FindEntry(ValueKind kind)
	{
		return FindEntry(context.cvjz(kind));
	}

	internal CssEntry FindEntry(string propertyName)
	{
		return FindEntry(context.cvjz(propertyName));
	}

	internal virtual CssEntry FindEntry(int key)
	{
		if (!entries.ContainsKey(key))
		{
			return null;
		}
		return entries[key];
	}

	/// <summary>
	/// An unknown key gets a fresh CssEntry, which SetEntry registers, so the key is appended to
	/// propertyOrder.
	/// </summary>
	internal CssEntry GetOrCreateEntry(int key)
	{
		CssEntry entry = FindEntry(key);
		if (entry == null)
		{
			entry = new CssEntry(key);
			SetEntry(entry);
		}
		return entry;
	}

	public void SetProperty(int key, CssValue value, bool important)
	{
		SetProperty(key, value, important, false);
	}

	/// <summary>
	/// A direct set: no read-only check and no notification. The important and inherited flags are
	/// always overwritten.
	/// </summary>
	public void SetProperty(int key, CssValue value, bool important, bool inherited)
	{
		CssEntry entry = GetOrCreateEntry(key);
		entry.gdvg(value);
		entry.gduw(important);
		entry.gdve(inherited);
	}

	public void SetValue(string propertyName, CssValue value, bool? important)
	{
		SetValue(context.cvjz(propertyName), value, important);
	}

	/// <summary>
	/// Sets Flags.dwbv(ImportantFlag) on the declaration, marks the entry with gdvc(true) and
	/// stores the value. A null important keeps the entry's current setting, and no notification is
	/// raised.
	/// </summary>
	public void SetValue(int key, CssValue value, bool? important)
	{
		Flags.dwbv(StyleFlags.ImportantFlag);
		CssEntry entry = GetOrCreateEntry(key);
		entry.gdvc(true);
		entry.gdvg(value);
		if (important.HasValue)
		{
			entry.gduw(important.Value);
		}
	}

	/// <summary>
	/// Replaces an entry's display value through gdvi. For the property named by the same table
	/// string as Display, the first value that was actually set is kept first in
	/// OriginalDisplayValue.
	/// </summary>
	public void SetDisplayValue(int key, CssValue value)
	{
		CssEntry entry = GetOrCreateEntry(key);
		if (entry.gdut() == context.cvjz(StringTable2.GetString2(2122287980)))
		{
			// The value is captured only when gdvb() reports one and nothing has been captured
			// yet. Later calls therefore keep the earliest value.
			if (entry.gdvb() && OriginalDisplayValue == null)
			{
				OriginalDisplayValue = entry.gdvf();
			}
		}
		entry.gdvi(value);
	}

	private void SetEntry(CssEntry entry)
	{
		// New keys go to the end of propertyOrder. An existing key keeps its position while its
		// entry object is replaced.
		if (!entries.ContainsKey(entry.gdut()))
		{
			propertyOrder.Add(entry.gdut());
		}
		entries[entry.gdut()] = entry;
	}

	/// <summary>
	/// Both collections are cleared together to keep their key sets equal. Observers and flags are
	/// left untouched.
	/// </summary>
	protected void ClearEntries()
	{
		entries.Clear();
		propertyOrder.Clear();
	}

	/// <summary>
	/// Copies follow source.entries' dictionary enumeration order, not the source's propertyOrder.
	/// Each stored entry is what gdvj() returns, and no notification is raised.
	/// </summary>
	public void CopyFrom(CssStyleDeclaration source)
	{
		ClearEntries();
		foreach (CssEntry current in source.entries.Values)
		{
			SetEntry(current.gdvj());
		}
		// The source flags are passed to dwbv after the entries are copied.
		Flags.dwbv(source.Flags);
	}

	/// <summary>
	/// Yields each entry's value text, not its property name, in dictionary order.
	/// </summary>
	public System.Collections.Generic.IEnumerator<string> GetEnumerator()
	{
		return new CssNameEnumerator(this);
	}

	/// <summary>
	/// Yields the stored CssEntry objects themselves, in dictionary order rather than
	/// propertyOrder.
	/// </summary>
	System.Collections.Generic.IEnumerator<CssEntry> System.Collections.Generic.IEnumerable<CssEntry>.GetEnumerator()
	{
		return new CssPropertyEnumerator(this);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Reports the interface type, not the concrete class.
	/// </summary>
	public override System.Type GetRuntimeType()
	{
		return typeof(ICssStyleDeclaration);
	}

	/// <summary>
	/// Each named property below forwards to GetPropertyValue and to SetProperty with an empty
	/// priority. Assigning null or an empty string therefore removes the property, and the
	/// read-only check applies.
	/// </summary>
	public string Azimuth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122253780)); }
		set { SetProperty(StringTable2.GetString2(2122253780), value, string.Empty); }
	}

	public string Background
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122245838)); }
		set { SetProperty(StringTable2.GetString2(2122245838), value, string.Empty); }
	}

	public string BackgroundAttachment
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122253370)); }
		set { SetProperty(StringTable2.GetString2(2122253370), value, string.Empty); }
	}

	public string BackgroundColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287197)); }
		set { SetProperty(StringTable2.GetString2(2122287197), value, string.Empty); }
	}

	public string BackgroundImage
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287284)); }
		set { SetProperty(StringTable2.GetString2(2122287284), value, string.Empty); }
	}

	public string BackgroundPosition
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122253334)); }
		set { SetProperty(StringTable2.GetString2(2122253334), value, string.Empty); }
	}

	public string BackgroundRepeat
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122253762)); }
		set { SetProperty(StringTable2.GetString2(2122253762), value, string.Empty); }
	}

	public string Border
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255902)); }
		set { SetProperty(StringTable2.GetString2(2122255902), value, string.Empty); }
	}

	public string BorderCollapse
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287275)); }
		set { SetProperty(StringTable2.GetString2(2122287275), value, string.Empty); }
	}

	public string BorderColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287233)); }
		set { SetProperty(StringTable2.GetString2(2122287233), value, string.Empty); }
	}

	public string BorderSpacing
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122267098)); }
		set { SetProperty(StringTable2.GetString2(2122267098), value, string.Empty); }
	}

	public string BorderStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287348)); }
		set { SetProperty(StringTable2.GetString2(2122287348), value, string.Empty); }
	}

	public string BorderTop
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287322)); }
		set { SetProperty(StringTable2.GetString2(2122287322), value, string.Empty); }
	}

	public string BorderRight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287307)); }
		set { SetProperty(StringTable2.GetString2(2122287307), value, string.Empty); }
	}

	public string BorderBottom
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287934)); }
		set { SetProperty(StringTable2.GetString2(2122287934), value, string.Empty); }
	}

	public string BorderLeft
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287890)); }
		set { SetProperty(StringTable2.GetString2(2122287890), value, string.Empty); }
	}

	public string BorderTopColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254517)); }
		set { SetProperty(StringTable2.GetString2(2122254517), value, string.Empty); }
	}

	public string BorderRightColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254435)); }
		set { SetProperty(StringTable2.GetString2(2122254435), value, string.Empty); }
	}

	public string BorderBottomColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254394)); }
		set { SetProperty(StringTable2.GetString2(2122254394), value, string.Empty); }
	}

	public string BorderLeftColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254347)); }
		set { SetProperty(StringTable2.GetString2(2122254347), value, string.Empty); }
	}

	public string BorderTopStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255226)); }
		set { SetProperty(StringTable2.GetString2(2122255226), value, string.Empty); }
	}

	public string BorderRightStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255144)); }
		set { SetProperty(StringTable2.GetString2(2122255144), value, string.Empty); }
	}

	public string BorderBottomStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254591)); }
		set { SetProperty(StringTable2.GetString2(2122254591), value, string.Empty); }
	}

	public string BorderLeftStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255152)); }
		set { SetProperty(StringTable2.GetString2(2122255152), value, string.Empty); }
	}

	public string BorderTopWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254911)); }
		set { SetProperty(StringTable2.GetString2(2122254911), value, string.Empty); }
	}

	public string BorderRightWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255341)); }
		set { SetProperty(StringTable2.GetString2(2122255341), value, string.Empty); }
	}

	public string BorderBottomWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255268)); }
		set { SetProperty(StringTable2.GetString2(2122255268), value, string.Empty); }
	}

	public string BorderLeftWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255349)); }
		set { SetProperty(StringTable2.GetString2(2122255349), value, string.Empty); }
	}

	public string BorderWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287335)); }
		set { SetProperty(StringTable2.GetString2(2122287335), value, string.Empty); }
	}

	public string Bottom
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122294075)); }
		set { SetProperty(StringTable2.GetString2(2122294075), value, string.Empty); }
	}

	public string CaptionSide
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122256299)); }
		set { SetProperty(StringTable2.GetString2(2122256299), value, string.Empty); }
	}

	public string Clear
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122293296)); }
		set { SetProperty(StringTable2.GetString2(2122293296), value, string.Empty); }
	}

	public string Clip
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287876)); }
		set { SetProperty(StringTable2.GetString2(2122287876), value, string.Empty); }
	}

	public string Color
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122315917)); }
		set { SetProperty(StringTable2.GetString2(2122315917), value, string.Empty); }
	}

	public string Content
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287365)); }
		set { SetProperty(StringTable2.GetString2(2122287365), value, string.Empty); }
	}

	public string CounterIncrement
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001709)); }
		set { SetProperty(StringTable2.GetString2(2122001709), value, string.Empty); }
	}

	public string CounterReset
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122041605)); }
		set { SetProperty(StringTable2.GetString2(2122041605), value, string.Empty); }
	}

	public string Cue
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226126)); }
		set { SetProperty(StringTable2.GetString2(2122226126), value, string.Empty); }
	}

	public string CueAfter
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122225720)); }
		set { SetProperty(StringTable2.GetString2(2122225720), value, string.Empty); }
	}

	public string CueBefore
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122225704)); }
		set { SetProperty(StringTable2.GetString2(2122225704), value, string.Empty); }
	}

	public string Cursor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287887)); }
		set { SetProperty(StringTable2.GetString2(2122287887), value, string.Empty); }
	}

	public string Direction
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287996)); }
		set { SetProperty(StringTable2.GetString2(2122287996), value, string.Empty); }
	}

	/// <summary>
	/// Uses the same table string as the special case in SetDisplayValue.
	/// </summary>
	public string Display
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287980)); }
		set { SetProperty(StringTable2.GetString2(2122287980), value, string.Empty); }
	}

	public string Elevation
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122251264)); }
		set { SetProperty(StringTable2.GetString2(2122251264), value, string.Empty); }
	}

	public string EmptyCells
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122251366)); }
		set { SetProperty(StringTable2.GetString2(2122251366), value, string.Empty); }
	}

	public string Float
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122255605)); }
		set { SetProperty(StringTable2.GetString2(2122255605), value, string.Empty); }
	}

	public string Font
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122316338)); }
		set { SetProperty(StringTable2.GetString2(2122316338), value, string.Empty); }
	}

	public string FontFamily
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287943)); }
		set { SetProperty(StringTable2.GetString2(2122287943), value, string.Empty); }
	}

	public string FontSize
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288057)); }
		set { SetProperty(StringTable2.GetString2(2122288057), value, string.Empty); }
	}

	public string FontSizeAdjust
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122254832)); }
		set { SetProperty(StringTable2.GetString2(2122254832), value, string.Empty); }
	}

	public string FontStretch
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122225754)); }
		set { SetProperty(StringTable2.GetString2(2122225754), value, string.Empty); }
	}

	public string FontStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288041)); }
		set { SetProperty(StringTable2.GetString2(2122288041), value, string.Empty); }
	}

	public string FontVariant
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288026)); }
		set { SetProperty(StringTable2.GetString2(2122288026), value, string.Empty); }
	}

	public string FontWeight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288013)); }
		set { SetProperty(StringTable2.GetString2(2122288013), value, string.Empty); }
	}

	public string Height
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288127)); }
		set { SetProperty(StringTable2.GetString2(2122288127), value, string.Empty); }
	}

	public string Left
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288108)); }
		set { SetProperty(StringTable2.GetString2(2122288108), value, string.Empty); }
	}

	public string LetterSpacing
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288622)); }
		set { SetProperty(StringTable2.GetString2(2122288622), value, string.Empty); }
	}

	public string LineHeight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288087)); }
		set { SetProperty(StringTable2.GetString2(2122288087), value, string.Empty); }
	}

	public string ListStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001669)); }
		set { SetProperty(StringTable2.GetString2(2122001669), value, string.Empty); }
	}

	public string ListStyleImage
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288073)); }
		set { SetProperty(StringTable2.GetString2(2122288073), value, string.Empty); }
	}

	public string ListStylePosition
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001782)); }
		set { SetProperty(StringTable2.GetString2(2122001782), value, string.Empty); }
	}

	public string ListStyleType
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287648)); }
		set { SetProperty(StringTable2.GetString2(2122287648), value, string.Empty); }
	}

	public string Margin
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287638)); }
		set { SetProperty(StringTable2.GetString2(2122287638), value, string.Empty); }
	}

	public string MarginTop
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287708)); }
		set { SetProperty(StringTable2.GetString2(2122287708), value, string.Empty); }
	}

	public string MarginRight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287721)); }
		set { SetProperty(StringTable2.GetString2(2122287721), value, string.Empty); }
	}

	public string MarginBottom
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287619)); }
		set { SetProperty(StringTable2.GetString2(2122287619), value, string.Empty); }
	}

	public string MarginLeft
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287735)); }
		set { SetProperty(StringTable2.GetString2(2122287735), value, string.Empty); }
	}

	public string MarkerOffset
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001744)); }
		set { SetProperty(StringTable2.GetString2(2122001744), value, string.Empty); }
	}

	public string Marks
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122054738)); }
		set { SetProperty(StringTable2.GetString2(2122054738), value, string.Empty); }
	}

	public string MaxHeight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226944)); }
		set { SetProperty(StringTable2.GetString2(2122226944), value, string.Empty); }
	}

	public string MaxWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287693)); }
		set { SetProperty(StringTable2.GetString2(2122287693), value, string.Empty); }
	}

	public string MinHeight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227172)); }
		set { SetProperty(StringTable2.GetString2(2122227172), value, string.Empty); }
	}

	public string MinWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227157)); }
		set { SetProperty(StringTable2.GetString2(2122227157), value, string.Empty); }
	}

	public string Orphans
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122274898)); }
		set { SetProperty(StringTable2.GetString2(2122274898), value, string.Empty); }
	}

	public string Outline
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122273147)); }
		set { SetProperty(StringTable2.GetString2(2122273147), value, string.Empty); }
	}

	public string OutlineColor
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001732)); }
		set { SetProperty(StringTable2.GetString2(2122001732), value, string.Empty); }
	}

	public string OutlineStyle
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001848)); }
		set { SetProperty(StringTable2.GetString2(2122001848), value, string.Empty); }
	}

	public string OutlineWidth
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122001836)); }
		set { SetProperty(StringTable2.GetString2(2122001836), value, string.Empty); }
	}

	public string Overflow
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287775)); }
		set { SetProperty(StringTable2.GetString2(2122287775), value, string.Empty); }
	}

	public string Padding
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287758)); }
		set { SetProperty(StringTable2.GetString2(2122287758), value, string.Empty); }
	}

	public string PaddingTop
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288440)); }
		set { SetProperty(StringTable2.GetString2(2122288440), value, string.Empty); }
	}

	public string PaddingRight
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287812)); }
		set { SetProperty(StringTable2.GetString2(2122287812), value, string.Empty); }
	}

	public string PaddingBottom
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287868)); }
		set { SetProperty(StringTable2.GetString2(2122287868), value, string.Empty); }
	}

	public string PaddingLeft
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122287825)); }
		set { SetProperty(StringTable2.GetString2(2122287825), value, string.Empty); }
	}

	public string Page
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122297066)); }
		set { SetProperty(StringTable2.GetString2(2122297066), value, string.Empty); }
	}

	public string PageBreakAfter
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226753)); }
		set { SetProperty(StringTable2.GetString2(2122226753), value, string.Empty); }
	}

	public string PageBreakBefore
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226872)); }
		set { SetProperty(StringTable2.GetString2(2122226872), value, string.Empty); }
	}

	public string PageBreakInside
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226832)); }
		set { SetProperty(StringTable2.GetString2(2122226832), value, string.Empty); }
	}

	public string Pause
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226881)); }
		set { SetProperty(StringTable2.GetString2(2122226881), value, string.Empty); }
	}

	public string PauseAfter
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122226893)); }
		set { SetProperty(StringTable2.GetString2(2122226893), value, string.Empty); }
	}

	public string PauseBefore
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227519)); }
		set { SetProperty(StringTable2.GetString2(2122227519), value, string.Empty); }
	}

	public string Pitch
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122294245)); }
		set { SetProperty(StringTable2.GetString2(2122294245), value, string.Empty); }
	}

	public string PitchRange
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227474)); }
		set { SetProperty(StringTable2.GetString2(2122227474), value, string.Empty); }
	}

	public string PlayDuring
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227460)); }
		set { SetProperty(StringTable2.GetString2(2122227460), value, string.Empty); }
	}

	public string Position
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288415)); }
		set { SetProperty(StringTable2.GetString2(2122288415), value, string.Empty); }
	}

	public string Quotes
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122055599)); }
		set { SetProperty(StringTable2.GetString2(2122055599), value, string.Empty); }
	}

	public string Richness
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227318)); }
		set { SetProperty(StringTable2.GetString2(2122227318), value, string.Empty); }
	}

	public string Right
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122294056)); }
		set { SetProperty(StringTable2.GetString2(2122294056), value, string.Empty); }
	}

	public string Size
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122295784)); }
		set { SetProperty(StringTable2.GetString2(2122295784), value, string.Empty); }
	}

	public string Speak
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227450)); }
		set { SetProperty(StringTable2.GetString2(2122227450), value, string.Empty); }
	}

	public string SpeakHeader
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227430)); }
		set { SetProperty(StringTable2.GetString2(2122227430), value, string.Empty); }
	}

	public string SpeakNumeral
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227417)); }
		set { SetProperty(StringTable2.GetString2(2122227417), value, string.Empty); }
	}

	public string SpeakPunctuation
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122227405)); }
		set { SetProperty(StringTable2.GetString2(2122227405), value, string.Empty); }
	}

	public string SpeechRate
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223909)); }
		set { SetProperty(StringTable2.GetString2(2122223909), value, string.Empty); }
	}

	public string Stress
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223884)); }
		set { SetProperty(StringTable2.GetString2(2122223884), value, string.Empty); }
	}

	public string TableLayout
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223942)); }
		set { SetProperty(StringTable2.GetString2(2122223942), value, string.Empty); }
	}

	public string TextAlign
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288398)); }
		set { SetProperty(StringTable2.GetString2(2122288398), value, string.Empty); }
	}

	public string TextDecoration
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288511)); }
		set { SetProperty(StringTable2.GetString2(2122288511), value, string.Empty); }
	}

	public string TextIndent
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122294332)); }
		set { SetProperty(StringTable2.GetString2(2122294332), value, string.Empty); }
	}

	public string TextShadow
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223738)); }
		set { SetProperty(StringTable2.GetString2(2122223738), value, string.Empty); }
	}

	public string TextTransform
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122276682)); }
		set { SetProperty(StringTable2.GetString2(2122276682), value, string.Empty); }
	}

	public string Top
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122315037)); }
		set { SetProperty(StringTable2.GetString2(2122315037), value, string.Empty); }
	}

	public string UnicodeBidi
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223686)); }
		set { SetProperty(StringTable2.GetString2(2122223686), value, string.Empty); }
	}

	public string VerticalAlign
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288457)); }
		set { SetProperty(StringTable2.GetString2(2122288457), value, string.Empty); }
	}

	public string Visibility
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288574)); }
		set { SetProperty(StringTable2.GetString2(2122288574), value, string.Empty); }
	}

	public string VoiceFamily
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223801)); }
		set { SetProperty(StringTable2.GetString2(2122223801), value, string.Empty); }
	}

	public string Volume
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122223788)); }
		set { SetProperty(StringTable2.GetString2(2122223788), value, string.Empty); }
	}

	public string WhiteSpace
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288539)); }
		set { SetProperty(StringTable2.GetString2(2122288539), value, string.Empty); }
	}

	public string Widows
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122274880)); }
		set { SetProperty(StringTable2.GetString2(2122274880), value, string.Empty); }
	}

	public string Width
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288559)); }
		set { SetProperty(StringTable2.GetString2(2122288559), value, string.Empty); }
	}

	public string WordSpacing
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288635)); }
		set { SetProperty(StringTable2.GetString2(2122288635), value, string.Empty); }
	}

	public string ZIndex
	{
		get { return GetPropertyValue(StringTable2.GetString2(2122288525)); }
		set { SetProperty(StringTable2.GetString2(2122288525), value, string.Empty); }
	}

	/// <summary>
	/// The returned IDisposable comes from ObserverList and is meant to end the subscription.
	/// </summary>
	public System.IDisposable Subscribe(ICallbackHandler<CssStyleDeclaration> handler)
	{
		return observers.Subscribe(handler);
	}

	/// <summary>
	/// Only the disposing path does work. The null guard makes repeated calls harmless for
	/// observers, and later calls just clear already empty collections.
	/// </summary>
	protected virtual void Dispose2(bool disposing)
	{
		if (disposing)
		{
			if (observers != null)
			{
				observers.Dispose();
				// Nulling the list marks it disposed, so a later Dispose2 skips it.
				observers = null;
			}
			entries.Clear();
			propertyOrder.Clear();
		}
	}

	public void Dispose()
	{
		Dispose2(true);
	}

	/// <summary>
	/// Wraps the dictionary's value enumerator, so changing the declaration during enumeration
	/// makes MoveNext throw InvalidOperationException.
	/// </summary>
	private sealed class CssPropertyEnumerator : System.Collections.Generic.IEnumerator<CssEntry>, System.IDisposable, System.Collections.IEnumerator
	{
		private readonly System.Collections.Generic.IEnumerator<CssEntry> inner;

		public CssPropertyEnumerator(CssStyleDeclaration declaration)
		{
			// The enumerator is taken when the wrapper is built, so it sees the entries from that
			// moment on.
			inner = declaration.entries.Values.GetEnumerator();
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

		public CssEntry Current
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

	/// <summary>
	/// Despite the name, Current returns each entry's value text. It shares the dictionary's rule
	/// against changes during enumeration.
	/// </summary>
	private sealed class CssNameEnumerator : System.Collections.Generic.IEnumerator<string>, System.IDisposable, System.Collections.IEnumerator
	{
		private readonly System.Collections.Generic.IEnumerator<CssEntry> inner;

		public CssNameEnumerator(CssStyleDeclaration declaration)
		{
			inner = declaration.entries.Values.GetEnumerator();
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
				// An entry whose value is null yields an empty string instead of throwing.
				CssValue value = inner.Current.gdvf();
				if (!(value != null))
				{
					return string.Empty;
				}
				return value.CSSText;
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

	/// <summary>
	/// Flag ids are shared by all instances and registered once, in the static constructor.
	/// </summary>
	internal sealed class StyleFlags : StyleFlagsBase
	{
		public static readonly int InitialFlag;

		public static readonly int ReadOnlyFlag;

		public static readonly int ValueFlag;

		public static readonly int ImportantFlag;

		protected static readonly StyleFlagsBase.FlagSet FlagSet;

		static StyleFlags()
		{
			// Each flag name is registered with dwby in turn, and each field stores the id it
			// returns. InitialFlag is registered last, after ReadOnlyFlag, ImportantFlag and
			// ValueFlag.
			StyleFlagsBase.FlagSet flagSet = new StyleFlagsBase.FlagSet();
			ReadOnlyFlag = flagSet.dwby(StringTable2.GetString2(2122001029));
			ImportantFlag = flagSet.dwby(StringTable2.GetString2(2122001141));
			ValueFlag = flagSet.dwby(StringTable2.GetString2(2122001124));
			InitialFlag = flagSet.dwby(StringTable2.GetString2(2122001108));
			FlagSet = flagSet;
		}

		public StyleFlags()
		{
			// Each new set starts with InitialFlag, which SetValue and CopyFrom can then change.
			dwbv(InitialFlag);
		}

		/// <summary>
		/// Gives the base class the one shared FlagSet built in the static constructor.
		/// </summary>
		protected override StyleFlagsBase.FlagSet GetFlagSet()
		{
			return FlagSet;
		}
	}
}
