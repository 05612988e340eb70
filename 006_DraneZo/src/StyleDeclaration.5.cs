/// <summary>
/// Holds a block of CSS property entries keyed by integer ids that the NameTable assigns, and keeps
/// a separate list of those ids in first-insertion order for index access. Text enters through
/// CSSText and SetPropertyWithPriority, which hand it to NameTable.ParseStyle and copy the parsed
/// entries into this block with AddEntry. The many named string properties all route through
/// GetPropertyValue and SetPropertyWithPriority with a resource key. Internal callers can instead
/// set values directly by id with SetPropertyById, AddProperty and SetPropertyValue, which neither
/// check the read-only flag nor notify. Text-based changes are refused when ReadOnlyFlag is set,
/// and otherwise end with notifier.Handle so subscribers see the new state.
/// </summary>
internal class StyleDeclaration : StyleBase, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle, System.Collections.Generic.IEnumerable<StyleProperty>, System.IDisposable, ISubscribable<StyleDeclaration>
{
    #region Fields

    /// <summary>
    /// Owner passed to the constructor. It resolves property names and keys to ids, turns ids back
    /// into names, and parses text into a temporary StyleDeclaration whose entries are copied here.
    /// </summary>
    internal readonly NameTable nameTable;
    /// <summary>
    /// Backing store for OriginalDisplayValue. It is written only by SetPropertyValue, and only
    /// while it is still null.
    /// </summary>
    private ContextItem originalDisplayValue;
    /// <summary>
    /// Ids in the order they were first added. AddEntry appends only ids it has not seen, so
    /// replacing an entry keeps its slot. The int indexer reads this list, while both enumerators
    /// walk the dictionary instead.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Entries by property id. Length counts this dictionary. Each add, remove or clear in this
    /// class updates propertyOrder alongside it, so the two hold the same ids.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, StyleProperty> properties = new System.Collections.Generic.Dictionary<int, StyleProperty>();
    /// <summary>
    /// Subscribers registered through Subscribe receive this declaration when CSSText assignment,
    /// RemoveProperty or SetPropertyWithPriority calls Handle. Dispose2 disposes it and sets it to
    /// null.
    /// </summary>
    private ChangeNotifier<StyleDeclaration> notifier = new ChangeNotifier<StyleDeclaration>();

    /// <summary>
    /// Class for internal guard flag.
    /// </summary>
    internal sealed class FlagKeys : FlagSetBase
    {
        /// <summary>
        /// Flag ids are assigned once in the static constructor and stay fixed because the fields
        /// are readonly statics.
        /// </summary>
        public static readonly int DefaultFlag;

        public static readonly int ReadOnlyFlag;

        public static readonly int ImmutableFlag;
        
        public static readonly int MutationFlag;

        /// <summary>
        /// This class-owner flags.
        /// </summary>
        protected static readonly FlagSetBase.FlagRegistry Registry;

        /// <summary>
        /// Initializes the <see cref="FlagKeys"/> class.
        /// </summary>
        static FlagKeys()
        {
            // Each flag gets its id from Register on this single registry, in the order ReadOnly,
            // Mutation, Immutable, Default. Reordering these calls may change which id each flag
            // receives.
            FlagSetBase.FlagRegistry flags = new FlagSetBase.FlagRegistry();
            ReadOnlyFlag = flags.Register(ResourceStrings.GetText(-924525095));
            MutationFlag = flags.Register(ResourceStrings.GetText(-924525079));
            ImmutableFlag = flags.Register(ResourceStrings.GetText(-924525064));
            DefaultFlag = flags.Register(ResourceStrings.GetText(-924525048));
            // The registry is stored only after every flag is registered. GetRegistry hands this
            // same instance to every FlagKeys object.
            Registry = flags;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlagKeys"/> class.
        /// </summary>
        public FlagKeys()
        {
            // Every new flag set starts with DefaultFlag already set.
            SetFlag(DefaultFlag);
        }

        protected override FlagSetBase.FlagRegistry GetRegistry()
        {
            // Returns the shared static registry that the static constructor filled, so all
            // instances resolve flags the same way.
            return Registry;
        }
    }

    /// <summary>
    /// Flags of this class.
    /// </summary>
    public readonly FlagKeys Flags = new FlagKeys();

    #endregion

    #region Constructors and deconstructors
    /// <summary>
    /// Initializes a new instance of the <see cref="StyleDeclaration"/> class.
    /// </summary>
    /// <param name="owner">The ownerstylesheet.</param>
    internal StyleDeclaration(NameTable owner)
    {
        // Counts this declaration in the document context metrics before anything is stored. owner
        // must not be null, since it is dereferenced here before the assignment.
        owner.GetDocument().GetContext().Metrics.RegisterStyle();
        nameTable = owner;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Holds the value the display entry had the first time SetPropertyValue wrote a computed value
    /// while that entry already had a value. It is null until then, and only this class can set it.
    /// </summary>
    public ContextItem OriginalDisplayValue
    {
        get { return originalDisplayValue; }
        private set { originalDisplayValue = value; }
    }

    /// <summary>
    /// Gets or sets the textual representation of the declaration block (excluding the surrounding curly braces). Setting this attribute
    /// will result in the parsing of the new value and resetting of the properties in the declaration block.
    /// </summary>
    public string CSSText
    {
        // The text is rebuilt from the current entries by StyleSerializer on every read; nothing
        // is cached.
        get { return StyleSerializer.Serialize((ICssStyleDeclaration)this); }
        set
        {
            // The guard comes first, so the clearing below happens only after the read-only check.
            if (Flags.HasFlag(FlagKeys.ReadOnlyFlag))
                ReadOnlyGuard.ThrowReadOnly();
            // The old entries are dropped even when the new text is empty or parses to nothing, so
            // assigning an empty string leaves no properties.
            properties.Clear();
            propertyOrder.Clear();

            if(!string.IsNullOrEmpty(value))
            {
                // The cast needs ParseStyle to return a StyleDeclaration. Its entries are copied
                // in that dictionary's enumeration order, and that order becomes the new
                // propertyOrder.
                foreach (System.Collections.Generic.KeyValuePair<int, StyleProperty> pair in ((StyleDeclaration)nameTable.ParseStyle(value, null)).properties)
                    AddEntry(pair.Value);
            }

            // Subscribers are told once per assignment, even when the result is an empty block.
            notifier.Handle(this);
        }
    }

    /// <summary>
    /// Returns items count in collection.
    /// </summary>
    /// <returns>
    /// The number of properties in this declaration block.
    /// </returns>
    public virtual int Length
    {
        // Entries whose value is null are counted too.
        get { return properties.Count; }
    }

    /// <summary>
    /// Gets the property name using its index.
    /// </summary>
    /// <param name="index">
    /// Index of property to retrieve.
    /// </param>
    /// <returns>
    /// The name or empty string if doesn't exist.
    /// </returns>
    public string this[int index]
    {
        get
        {
            // Out-of-range indexes give an empty string instead of throwing. With three entries,
            // index 3 fails the test 2 < 3 and returns empty, as does -1.
            if ((index < 0) || (propertyOrder.Count - 1 < index))
                return string.Empty;
            
            // The index is a position in first-insertion order, not a position in the dictionary.
            int key = propertyOrder[index];
            StyleProperty element = FindEntryById(key);
            // If the id has no entry, an empty string is returned rather than a name.
            if (element == null)
                return string.Empty;

            // Converts the stored id back to its name through the name table.
            return nameTable.GetPropertyName(element.GetId());
        }
    }

    /// <summary>
    /// Gets the parent rule that contains this style declaration block.
    /// </summary>
    public virtual ICssRule ParentRule
    {
        // Always null in this class. The member is virtual, so a derived declaration can return a
        // rule.
        get { return null; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Get value if element with name property exist.
    /// </summary>
    /// <param name="propName">The name of property.</param>
    /// <param name="value">Value of property.</param>
    /// <returns>
    /// Returns false if element with name propName doesn't exists or doesn't have value.
    /// </returns>
    public bool TryGetImportantValue(int propName, out ContextItem value)
    {
        // The outcome depends only on whether an entry exists and its HasValue is true; the
        // entry's important marking is not read here. value is null on every false path.
        StyleProperty element = FindEntryById(propName);
        if (element != null)
        {
            if (element.HasValue())
            {
                value = element.GetValue();
                return true;
            }
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Returns true if element with name property exist and has value.
    /// </summary>
    /// <param name="propName">The name of property.</param>
    /// <returns>
    /// True if element with name propName exists and has value.
    /// </returns>
    public bool IsImportant(int propName)
    {
        // Uses the same test as TryGetImportantValue but without returning the value: true only
        // when an entry exists and HasValue reports true.
        StyleProperty element = FindEntryById(propName);
        return (element != null) && element.HasValue();
    }

    /// <summary>
    /// Returns the value in raw and normalized form of a property, if it has
    /// been explicitly set for this declaration block.
    /// </summary>
    /// <param name="propertyName">
    /// The name of the CSS property.
    /// </param>
    /// <returns>
    /// The String  representation of the value.
    /// </returns>
    public string GetPropertyValue(string propertyName)
    {
        // The name is resolved by the name table exactly as given; unlike SetPropertyWithPriority,
        // no lower-casing happens here.
        int propName = nameTable.GetPropertyId(propertyName);
        ContextItem val = FindValueById(propName);
        // A missing entry and an entry holding a null value both give an empty string.
        if (val == null)
            return string.Empty;
        
        ContextItem or = val;
        SerializeOptions seed = new SerializeOptions();
        // The entry's raw marking switches the serializer option on or off, so the same stored
        // value can print in raw or normalized form.
        seed.SetEnabled(properties[propName].IsRaw());

        return StyleSerializer.Serialize(or, (IDocumentSettings2)seed);
    }

    public ContextItem GetPropertyCssValue(string propName)
    {
        // Returns the stored value object itself rather than text. It is null when the name has no
        // entry or the entry holds no value.
        return FindValueById(nameTable.GetPropertyId(propName));
    }

    public ContextItem FindValueByKey(PropertyKey propName)
    {
        // Same as GetPropertyCssValue, but resolves the id from a PropertyKey.
        return FindValueById(nameTable.GetPropertyId(propName));
    }

    /// <summary>
    /// Central id lookup for every value getter above. It is virtual, so an override changes what
    /// all of them return.
    /// </summary>
    public virtual ContextItem FindValueById(int propName)
    {
        StyleProperty element = FindEntryById(propName);
        if (element == null)
            return null;

        return element.GetValue();
    }

    /// <summary>
    /// Removes a property from this declaration block.
    /// </summary>
    /// <param name="propertyString">
    /// The name of the CSS property.
    /// </param>
    /// <returns>
    /// The former value as text, or an empty string.
    /// </returns>
    public string RemoveProperty(string propertyString)
    {
        // Removal is refused on a read-only block before any lookup happens.
        if (Flags.HasFlag(FlagKeys.ReadOnlyFlag))
            ReadOnlyGuard.ThrowReadOnly();
        
        // An unknown or absent name returns an empty string and does not notify subscribers.
        StyleProperty element = FindEntryByName(propertyString);
        if (element == null)
            return string.Empty;

        // The value is read before removal so its text can still be returned afterwards.
        ContextItem val = FindValueById(element.GetId());
        
        properties.Remove(element.GetId());
        // List.Remove deletes the first element equal to the id, not the element at that index,
        // which keeps the order list matched to the dictionary.
        propertyOrder.Remove(element.GetId());

        // Subscribers hear only about removals that actually dropped an entry.
        notifier.Handle(this);
        // An entry stored with a null value is still removed, but the returned text is empty.
        return (val != null) ? val.CSSText : string.Empty;
    }

    public string GetPropertyPriority(string propName)
    {
        // When the entry is marked important, this returns the same resource text that
        // SetPropertyWithPriority accepts as a priority. It returns an empty string otherwise,
        // including when no entry exists.
        StyleProperty element = FindEntryByName(propName);
        if (element == null || !element.IsImportant())
            return string.Empty;

        return ResourceStrings.GetText(-924525050);
    }

    public void SetProperty(string propertyName, string value)
    {
        // Passes an empty priority, so the parsed entry is built without the priority suffix.
        SetPropertyWithPriority(propertyName, value, string.Empty);
    }

    public void SetPropertyWithPriority(string propertyName, string value, string priority)
    {
        // Every text-based change stops here on a read-only block.
        if (Flags.HasFlag(FlagKeys.ReadOnlyFlag))
            ReadOnlyGuard.ThrowReadOnly();

        // The lower-cased name is used only to check that the name is known and for removal. The
        // text handed to the parser below uses propertyName as passed.
        string lowername = propertyName.ToLower(TextCulture.Invariant);
        // Unknown names are ignored silently: nothing changes and no notification is sent.
        if (nameTable.GetPropertyId(lowername) == -1)
            return;

        // A null or empty value means removal, and RemoveProperty does its own read-only check and
        // notification.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(lowername);
            return;
        }

        // A null or empty priority means no suffix. Text equal, ignoring case, to the resource
        // text that GetPropertyPriority returns gets another resource string put in front of it.
        // Any other priority text makes the whole call a no-op.
        if (string.IsNullOrEmpty(priority))
            priority = string.Empty;
        else if (string.Equals(priority, ResourceStrings.GetText(-924525050), System.StringComparison.OrdinalIgnoreCase))
            priority = ResourceStrings.GetText(-924525034) + priority;
        else
            return;

        // Fills a format resource with three slots for name, value and priority, so the value goes
        // through the same parser as CSSText instead of being stored directly.
        string rule = string.Format(ResourceStrings.GetText(-924525010), propertyName, value, priority);

        // Parsed entries whose ids already exist replace the old entries in place and keep their
        // order slot; new ids go to the end. If the parser yields nothing, the entries stay as
        // they were.
        foreach (System.Collections.Generic.KeyValuePair<int, StyleProperty> pair in ((StyleDeclaration)nameTable.ParseStyle(rule, null)).properties)
            AddEntry(pair.Value);

        // Notifies even when the parse produced no entries.
        notifier.Handle(this);
    }
    #endregion

    internal StyleProperty FindEntryByKey(PropertyKey propName)
    {
        // Resolves a PropertyKey to its id and returns the entry, or null when there is none.
        return FindEntryById(nameTable.GetPropertyId(propName));
    }

    internal StyleProperty FindEntryByName(string propName)
    {
        // Name-based variant used by RemoveProperty and GetPropertyPriority; the name is not
        // lower-cased here.
        return FindEntryById(nameTable.GetPropertyId(propName));
    }

    /// <summary>
    /// Every entry lookup in this class goes through here, and absent ids give null rather than an
    /// exception.
    /// </summary>
    internal virtual StyleProperty FindEntryById(int propName)
    {
        if (properties.ContainsKey(propName))
            return properties[propName];

        return null;
    }

    internal StyleProperty GetOrCreateEntry(int propName)
    {
        // Returns the existing entry, or creates a fresh StyleProperty for the id and stores it
        // through AddEntry, which also appends the id to propertyOrder. This method does no
        // read-only check and sends no notification.
        StyleProperty element = FindEntryById(propName);
        if (element == null)
        {
            StyleProperty el = new StyleProperty(propName);
            element = el;
            AddEntry(el);
        }

        return element;
    }

    public void SetPropertyById(int propName, ContextItem val, bool isImportant)
    {
        // This three-argument form stores the entry with isValue set to false.
        SetPropertyById(propName, val, isImportant, false);
    }

    public void SetPropertyById(int propName, ContextItem val, bool isImportant, bool isValue)
    {
        // Overwrites the value, the important marking and isValue on the found or new entry.
        // Unlike AddProperty, it neither marks the entry explicit nor sets MutationFlag.
        StyleProperty e = GetOrCreateEntry(propName);
        e.SetValue(val);
        e.SetImportant(isImportant);
        e.SetIsValue(isValue);
    }

    public void AddProperty(string propName, ContextItem val, System.Nullable<bool> isImportant)
    {
        // Passes whatever id the name table returns straight through. There is no unknown-name
        // check here, unlike in SetPropertyWithPriority.
        AddProperty(nameTable.GetPropertyId(propName), val, isImportant);
    }

    public void AddProperty(int propName, ContextItem val, System.Nullable<bool> isImportant)
    {
        // MutationFlag is raised on every call, before the entry is touched.
        Flags.SetFlag(FlagKeys.MutationFlag);
        StyleProperty element = GetOrCreateEntry(propName);
        // Entries added here are marked explicit, and the new value replaces any earlier one.
        element.SetExplicit(true);
        element.SetValue(val);
        // A null isImportant leaves the entry's important marking as it was; a new entry keeps
        // whatever StyleProperty starts with.
        if (isImportant.HasValue)
            element.SetImportant(isImportant.Value);
    }

    public void SetPropertyValue(int propName, ContextItem val)
    {
        StyleProperty item = GetOrCreateEntry(propName);

        // The id is compared against the id of the same resource name that the Display accessor
        // uses.
        if (item.GetId() == nameTable.GetPropertyId(ResourceStrings.GetText(-924812642)))
        {
            // The declared value is captured before SetComputedValue runs below. Once
            // OriginalDisplayValue holds something, later calls leave it alone.
            if(item.HasValue() && OriginalDisplayValue == null)
                OriginalDisplayValue = item.GetValue();
        }

        // Writes the computed value rather than the declared one, and sends no notification.
        item.SetComputedValue(val);
    }

    private void AddEntry(StyleProperty item)
    {
        // The id is appended only when it is new, and then the entry is stored or replaced. Adding
        // A, then B, then A again leaves the order A, B, with the second A entry stored.
        if (!properties.ContainsKey(item.GetId()))
            propertyOrder.Add(item.GetId());

        properties[item.GetId()] = item;
    }

    protected void Clear3()
    {
        // Empties both collections together, without a read-only check and without notifying
        // subscribers.
        properties.Clear();
        propertyOrder.Clear();
    }

    public void CopyFrom(StyleDeclaration declaration)
    {
        // Replaces this block's entries with the results of Clone on each source entry. The new
        // order follows the source dictionary's enumeration, not the source's propertyOrder.
        Clear3();
        foreach (StyleProperty it in declaration.properties.Values)
            AddEntry(it.Clone());
        
        // The source's flag set is passed to SetFlag after the entries are copied. No read-only
        // check or notification happens in this method.
        Flags.SetFlag(declaration.Flags);
    }

    public System.Collections.Generic.IEnumerator<string> GetEnumerator()
    {
        // Yields the value text of each entry, or an empty string for a null value, walking the
        // dictionary rather than propertyOrder.
        return new StringEnumerator(this);
    }

    System.Collections.Generic.IEnumerator<StyleProperty> System.Collections.Generic.IEnumerable<StyleProperty>.GetEnumerator()
    {
        // This explicit implementation yields the StyleProperty objects themselves rather than
        // text.
        return new EntryEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Non-generic enumeration yields the same strings as the generic string enumerator.
        return GetEnumerator();
    }

    /// <summary>
    /// Adapts the dictionary's value enumerator to return CSS text. Adding or removing entries
    /// during enumeration makes the dictionary enumerator throw on the next MoveNext.
    /// </summary>
    private sealed class StringEnumerator : System.Collections.Generic.IEnumerator<string>, System.Collections.IEnumerator, System.IDisposable
    {
        private readonly System.Collections.Generic.IEnumerator<StyleProperty> inner;
        public StringEnumerator(StyleDeclaration o)
        {
            // Casting the struct enumerator to the interface boxes it once, so MoveNext, Reset and
            // Current below all act on the same boxed copy.
            inner = (System.Collections.Generic.IEnumerator<StyleProperty>)o.properties.Values.GetEnumerator();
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
            // Rewinds the boxed dictionary enumerator so iteration can start over from the first
            // entry.
            inner.Reset();
        }

        public string Current
        {
            get
            {
                // The value is read each time Current is called rather than cached when MoveNext
                // runs.
                ContextItem val = inner.Current.GetValue();
                return (val != null) ? val.CSSText : string.Empty;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }
    }

    /// <summary>
    /// Same wrapper as StringEnumerator, but it passes the entries through unchanged.
    /// </summary>
    private sealed class EntryEnumerator : System.Collections.Generic.IEnumerator<StyleProperty>, System.Collections.IEnumerator, System.IDisposable
    {
        private readonly System.Collections.Generic.IEnumerator<StyleProperty> inner;
        public EntryEnumerator(StyleDeclaration o)
        {
            // Boxed once in the same way as in StringEnumerator, so every later call shares one
            // enumerator.
            inner = (System.Collections.Generic.IEnumerator<StyleProperty>)o.properties.Values.GetEnumerator();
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

        public StyleProperty Current
        {
            get { return inner.Current; }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }
    }

    /// <summary>
    /// Gets the type of the underlying object.
    /// </summary>
    /// <returns>
    /// The type of the underlying object.
    /// </returns>
    public override System.Type GetInterfaceType()
    {
        // Returns the interface type even for derived instances unless they override this method.
        return typeof(ICssStyleDeclaration);
    }

    #region Properties

    /// <summary>
    /// Each named accessor below pairs GetPropertyValue with SetPropertyWithPriority, using one
    /// resource key for both. Reading an unset property gives an empty string, and assigning null
    /// or empty removes the property.
    /// </summary>
    public string Azimuth
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924792414)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924792414), value, string.Empty); }
    }

    public string Background 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924750644)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924750644), value, string.Empty); }
    }

    public string BackgroundAttachment 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924792360)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924792360), value, string.Empty); }
    }

    public string BackgroundColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812881)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812881), value, string.Empty); }
    }

    public string BackgroundImage 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812874)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812874), value, string.Empty); }
    }

    public string BackgroundPosition 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924792348)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924792348), value, string.Empty); }
    }

    public string BackgroundRepeat 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924792400)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924792400), value, string.Empty); }
    }

    /// <summary>
    /// Assignment goes through the parser, so the stored entry is whatever ParseStyle produced for
    /// this name and value.
    /// </summary>
    public string Border 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924781572)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924781572), value, string.Empty); }
    }

    public string BorderCollapse 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812835)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812835), value, string.Empty); }
    }

    public string BorderColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812829)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812829), value, string.Empty); }
    }

    public string BorderSpacing 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924791368)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924791368), value, string.Empty); }
    }

    public string BorderStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812810)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812810), value, string.Empty); }
    }

    public string BorderTop 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812756)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812756), value, string.Empty); }
    }

    public string BorderRight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812739)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812739), value, string.Empty); }
    }

    public string BorderBottom 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812736)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812736), value, string.Empty); }
    }

    public string BorderLeft 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812716)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812716), value, string.Empty); }
    }

    public string BorderTopColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778941)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778941), value, string.Empty); }
    }

    public string BorderRightColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778991)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778991), value, string.Empty); }
    }

    public string BorderBottomColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924779048)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924779048), value, string.Empty); }
    }

    public string BorderLeftColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778999)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778999), value, string.Empty); }
    }

    public string BorderTopStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778728)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778728), value, string.Empty); }
    }

    public string BorderRightStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778794)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778794), value, string.Empty); }
    }

    public string BorderBottomStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778851)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778851), value, string.Empty); }
    }

    public string BorderLeftStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778802)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778802), value, string.Empty); }
    }

    public string BorderTopWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778531)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778531), value, string.Empty); }
    }

    public string BorderRightWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778581)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778581), value, string.Empty); }
    }

    public string BorderBottomWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778670)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778670), value, string.Empty); }
    }

    public string BorderLeftWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924778621)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924778621), value, string.Empty); }
    }

    public string BorderWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812775)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812775), value, string.Empty); }
    }

    public string Bottom 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924822963)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924822963), value, string.Empty); }
    }

    public string CaptionSide 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924781719)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924781719), value, string.Empty); }
    }

    /// <summary>
    /// This string property is separate from the Clear3 method, which empties the whole block.
    /// </summary>
    public string Clear 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924823246)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924823246), value, string.Empty); }
    }

    public string Clip 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812698)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812698), value, string.Empty); }
    }

    /// <summary>
    /// Like every text-based setter, assignment here stops at the read-only guard when ReadOnlyFlag
    /// is set.
    /// </summary>
    public string Color 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924841534)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924841534), value, string.Empty); }
    }

    public string Content 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924813209)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924813209), value, string.Empty); }
    }

    public string CounterIncrement 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924525007)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924525007), value, string.Empty); }
    }

    public string CounterReset 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924566563)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924566563), value, string.Empty); }
    }

    public string Cue 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924750388)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924750388), value, string.Empty); }
    }

    public string CueAfter 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924750394)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924750394), value, string.Empty); }
    }

    public string CueBefore 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924750378)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924750378), value, string.Empty); }
    }

    public string Cursor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812687)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812687), value, string.Empty); }
    }

    public string Direction 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812658)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812658), value, string.Empty); }
    }

    /// <summary>
    /// SetPropertyValue checks this same key when it captures OriginalDisplayValue.
    /// </summary>
    public string Display 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812642)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812642), value, string.Empty); }
    }

    public string Elevation 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924777986)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924777986), value, string.Empty); }
    }

    public string EmptyCells 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924777964)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924777964), value, string.Empty); }
    }

    public string Float 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924781949)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924781949), value, string.Empty); }
    }

    public string Font 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924841164)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924841164), value, string.Empty); }
    }

    public string FontFamily 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812615)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812615), value, string.Empty); }
    }

    public string FontSize 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812597)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812597), value, string.Empty); }
    }

    public string FontSizeAdjust 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924779122)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924779122), value, string.Empty); }
    }

    public string FontStretch 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924750280)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924750280), value, string.Empty); }
    }

    public string FontStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812581)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812581), value, string.Empty); }
    }

    public string FontVariant 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812564)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812564), value, string.Empty); }
    }

    public string FontWeight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812545)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812545), value, string.Empty); }
    }

    public string Height 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812543)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812543), value, string.Empty); }
    }

    public string Left 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812514)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812514), value, string.Empty); }
    }

    public string LetterSpacing 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812016)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812016), value, string.Empty); }
    }

    public string LineHeight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812503)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812503), value, string.Empty); }
    }

    public string ListStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924524967)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924524967), value, string.Empty); }
    }

    public string ListStyleImage 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812485)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812485), value, string.Empty); }
    }

    public string ListStylePosition 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924524950)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924524950), value, string.Empty); }
    }

    public string ListStyleType 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812478)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812478), value, string.Empty); }
    }

    public string Margin 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812440)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812440), value, string.Empty); }
    }

    public string MarginTop 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812370)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812370), value, string.Empty); }
    }

    public string MarginRight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812389)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812389), value, string.Empty); }
    }

    public string MarginBottom 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812443)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812443), value, string.Empty); }
    }

    public string MarginLeft 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812407)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812407), value, string.Empty); }
    }

    public string MarkerOffset 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924524940)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924524940), value, string.Empty); }
    }

    public string Marks 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924581639)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924581639), value, string.Empty); }
    }

    public string MaxHeight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753666)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753666), value, string.Empty); }
    }

    public string MaxWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812353)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812353), value, string.Empty); }
    }

    public string MinHeight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753518)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753518), value, string.Empty); }
    }

    public string MinWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753501)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753501), value, string.Empty); }
    }

    public string Orphans 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924800620)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924800620), value, string.Empty); }
    }

    public string Outline 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924802931)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924802931), value, string.Empty); }
    }

    public string OutlineColor 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924524904)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924524904), value, string.Empty); }
    }

    public string OutlineStyle 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924524884)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924524884), value, string.Empty); }
    }

    public string OutlineWidth 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924524880)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924524880), value, string.Empty); }
    }

    public string Overflow 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812319)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812319), value, string.Empty); }
    }

    public string Padding 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812304)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812304), value, string.Empty); }
    }

    public string PaddingTop 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812214)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812214), value, string.Empty); }
    }

    public string PaddingRight 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812250)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812250), value, string.Empty); }
    }

    public string PaddingBottom 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812274)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812274), value, string.Empty); }
    }

    public string PaddingLeft 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812269)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812269), value, string.Empty); }
    }

    public string Page 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924823524)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924823524), value, string.Empty); }
    }

    public string PageBreakAfter 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753345)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753345), value, string.Empty); }
    }

    public string PageBreakBefore 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753338)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753338), value, string.Empty); }
    }

    public string PageBreakInside 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753298)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753298), value, string.Empty); }
    }

    public string Pause 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753217)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753217), value, string.Empty); }
    }

    public string PauseAfter 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753205)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753205), value, string.Empty); }
    }

    public string PauseBefore 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753187)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753187), value, string.Empty); }
    }

    public string Pitch 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924822777)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924822777), value, string.Empty); }
    }

    public string PitchRange 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753184)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753184), value, string.Empty); }
    }

    public string PlayDuring 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924753166)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924753166), value, string.Empty); }
    }

    /// <summary>
    /// A successful assignment notifies subscribers through SetPropertyWithPriority, just as the
    /// other named setters do.
    /// </summary>
    public string Position 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812191)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812191), value, string.Empty); }
    }

    public string Quotes 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924581338)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924581338), value, string.Empty); }
    }

    public string Richness 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752892)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752892), value, string.Empty); }
    }

    public string Right 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924822950)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924822950), value, string.Empty); }
    }

    public string Size 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924821222)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924821222), value, string.Empty); }
    }

    public string Speak 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752744)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752744), value, string.Empty); }
    }

    public string SpeakHeader 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752748)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752748), value, string.Empty); }
    }

    public string SpeakNumeral 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752729)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752729), value, string.Empty); }
    }

    public string SpeakPunctuation 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752693)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752693), value, string.Empty); }
    }

    public string SpeechRate 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752685)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752685), value, string.Empty); }
    }

    public string Stress 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752630)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752630), value, string.Empty); }
    }

    public string TableLayout 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752588)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752588), value, string.Empty); }
    }

    public string TextAlign 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812176)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812176), value, string.Empty); }
    }

    public string TextDecoration 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812159)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812159), value, string.Empty); }
    }

    public string TextIndent 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924822194)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924822194), value, string.Empty); }
    }

    public string TextShadow 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752360)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752360), value, string.Empty); }
    }

    public string TextTransform 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924799300)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924799300), value, string.Empty); }
    }

    public string Top 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924842897)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924842897), value, string.Empty); }
    }

    public string UnicodeBidi 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752332)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752332), value, string.Empty); }
    }

    public string VerticalAlign 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812101)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812101), value, string.Empty); }
    }

    public string Visibility 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812096)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812096), value, string.Empty); }
    }

    public string VoiceFamily 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752313)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752313), value, string.Empty); }
    }

    public string Volume 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924752278)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924752278), value, string.Empty); }
    }

    public string WhiteSpace 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812051)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812051), value, string.Empty); }
    }

    public string Widows 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924800606)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924800606), value, string.Empty); }
    }

    public string Width 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812079)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812079), value, string.Empty); }
    }

    public string WordSpacing 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812019)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812019), value, string.Empty); }
    }

    /// <summary>
    /// Setters pass an empty priority, so any earlier important marking is replaced by whatever the
    /// newly parsed entry carries.
    /// </summary>
    public string ZIndex 
    {
        get { return GetPropertyValue(ResourceStrings.GetText(-924812033)); }
        set { SetPropertyWithPriority(ResourceStrings.GetText(-924812033), value, string.Empty); }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
        // Public disposal always runs the managed branch of Dispose2; this class has no finalizer.
        Dispose2(true);
    }
    #endregion

    public System.IDisposable Subscribe(IHandler2<StyleDeclaration> label)
    {
        // Handlers receive this declaration whenever notifier.Handle runs, and the returned
        // IDisposable comes from the notifier. After Dispose the notifier is null, so subscribing
        // has to happen before disposal.
        return notifier.Subscribe(label);
    }

    protected virtual void Dispose2(bool disposing)
    {
        if (disposing)
        {
            // The null check makes a second Dispose skip the notifier, and the collections are
            // simply cleared again.
            if (this.notifier != null)
            {
                this.notifier.Dispose();
                // From here on, CSSText assignment, SetPropertyWithPriority and a RemoveProperty
                // that finds an entry all reach a null notifier, so the declaration is not meant
                // to be changed through them after disposal.
                this.notifier = null;
            }

            // Clearing both collections together keeps Length and the index access consistent with
            // each other after disposal.
            properties.Clear();
            propertyOrder.Clear();
        }
    }
}
