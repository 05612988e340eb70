/// <summary>
/// Keeps a CSS-style declaration as a dictionary of PropertyEntry objects keyed by integer property
/// id, alongside a list that records the order in which each id was first added. Text enters
/// through CSSText or the string SetProperty overloads. These hand the text to the StyleContext,
/// which builds a temporary declaration, and then merge that declaration's entries into this one;
/// the id-based setters instead edit entries in place through GetOrCreateEntry. Reads turn a name
/// into an id through the context and serialize the stored CssValue with CssSerializer. The
/// string-based mutators check the CheckReadOnly option first and notify subscribed observers when
/// they complete a change, and Dispose releases the observer list and empties both collections.
/// </summary>
internal class StyleDeclaration : BufferBase, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration2, System.Collections.Generic.IEnumerable<PropertyEntry>, System.IDisposable, IDisposableSource<StyleDeclaration>
{
    #region Sub-Types

    /// <summary>
    /// Walks the values of the entries dictionary and presents each as the CSSText of its stored
    /// value. It therefore follows dictionary enumeration order, not propertyOrder, and adding a
    /// new property while enumerating invalidates the wrapped Dictionary enumerator.
    /// </summary>
    private sealed class StyleTextEnumerator : System.Collections.Generic.IEnumerator<string>, System.Collections.IEnumerator, System.IDisposable
    {
        /// <summary>
        /// The live values enumerator of the owning declaration's dictionary, taken once at
        /// construction; every member below delegates to it.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerator<PropertyEntry> inner;

        public StyleTextEnumerator(StyleDeclaration declaration)
        {
             // Taken from the dictionary itself rather than from a snapshot, so the entries are
             // read as they are at the time MoveNext and Current are called.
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
            // Restarts from the first entry by delegating to the wrapped dictionary enumerator.
            inner.Reset();
        }

        public string Current
        {
            get
            {
                // czdp yields the entry's stored CssValue, which can be null for an entry created
                // but never given a value.
                var currentValue = inner.Current.czdp();
                // A null value maps to an empty string, so consumers of this enumerator never
                // receive null.
                return currentValue != null ? currentValue.CSSText : string.Empty;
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
    /// Option flags for a declaration. The static constructor registers four named options once in
    /// a single OptionSet shared by every instance, and each instance starts with DefaultMode
    /// applied.
    /// </summary>
    internal sealed class StyleOptions : OptionsBase
    {
        public static readonly int DefaultMode;
        public static readonly int CheckReadOnly;
        public static readonly int ExtraMode;
        public static readonly int ImportantMode;

        static StyleOptions()
        {
            // Built once per process; each avpl call below registers one name and returns the int
            // handle later passed to avph and avpi.
            var optionSet = new OptionsBase.OptionSet();
            // Registration order is CheckReadOnly, ImportantMode, ExtraMode, DefaultMode; each
            // handle is stored in its static field as it is returned.
            CheckReadOnly = optionSet.avpl(ResourceStrings.gjzz(1336627664));
            ImportantMode = optionSet.avpl(ResourceStrings.gjzz(1336627648));
            ExtraMode = optionSet.avpl(ResourceStrings.gjzz(1336627699));
            DefaultMode = optionSet.avpl(ResourceStrings.gjzz(1336627683));
            // Assigned last, after all four handles exist, and then served to every instance
            // through GetOptionSet.
            SharedOptions = optionSet;
        }

        public StyleOptions()
        {
            // Each new instance applies DefaultMode through avpi.
            avpi(DefaultMode);
        }

        protected override OptionsBase.OptionSet GetOptionSet()
        {
            // Returns the one set built in the static constructor, so every StyleOptions instance
            // resolves the handles against the same definitions.
            return SharedOptions;
        }

        protected static readonly OptionsBase.OptionSet SharedOptions;
    }

    /// <summary>
    /// Same walk over the entries dictionary as StyleTextEnumerator, but it yields the stored
    /// PropertyEntry objects themselves, so changes a caller makes to them change this declaration.
    /// </summary>
    private sealed class StyleEntryEnumerator : System.Collections.Generic.IEnumerator<PropertyEntry>, System.Collections.IEnumerator, System.IDisposable
    {
        private readonly System.Collections.Generic.IEnumerator<PropertyEntry> inner;

        public StyleEntryEnumerator(StyleDeclaration declaration)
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

    #endregion

    #region Constructors

    /// <summary>
    /// Runs the bkmz, fcyr, eife, cefz call chain on the context before storing it. Context is
    /// readonly, so the declaration stays bound to this one context for every lookup and parse.
    /// </summary>
    internal StyleDeclaration(StyleContext context)
    {
        context.bkmz().fcyr().eife().cefz();
        Context = context;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Returns the value cached by SetValue for the property the Display accessor uses; it is null
    /// until SetValue caches one.
    /// </summary>
    internal CssValue GetDisplayValue()
    {
        return displayValue;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Only SetValue writes this cache, and only while it is still null. ClearEntries, CSSText and
    /// Dispose2 do not reset it.
    /// </summary>
    private void SetDisplayValue(CssValue value)
    {
        displayValue = value;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Full-text view of the declaration: reading serializes the whole object, and writing replaces
    /// every entry.
    /// </summary>
    public string CSSText
    {
        get
        {
            // Serializes this declaration as a whole through CssSerializer, using the overload
            // that takes the declaration rather than a single value.
            return CssSerializer.efjx(this);
        }
        set
        {
            // Every string-based mutator starts with this check: when the CheckReadOnly option is
            // set, AccessGuard.gphi runs before anything is changed.
            if (Options.avph(StyleOptions.CheckReadOnly))
            {
                AccessGuard.gphi();
            }
            // Clearing both collections first makes the setter a full replacement. A null or empty
            // value leaves the declaration empty and still notifies observers.
            entries.Clear();
            propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                // The context parses the text into a separate StyleDeclaration. Its entries are
                // merged one by one through SetProperty(PropertyEntry), so propertyOrder receives
                // the ids in the order in which that parsed dictionary enumerates them.
                foreach (var pair in ((StyleDeclaration)Context.__nedde75196df084114b6a41c0(value, null)).entries)
                {
                    SetProperty(pair.Value);
                }
            }
            // Sent once for the whole replacement, not once per merged entry.
            observers.Handle(this);
        }
    }

    /// <summary>
    /// Equals propertyOrder.Count as well, because every insertion and removal in this class
    /// updates both collections together.
    /// </summary>
    public virtual int Length
    {
        get
        {
            return entries.Count;
        }
    }

    /// <summary>
    /// Maps a position in propertyOrder to the string the context's bknd returns for that id. With
    /// three properties, index 3 fails the check 3 - 1 &lt; 3 and returns an empty string; index -1
    /// does the same.
    /// </summary>
    public string this[int index]
    {
        get
        {
            if (index < 0 || propertyOrder.Count - 1 < index)
            {
                return string.Empty;
            }
            int propertyId = propertyOrder[index];
            var entry = GetEntry(propertyId);
            // Guard for an id in the order list with no dictionary entry; it also returns an empty
            // string rather than null.
            if (entry == null)
            {
                return string.Empty;
            }
            return Context.bknd(entry.czdd());
        }
    }

    /// <summary>
    /// This class has no parent rule; it is virtual, so a subclass can supply one.
    /// </summary>
    public virtual ICssRule ParentRule
    {
        get
        {
            return null;
        }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Returns the position of the named property in propertyOrder, or -1. An empty name returns -1
    /// without consulting the context, and a null name throws on the Length check.
    /// </summary>
    internal int IndexOfName(string name)
    {
        if (name.Length == 0)
        {
            return -1;
        }
        int propertyId = Context.bkne(name);
        // List.IndexOf returns -1 when the resolved id has never been stored.
        return propertyOrder.IndexOf(propertyId);
    }

    /// <summary>
    /// Succeeds only when an entry exists and its czdl flag is set, and then returns the entry's
    /// czdp value. On failure the out value is null.
    /// </summary>
    public bool TryGetImportant(int propertyId, out CssValue value)
    {
        var entry = GetEntry(propertyId);
        if (entry != null && entry.czdl())
        {
            value = entry.czdp();
            return true;
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Applies the same test as TryGetImportant without returning the value; a missing entry counts
    /// as false.
    /// </summary>
    public bool IsImportant(int propertyId)
    {
        PropertyEntry entry = GetEntry(propertyId);
        return entry != null && entry.czdl();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns the property's value as text, or an empty string when there is nothing to show.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        int propertyId = Context.bkne(propertyName);
        CssValue value = null;
        bool important = false;
        // When the context flags this id with bkng, the value is computed by the IStyleReference
        // the context returns, evaluated against this whole declaration. In that branch the
        // priority flag stays false and no entry lookup happens.
        if (Context.bkng(propertyId))
        {
            value = ((IStyleReference)Context.bknf(propertyId)).GetPropertyValue(this);
        }
        else
        {
            // GetValue runs before the ContainsKey check. For a missing entry it returns null, and
            // the next test then returns an empty string.
            value = GetValue(propertyId);
            if (!entries.ContainsKey(propertyId))
            {
                return string.Empty;
            }
            // The entry's czdj flag decides below whether the writer is enabled during
            // serialization.
            important = entries[propertyId].czdj();
            // Values that ValueHelper.dlsu accepts are reported as empty text even though an entry
            // exists.
            if (ValueHelper.dlsu(value))
            {
                return string.Empty;
            }
        }
        // Reached by both branches; it covers an IStyleReference that produced no value and an
        // entry whose value was never set.
        if (value == null)
        {
            return string.Empty;
        }
        var valueToWrite = value;
        // A fresh writer per call, switched on or off by the czdj flag, is passed with the value
        // to CssSerializer.
        var writer = new CssWriter();
        writer.SetEnabled(important);
        return CssSerializer.efjx(valueToWrite, writer);
    }

    /// <summary>
    /// Returns the raw stored value, or null when there is no entry. Unlike GetPropertyValue it
    /// does not check bkng, so for flagged ids it returns only an entry stored directly under that
    /// id.
    /// </summary>
    public CssValue GetPropertyCssValue(string propertyName)
    {
        return GetValue(Context.bkne(propertyName));
    }

    /// <summary>
    /// Resolves the key through the bkne overload that takes a PropertyKey, then reads like the int
    /// overload.
    /// </summary>
    public CssValue GetValue(PropertyKey key)
    {
        return GetValue(Context.bkne(key));
    }

    /// <summary>
    /// The lookup every value read ends in; it returns null for a missing entry instead of
    /// throwing.
    /// </summary>
    public virtual CssValue GetValue(int propertyId)
    {
        PropertyEntry entry = GetEntry(propertyId);
        if (entry == null)
        {
            return null;
        }
        return entry.czdp();
    }

    /// <summary>
    /// Removes a property and returns its previous text, or an empty string when nothing was stored
    /// under that id.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (Options.avph(StyleOptions.CheckReadOnly))
        {
            AccessGuard.gphi();
        }
        int num = Context.bkne(propertyName);
        // Captured before anything is removed, so the old text can still be returned afterwards.
        CssValue removedValue = GetValue(num);
        PropertyEntry entry;
        // For ids the context flags with bkng, each name from the referenced list is removed by a
        // recursive call. Each of those calls runs the guard and notifies observers, and the outer
        // call then notifies once more.
        if (Context.bkng(num))
        {
            // Copied to an array first, so the recursive removals do not iterate the source
            // sequence while entries change.
            string[] longhands = ((IStyleReference)Context.bknf(num)).__nbbbd74f3bb6b365bd0f4b9a8().ToArray();
            for (int i = 0; i < longhands.Length; i++)
            {
                RemoveProperty(longhands[i]);
            }
        }
        else
        {
            // Otherwise a missing entry ends the call with an empty string and no notification.
            entry = GetEntry(propertyName);
            if (entry == null)
            {
                return string.Empty;
            }
            // Removal from both collections keeps propertyOrder matching the dictionary keys.
            entries.Remove(entry.czdd());
            propertyOrder.Remove(entry.czdd());
        }
        observers.Handle(this);
        // In the bkng branch this is the value stored under the id itself, which is often null, so
        // the result there can be empty even after names were removed.
        if (removedValue == null)
        {
            return string.Empty;
        }
        return removedValue.CSSText;
    }

    /// <summary>
    /// Returns the resource string that SetProperty also accepts as a priority when the entry's
    /// czdf flag is set; otherwise it returns an empty string, including for a missing entry.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        PropertyEntry entry = GetEntry(propertyName);
        if (entry == null || !entry.czdf())
        {
            return string.Empty;
        }
        return ResourceStrings.gjzz(1336627605);
    }

    /// <summary>
    /// Same as the three-argument form with an empty priority.
    /// </summary>
    public void SetProperty(string propertyName, string propertyValue)
    {
        SetProperty(propertyName, propertyValue, string.Empty);
    }

    /// <summary>
    /// Sets a property from text by formatting a one-property declaration and parsing it through
    /// the context.
    /// </summary>
    public void SetProperty(string propertyName, string propertyValue, string priority)
    {
        if (Options.avph(StyleOptions.CheckReadOnly))
        {
            AccessGuard.gphi();
        }
        // The lowercased copy, made with the Cultures.fubk culture, is used only for the id check
        // and for removal. The formatted text below still uses propertyName as given.
        string text = propertyName.ToLower(Cultures.fubk);
        // A name the context does not map returns silently: nothing changes and no notification is
        // sent.
        if (Context.bkne(text) == -1)
        {
            return;
        }
        // A null or empty value means removal; RemoveProperty sends its own notification.
        if (string.IsNullOrEmpty(propertyValue))
        {
            RemoveProperty(text);
            return;
        }
        // A null priority becomes an empty string so it can be formatted.
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else if (string.Equals(priority, ResourceStrings.gjzz(1336627605), System.StringComparison.OrdinalIgnoreCase))
        {
            // A priority matching the accepted string, ignoring case, gets a resource-string
            // prefix before formatting.
            priority = ResourceStrings.gjzz(1336627589) + priority;
        }
        else
        {
            // Any other priority rejects the whole call, leaving the declaration unchanged and
            // sending no notification.
            return;
        }
        // Name, value and priority are combined by a resource format string into one declaration
        // text.
        string value = string.Format(ResourceStrings.gjzz(1336627597), propertyName, propertyValue, priority);
        // TrimEnd with an empty char array trims trailing white space. Parsed entries replace
        // same-id entries but keep their place in propertyOrder, while new ids are appended at the
        // end.
        foreach (var pair in ((StyleDeclaration)Context.__nedde75196df084114b6a41c0(value.TrimEnd(new char[0]), null)).entries)
        {
            SetProperty(pair.Value);
        }
        // Sent once, after every parsed entry is merged.
        observers.Handle(this);
    }

    /// <summary>
    /// Resolves the key to an id through the context, then looks it up.
    /// </summary>
    internal PropertyEntry GetEntry(PropertyKey key)
    {
        return GetEntry(Context.bkne(key));
    }

    /// <summary>
    /// Resolves the name to an id through the context, then looks it up.
    /// </summary>
    internal PropertyEntry GetEntry(string propertyName)
    {
        return GetEntry(Context.bkne(propertyName));
    }

    /// <summary>
    /// Returns null rather than throwing when the id is absent; it is virtual so a subclass can
    /// change how entries are found.
    /// </summary>
    internal virtual PropertyEntry GetEntry(int propertyId)
    {
        if (entries.ContainsKey(propertyId))
        {
             return entries[propertyId];
        }
        return null;
    }

    /// <summary>
    /// Returns the existing entry, or registers a new PropertyEntry for the id at the end of
    /// propertyOrder. The new entry is already in the declaration before the caller sets any of its
    /// fields.
    /// </summary>
    internal PropertyEntry GetOrCreateEntry(int propertyId)
    {
        var entry = GetEntry(propertyId);
        if (entry == null)
        {
            PropertyEntry newEntry = new PropertyEntry(propertyId);
            entry = newEntry;
            SetProperty(newEntry);
        }
        return entry;
    }

    /// <summary>
    /// The fourth flag defaults to false.
    /// </summary>
    public void SetProperty(int propertyId, CssValue value, bool important)
    {
        SetProperty(propertyId, value, important, false);
    }

    /// <summary>
    /// Writes value, importance and flag onto the entry in that order. Unlike the string overloads,
    /// these id-based setters skip the CheckReadOnly check and do not notify observers.
    /// </summary>
    public void SetProperty(int propertyId, CssValue value, bool important, bool flag)
    {
        var entry = GetOrCreateEntry(propertyId);
        entry.czdq(value);
        entry.czdg(important);
        entry.czdo(flag);
    }

    /// <summary>
    /// Resolves the name through the context and then applies the same update as the id overload.
    /// </summary>
    public void SetImportantValue(string propertyName, CssValue value, bool? important)
    {
        SetImportantValue(Context.bkne(propertyName), value, important);
    }

    public void SetImportantValue(int propertyId, CssValue value, bool? important)
    {
        // Every call sets ImportantMode on this declaration's Options, even when important is
        // null.
        Options.avpi(StyleOptions.ImportantMode);
        PropertyEntry entry = GetOrCreateEntry(propertyId);
        // czdm is set to true on every entry written through this method.
        entry.czdm(true);
        entry.czdq(value);
        // A null important leaves the entry's importance as it is, whether the entry is new or
        // already existed.
        if (important.HasValue)
        {
            entry.czdg(important.Value);
        }
    }

    /// <summary>
    /// Writes a value through czds rather than the czdq setter used elsewhere, and may first cache
    /// the old value for the Display property.
    /// </summary>
    public void SetValue(int propertyId, CssValue value)
    {
        PropertyEntry entry = GetOrCreateEntry(propertyId);
        // Compares against the id of the same resource name the Display accessor uses.
        if (entry.czdd() == Context.bkne(ResourceStrings.gjzz(1336932416)))
        {
            // The entry's current value is cached only when czdl is set and nothing is cached yet.
            // This happens before czds writes the new value, so the cache keeps the value that was
            // present before the first such call.
            if (entry.czdl() && GetDisplayValue() == null)
            {
                SetDisplayValue(entry.czdp());
            }
        }
        entry.czds(value);
    }

    /// <summary>
    /// The single insertion point for entries. The id is appended to propertyOrder only the first
    /// time it is seen, and the dictionary slot is overwritten either way. For example, with order
    /// [5, 9], adding another entry for 5 leaves the order [5, 9] and stores the new entry under 5.
    /// </summary>
    private void SetProperty(PropertyEntry entry)
    {
        if (!entries.ContainsKey(entry.czdd()))
        {
            propertyOrder.Add(entry.czdd());
        }
        entries[entry.czdd()] = entry;
    }

    /// <summary>
    /// Empties both collections together, with no guard check and no notification; displayValue is
    /// left as it is.
    /// </summary>
    protected void ClearEntries()
    {
        entries.Clear();
        propertyOrder.Clear();
    }

    /// <summary>
    /// Makes this declaration mirror the source: existing entries are dropped first, then the
    /// source's entries and options are taken over.
    /// </summary>
    public void CopyFrom(StyleDeclaration source)
    {
        ClearEntries();
        // Each source entry passes through czdt before insertion. The resulting order follows the
        // source dictionary's enumeration, not the source's propertyOrder.
        var enumerator = source.entries.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var entry = enumerator.Current;
            SetProperty(entry.czdt());
        }
        // Options are applied from the source after the entries are copied; there is no guard
        // check and no observer notification.
        Options.avpi((OptionsBase)source.Options);
    }

    /// <summary>
    /// The default enumeration yields each entry's value as text.
    /// </summary>
    public System.Collections.Generic.IEnumerator<string> GetEnumerator()
    {
        return new StyleTextEnumerator(this);
    }

    /// <summary>
    /// Reached only through the IEnumerable&lt;PropertyEntry&gt; interface; it yields the stored
    /// entries themselves.
    /// </summary>
    System.Collections.Generic.IEnumerator<PropertyEntry> System.Collections.Generic.IEnumerable<PropertyEntry>.GetEnumerator()
    {
        return new StyleEntryEnumerator(this);
    }

    /// <summary>
    /// Non-generic callers get the text enumeration.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Reports ICssStyleDeclaration as the interface this object is exposed as.
    /// </summary>
    public override System.Type GetInterfaceType()
    {
        return typeof(ICssStyleDeclaration);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Every named accessor in this region follows this pattern. The getter goes through
    /// GetPropertyValue; the setter goes through SetProperty with an empty priority, so a null or
    /// empty value removes the property and a name the context does not map is ignored.
    /// </summary>
    public string Azimuth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336888188));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336888188), value, string.Empty);
        }
    }

    /// <summary>
    /// As with any name here, if the context flags its id with bkng, reading returns text computed
    /// by the IStyleReference, and clearing it removes each referenced name in turn.
    /// </summary>
    public string Background
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336864274));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336864274), value, string.Empty);
        }
    }

    public string BackgroundAttachment
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336888070));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336888070), value, string.Empty);
        }
    }

    public string BackgroundColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933233));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933233), value, string.Empty);
        }
    }

    public string BackgroundImage
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933224));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933224), value, string.Empty);
        }
    }

    public string BackgroundPosition
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336888122));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336888122), value, string.Empty);
        }
    }

    public string BackgroundRepeat
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336888174));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336888174), value, string.Empty);
        }
    }

    /// <summary>
    /// Assigning an empty string reaches RemoveProperty through SetProperty, which notifies
    /// observers.
    /// </summary>
    public string Border
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336897826));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336897826), value, string.Empty);
        }
    }

    public string BorderCollapse
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933123));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933123), value, string.Empty);
        }
    }

    public string BorderColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933181));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933181), value, string.Empty);
        }
    }

    public string BorderSpacing
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336889190));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336889190), value, string.Empty);
        }
    }

    public string BorderStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933160));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933160), value, string.Empty);
        }
    }

    public string BorderTop
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932594));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932594), value, string.Empty);
        }
    }

    public string BorderRight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932579));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932579), value, string.Empty);
        }
    }

    public string BorderBottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932510));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932510), value, string.Empty);
        }
    }

    public string BorderLeft
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932490));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932490), value, string.Empty);
        }
    }

    public string BorderTopColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900765));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900765), value, string.Empty);
        }
    }

    public string BorderRightColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900815));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900815), value, string.Empty);
        }
    }

    public string BorderBottomColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336901382));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336901382), value, string.Empty);
        }
    }

    public string BorderLeftColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900823));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900823), value, string.Empty);
        }
    }

    public string BorderTopStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336901062));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336901062), value, string.Empty);
        }
    }

    public string BorderRightStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900616));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900616), value, string.Empty);
        }
    }

    public string BorderBottomStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900675));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900675), value, string.Empty);
        }
    }

    public string BorderLeftStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900624));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900624), value, string.Empty);
        }
    }

    public string BorderTopWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900867));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900867), value, string.Empty);
        }
    }

    public string BorderRightWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900981));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900981), value, string.Empty);
        }
    }

    public string BorderBottomWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336901004));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336901004), value, string.Empty);
        }
    }

    public string BorderLeftWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336900957));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336900957), value, string.Empty);
        }
    }

    public string BorderWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932551));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932551), value, string.Empty);
        }
    }

    public string Bottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336922259));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336922259), value, string.Empty);
        }
    }

    public string CaptionSide
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336897975));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336897975), value, string.Empty);
        }
    }

    public string Clear
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336923116));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336923116), value, string.Empty);
        }
    }

    public string Clip
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932536));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932536), value, string.Empty);
        }
    }

    public string Color
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336904476));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336904476), value, string.Empty);
        }
    }

    public string Content
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933049));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933049), value, string.Empty);
        }
    }

    public string CounterIncrement
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627640));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627640), value, string.Empty);
        }
    }

    public string CounterReset
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336655261));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336655261), value, string.Empty);
        }
    }

    public string Cue
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336864530));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336864530), value, string.Empty);
        }
    }

    public string CueAfter
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336864536));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336864536), value, string.Empty);
        }
    }

    public string CueBefore
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336864520));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336864520), value, string.Empty);
        }
    }

    public string Cursor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932527));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932527), value, string.Empty);
        }
    }

    public string Direction
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932432));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932432), value, string.Empty);
        }
    }

    /// <summary>
    /// Uses the same resource name that SetValue compares against when it decides whether to cache
    /// the display value.
    /// </summary>
    public string Display
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932416));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932416), value, string.Empty);
        }
    }

    public string Elevation
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336836896));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336836896), value, string.Empty);
        }
    }

    public string EmptyCells
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336836298));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336836298), value, string.Empty);
        }
    }

    public string Float
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336897629));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336897629), value, string.Empty);
        }
    }

    public string Font
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336904170));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336904170), value, string.Empty);
        }
    }

    public string FontFamily
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932455));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932455), value, string.Empty);
        }
    }

    public string FontSize
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932373));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932373), value, string.Empty);
        }
    }

    public string FontSizeAdjust
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336901456));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336901456), value, string.Empty);
        }
    }

    public string FontStretch
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336863974));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336863974), value, string.Empty);
        }
    }

    public string FontStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932357));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932357), value, string.Empty);
        }
    }

    public string FontVariant
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932402));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932402), value, string.Empty);
        }
    }

    public string FontWeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932385));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932385), value, string.Empty);
        }
    }

    public string Height
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932831));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932831), value, string.Empty);
        }
    }

    public string Left
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932800));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932800), value, string.Empty);
        }
    }

    public string LetterSpacing
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934350));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934350), value, string.Empty);
        }
    }

    public string LineHeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932855));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932855), value, string.Empty);
        }
    }

    public string ListStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627536));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627536), value, string.Empty);
        }
    }

    public string ListStyleImage
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932837));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932837), value, string.Empty);
        }
    }

    public string ListStylePosition
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627521));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627521), value, string.Empty);
        }
    }

    public string ListStyleType
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932764));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932764), value, string.Empty);
        }
    }

    public string Margin
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932790));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932790), value, string.Empty);
        }
    }

    public string MarginTop
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932720));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932720), value, string.Empty);
        }
    }

    public string MarginRight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932677));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932677), value, string.Empty);
        }
    }

    public string MarginBottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932795));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932795), value, string.Empty);
        }
    }

    public string MarginLeft
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932695));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932695), value, string.Empty);
        }
    }

    public string MarkerOffset
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627559));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627559), value, string.Empty);
        }
    }

    public string Marks
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336641126));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336641126), value, string.Empty);
        }
    }

    public string MaxHeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861216));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861216), value, string.Empty);
        }
    }

    public string MaxWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932705));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932705), value, string.Empty);
        }
    }

    public string MinHeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861516));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861516), value, string.Empty);
        }
    }

    public string MinWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861565));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861565), value, string.Empty);
        }
    }

    public string Orphans
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336879946));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336879946), value, string.Empty);
        }
    }

    public string Outline
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336877651));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336877651), value, string.Empty);
        }
    }

    public string OutlineColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627475));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627475), value, string.Empty);
        }
    }

    public string OutlineStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627471));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627471), value, string.Empty);
        }
    }

    public string OutlineWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336627515));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336627515), value, string.Empty);
        }
    }

    public string Overflow
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932671));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932671), value, string.Empty);
        }
    }

    public string Padding
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336932654));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336932654), value, string.Empty);
        }
    }

    public string PaddingTop
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934036));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934036), value, string.Empty);
        }
    }

    public string PaddingRight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934136));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934136), value, string.Empty);
        }
    }

    public string PaddingBottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934096));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934096), value, string.Empty);
        }
    }

    public string PaddingLeft
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934093));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934093), value, string.Empty);
        }
    }

    public string Page
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336922818));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336922818), value, string.Empty);
        }
    }

    public string PageBreakAfter
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860897));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860897), value, string.Empty);
        }
    }

    public string PageBreakBefore
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860824));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860824), value, string.Empty);
        }
    }

    public string PageBreakInside
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860848));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860848), value, string.Empty);
        }
    }

    public string Pause
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860769));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860769), value, string.Empty);
        }
    }

    public string PauseAfter
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860693));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860693), value, string.Empty);
        }
    }

    public string PauseBefore
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860675));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860675), value, string.Empty);
        }
    }

    public string Pitch
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336922585));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336922585), value, string.Empty);
        }
    }

    public string PitchRange
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860734));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860734), value, string.Empty);
        }
    }

    public string PlayDuring
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336860716));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336860716), value, string.Empty);
        }
    }

    public string Position
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934079));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934079), value, string.Empty);
        }
    }

    public string Quotes
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336641339));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336641339), value, string.Empty);
        }
    }

    public string Richness
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862426));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862426), value, string.Empty);
        }
    }

    public string Right
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336922244));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336922244), value, string.Empty);
        }
    }

    public string Size
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336925124));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336925124), value, string.Empty);
        }
    }

    public string Speak
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862278));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862278), value, string.Empty);
        }
    }

    public string SpeakHeader
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862282));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862282), value, string.Empty);
        }
    }

    public string SpeakNumeral
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862329));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862329), value, string.Empty);
        }
    }

    public string SpeakPunctuation
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862229));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862229), value, string.Empty);
        }
    }

    public string SpeechRate
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862221));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862221), value, string.Empty);
        }
    }

    public string Stress
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862676));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862676), value, string.Empty);
        }
    }

    public string TableLayout
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336862698));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336862698), value, string.Empty);
        }
    }

    public string TextAlign
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934062));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934062), value, string.Empty);
        }
    }

    public string TextDecoration
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933983));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933983), value, string.Empty);
        }
    }

    public string TextIndent
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336924048));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336924048), value, string.Empty);
        }
    }

    public string TextShadow
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861894));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861894), value, string.Empty);
        }
    }

    public string TextTransform
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336880226));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336880226), value, string.Empty);
        }
    }

    public string Top
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336903345));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336903345), value, string.Empty);
        }
    }

    public string UnicodeBidi
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861930));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861930), value, string.Empty);
        }
    }

    public string VerticalAlign
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933989));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933989), value, string.Empty);
        }
    }

    public string Visibility
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933918));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933918), value, string.Empty);
        }
    }

    public string VoiceFamily
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861849));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861849), value, string.Empty);
        }
    }

    public string Volume
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336861876));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336861876), value, string.Empty);
        }
    }

    public string WhiteSpace
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933939));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933939), value, string.Empty);
        }
    }

    public string Widows
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336879996));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336879996), value, string.Empty);
        }
    }

    public string Width
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933903));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933903), value, string.Empty);
        }
    }

    public string WordSpacing
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336934355));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336934355), value, string.Empty);
        }
    }

    public string ZIndex
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336933921));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336933921), value, string.Empty);
        }
    }

    /// <summary>
    /// Like every other accessor, assignment goes through the context's parse, so a value the parse
    /// rejects adds no entry.
    /// </summary>
    public string GridTemplateColumns
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336628951));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336628951), value, string.Empty);
        }
    }

    public string GridTemplateRows
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336628939));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336628939), value, string.Empty);
        }
    }

    public string GridTemplateAreas
    {
        get
        {
            return GetPropertyValue(ResourceStrings.gjzz(1336628960));
        }
        set
        {
            SetProperty(ResourceStrings.gjzz(1336628960), value, string.Empty);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Registers a listener for the notifications sent by observers.Handle(this); the returned
    /// IDisposable comes from the observer list. It must be called before Dispose, which sets
    /// observers to null.
    /// </summary>
    public System.IDisposable Subscribe(IEventListener2<StyleDeclaration> listener)
    {
        return observers.Subscribe(listener);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// With disposing true it disposes and drops the observer list, then empties both collections.
    /// With false it does nothing.
    /// </summary>
    protected virtual void Dispose2(bool disposing)
    {
        if (disposing)
        {
            // The null check lets a repeated call skip the observer list and only clear the
            // collections again.
            if (observers != null)
            {
                observers.Dispose();
                observers = null;
            }
            // After this, Length is 0 and the indexer returns empty strings, while displayValue
            // keeps any cached value.
            entries.Clear();
            propertyOrder.Clear();
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Always passes true, so every call releases observers and clears entries.
    /// </summary>
    public void Dispose()
    {
        Dispose2(true);
    }

    #endregion

    #region Internal Fields

    /// <summary>
    /// The context through which every name-to-id lookup, id-to-string lookup and parse of text in
    /// this class goes.
    /// </summary>
    internal readonly StyleContext Context;

    #endregion

    #region Private Fields

    /// <summary>
    /// Ids in first-insertion order. It holds each key of entries exactly once, which the indexer
    /// and IndexOfName rely on for positions.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Cached value of the Display property, written only by SetValue through SetDisplayValue.
    /// </summary>
    private CssValue displayValue;

    /// <summary>
    /// The main store, keyed by property id. Length counts it and both enumerators walk its values.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, PropertyEntry> entries = new System.Collections.Generic.Dictionary<int, PropertyEntry>();

    /// <summary>
    /// Notified by CSSText, RemoveProperty and the string SetProperty; it is set to null by
    /// Dispose2.
    /// </summary>
    private ObserverList<StyleDeclaration> observers = new ObserverList<StyleDeclaration>();

    #endregion

    #region Public Fields

    /// <summary>
    /// Per-instance flags. The string mutators read CheckReadOnly, SetImportantValue sets
    /// ImportantMode, and CopyFrom applies the source's options.
    /// </summary>
    public readonly StyleDeclaration.StyleOptions Options = new StyleDeclaration.StyleOptions();

    #endregion
}
