/*
 * Holds CSS property declarations keyed by integer ids from a NameTable, together with a list that
 * records the order in which each id was first added. Text enters through the CSSText setter or
 * SetPropertyWithPriority: each passes a string to the name table's parser, takes the declarations
 * of the CssStyleDeclaration that comes back, and merges them in with AddDeclaration. Reads go
 * through FindDeclaration, except for ids that gugp flags, which are cast to Shorthand and
 * assembled from this object's entries. The string-based mutators check ReadOnlyFlag and then
 * notify subscribed observers. The id-based setters (SetDeclaration, SetEntry, SetDeclaredValue)
 * change entries directly with neither step. The long run of named properties are thin wrappers
 * over GetPropertyValue and SetProperty.
 */
using System.Linq;

internal class CssStyleDeclaration : ServiceBase, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle, System.Collections.Generic.IEnumerable<PropertyDeclaration>, System.IDisposable, IObservableSource<CssStyleDeclaration>
{
    /// <summary>
    /// Resolves names to the int ids used as keys below, gives back names for the indexer, parses
    /// text for CSSText and SetPropertyWithPriority, and supplies Shorthand objects; every lookup
    /// in this class depends on it.
    /// </summary>
    internal readonly NameTable nameTable;
    /// <summary>
    /// Filled at most once, by SetDeclaredValue, the first time a set display declaration is about
    /// to receive a new declared value; nothing in this class resets it.
    /// </summary>
    private CssValue originalDisplayValue = null;
    /// <summary>
    /// Each key of declarations appears here exactly once, in first-insertion order. AddDeclaration
    /// and RemoveProperty update both collections together, and the indexer and GetIndexByName rely
    /// on that pairing.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Maps an id to its one declaration; adding an id that is already present replaces the entry
    /// instead of adding a second one.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, PropertyDeclaration> declarations = new System.Collections.Generic.Dictionary<int, PropertyDeclaration>();
    /// <summary>
    /// Receives this object after each CSSText set, RemoveProperty call and successful
    /// SetPropertyWithPriority. Dispose3 sets it to null.
    /// </summary>
    private ObserverList<CssStyleDeclaration> observers = new ObserverList<CssStyleDeclaration>();
    /// <summary>
    /// Created with FindDeclarationFlag set (see StyleOptions). ReadOnlyFlag is tested before every
    /// string-based change, SetEntry sets SetPropertyFlag, and CopyFrom overwrites these options
    /// from another instance.
    /// </summary>
    public readonly CssStyleDeclaration.StyleOptions options = new CssStyleDeclaration.StyleOptions();
    internal CssStyleDeclaration(NameTable table)
    {
        // Calls into the table's metrics before the table is stored, so it runs once for every
        // instance created.
        table.gugi().dyyj().Metrics.dkxg();
        this.nameTable = table;
    }

    public CssValue OriginalDisplayValue { get { return this.originalDisplayValue; } private set { this.originalDisplayValue = value; } }

    /// <summary>
    /// The getter serializes the whole declaration through CssSerializer.grlw. The setter replaces
    /// every entry, keeping none of the previous ones.
    /// </summary>
    public string CSSText
    {
        get { return CssSerializer.grlw(this); }
        set
        {
            // This check runs before anything is cleared, so bbue is reached while the old entries
            // are still intact.
            if (this.options.aqny(CssStyleDeclaration.StyleOptions.ReadOnlyFlag))
                CssExceptions.bbue();
            // Both collections are emptied first, so a null or empty value leaves zero
            // declarations, and observers are still notified below.
            this.declarations.Clear();
            this.propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                // Parses the new text into a separate CssStyleDeclaration and merges its entries.
                // Because the loop walks that object's dictionary rather than its order list, the
                // order here follows the dictionary's enumeration.
                foreach (System.Collections.Generic.KeyValuePair<int, PropertyDeclaration> entry in ((CssStyleDeclaration)this.nameTable.__n4bd80b0e0c66f67b4a91962f(value, null)).declarations)
                    this.AddDeclaration(entry.Value);
            }
            // Fires exactly once per set, whether the value was empty or produced several
            // declarations.
            this.observers.OnNext(this);
        }
    }

    /// <summary>
    /// Counts the dictionary entries. This equals the length of propertyOrder as long as the two
    /// stay in step.
    /// </summary>
    public virtual int Length { get { return this.declarations.Count; } }

    /// <summary>
    /// Returns the property name at a position in insertion order. Any out-of-range index gives an
    /// empty string and does not throw. For example, with two entries, index 2 fails because Count
    /// - 1 = 1 &lt; 2, and with no entries even index 0 fails because -1 &lt; 0.
    /// </summary>
    public string this[int index]
    {
        get
        {
            if (index < 0 || this.propertyOrder.Count - 1 < index)
                return string.Empty;
            int id = this.propertyOrder[index];
            // The id is looked up again because a position can only be trusted if its declaration
            // still exists; a missing one also returns an empty string.
            PropertyDeclaration declaration = this.FindDeclaration(id);
            if (declaration == null)
                return string.Empty;
            // Turns the declaration's id back into text through the name table, so the result uses
            // the table's spelling, not the text that was parsed.
            return this.nameTable.gugm(declaration.fdfz());
        }
    }

    /// <summary>
    /// Gives the insertion position of a named property, or -1 when the name is empty or the
    /// property is not present. The name must be non-null, since its Length is read first.
    /// </summary>
    internal int GetIndexByName(string name)
    {
        if (name.Length == 0)
            return -1;
        int id = this.nameTable.gugn(name);
        // List.IndexOf is a linear scan and returns -1 for an id that is not in the order list.
        return this.propertyOrder.IndexOf(id);
    }

    /// <summary>
    /// Always null in this class; a derived type may override it to report an owning rule.
    /// </summary>
    public virtual ICssRule ParentRule { get { return null; } }

    /// <summary>
    /// Succeeds only when a declaration exists and its fdgh() is true. An entry that exists but
    /// fails fdgh() reports false with a null value, just like a missing one.
    /// </summary>
    public bool TryGetValue(int id, out CssValue value)
    {
        PropertyDeclaration declaration = this.FindDeclaration(id);
        if (declaration != null && declaration.fdgh())
        {
            value = declaration.fdgl();
            return true;
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Uses the same test as TryGetValue without fetching the value.
    /// </summary>
    public bool IsSet(int id)
    {
        var declaration = this.FindDeclaration(id);
        return declaration != null && declaration.fdgh();
    }

    /// <summary>
    /// Returns the serialized value of a named property, or an empty string when there is nothing
    /// to show.
    /// </summary>
    public string GetPropertyValue(string name)
    {
        int id = this.nameTable.gugn(name);
        CssValue value;
        bool flag = false;
        // For ids flagged by gugp, the Shorthand builds the value from this object's longhand
        // entries. A declaration stored under the shorthand id itself is not consulted on this
        // path, and the serializer flag stays false.
        if (this.nameTable.gugp(id))
            value = ((Shorthand)this.nameTable.gugo(id)).GetPropertyValue((ICssStyleDeclaration)this);
        else
        {
            value = this.GetPropertyCSSValue(id);
            // The value is fetched before this check, but a missing entry still returns an empty
            // string before any serialization.
            if (!this.declarations.ContainsKey(id))
                return string.Empty;
            // The entry's fdgf() is passed to the serializer options below, so two entries with
            // equal values can serialize differently.
            flag = this.declarations[id].fdgf();
            // A value that ValueHelper.dyzh accepts is reported as an empty string, the same as an
            // absent property.
            if (ValueHelper.dyzh(value))
                return string.Empty;
        }
        if (value == null)
            return string.Empty;
        CssSerializeOptions serializeOptions = new CssSerializeOptions();
        serializeOptions.__n4fcecc220f8ada1df262fbef(flag);
        return CssSerializer.grlw(value, serializeOptions);
    }

    /// <summary>
    /// The string and NameToken overloads both resolve to an id and share the virtual int overload,
    /// so an override there covers all three.
    /// </summary>
    public CssValue GetPropertyCSSValue(string name)
    {
        return this.GetPropertyCSSValue(this.nameTable.gugn(name));
    }

    public CssValue GetPropertyCSSValue(NameToken name)
    {
        return this.GetPropertyCSSValue(this.nameTable.gugn(name));
    }

    /// <summary>
    /// Returns the stored value whether or not fdgh() is true, unlike TryGetValue. The result is
    /// null when no declaration exists.
    /// </summary>
    public virtual CssValue GetPropertyCSSValue(int id)
    {
        PropertyDeclaration declaration = this.FindDeclaration(id);
        return declaration?.fdgl();
    }

    /// <summary>
    /// Removes one property, or every longhand of a shorthand, and returns the CSSText of the value
    /// previously stored under the resolved id, or an empty string if there was none.
    /// </summary>
    public string RemoveProperty(string name)
    {
        if (this.options.aqny(CssStyleDeclaration.StyleOptions.ReadOnlyFlag))
            CssExceptions.bbue();
        int i, id = this.nameTable.gugn(name);
        // Captured before anything is removed, so the returned text describes the state before
        // this call.
        CssValue oldValue = this.GetPropertyCSSValue(id);
        if (!this.nameTable.gugp(id))
        {
            // The name is looked up again by string. If it resolves to no stored entry, the method
            // returns here without notifying observers.
            PropertyDeclaration declaration = this.FindDeclaration(name);
            if (declaration == null)
                return string.Empty;
            // Removes the id from both collections so that Length and the indexer stay consistent.
            declarations.Remove(declaration.fdfz());
            propertyOrder.Remove(declaration.fdfz());
        }
        else
        {
            // The longhand list is copied into an array first, and each entry goes through the
            // full string-based removal below.
            string[] longhands = ((Shorthand)this.nameTable.gugo(id)).__neb42dd4119712ae189e9eb98().ToArray();
            for(i = 0; i < longhands.Length; i++)
            {
                // Each recursive call checks ReadOnlyFlag and notifies observers on its own.
                // Removing a shorthand with three longhands that are all present therefore
                // produces three inner notifications plus the outer one.
                this.RemoveProperty(longhands[i]);
            }
        }
        this.observers.OnNext(this);
        if (oldValue == null)
            return string.Empty;
        return oldValue.CSSText;
    }

    /// <summary>
    /// Reports "!important" only for an existing declaration whose fdgb() is true; every other
    /// case, including an unknown name, gives an empty string.
    /// </summary>
    public string GetPropertyPriority(string name)
    {
        PropertyDeclaration declaration = this.FindDeclaration(name);
        if (declaration == null || !declaration.fdgb())
            return string.Empty;
        return "!important";
    }

    /// <summary>
    /// Same as setting a priority of empty, so an existing "!important" on the property is not
    /// carried over by this call.
    /// </summary>
    public void SetProperty(string name, string value)
    {
        this.SetPropertyWithPriority(name, value, string.Empty);
    }

    /// <summary>
    /// Sets one property by building a one-declaration string and parsing it. Unknown names and
    /// unrecognized priorities are dropped silently, and an empty value removes the property.
    /// </summary>
    public void SetPropertyWithPriority(string name, string value, string priority)
    {
        if (this.options.aqny(CssStyleDeclaration.StyleOptions.ReadOnlyFlag))
            CssExceptions.bbue();
        // The lowercased form is used only to test whether the name is known and to remove the
        // property. The text built below keeps the caller's original casing.
        string lowerName = name.ToLower(CultureSettings.eewh);
        // An id of -1 means the table does not know the name, so nothing changes and observers are
        // not notified.
        if (this.nameTable.gugn(lowerName) == -1)
            return;
        if (string.IsNullOrEmpty(value))
        {
            // RemoveProperty checks ReadOnlyFlag again and does its own notification, so this path
            // notifies once and returns.
            this.RemoveProperty(lowerName);
            return;
        }
        // Only an empty priority or "!important" in any letter case is accepted. For any other
        // priority, such as "important" without the bang, the whole call is ignored and the
        // existing value stays.
        if (string.IsNullOrEmpty(priority))
            priority = string.Empty;
        else if (string.Equals(priority, "!important", System.StringComparison.OrdinalIgnoreCase))
            priority = " " + priority;
        else
            return;
        // For example, ("Color", "red", "!IMPORTANT") gives "Color:red !IMPORTANT;". With an empty
        // priority the result is "Color:red;".
        string text = string.Format(@"{0}:{1}{2};", name, value, priority);
        // TrimEnd with a null array strips trailing whitespace. Each declaration the parse yields
        // is merged: an id already present keeps its place in the order, and a new id is appended
        // at the end.
        foreach (System.Collections.Generic.KeyValuePair<int, PropertyDeclaration> entry in ((CssStyleDeclaration)this.nameTable.__n4bd80b0e0c66f67b4a91962f(text.TrimEnd((char[])null), null)).declarations)
            this.AddDeclaration(entry.Value);
        this.observers.OnNext(this);
    }

    internal PropertyDeclaration FindDeclaration(NameToken name)
    {
        return this.FindDeclaration(this.nameTable.gugn(name));
    }

    internal PropertyDeclaration FindDeclaration(string name)
    {
        return this.FindDeclaration(this.nameTable.gugn(name));
    }

    /// <summary>
    /// The single place where an id becomes a declaration; the string and NameToken overloads only
    /// resolve the id before calling here. Ids that are not stored, including -1, give null.
    /// </summary>
    internal virtual PropertyDeclaration FindDeclaration(int id)
    {
        if (this.declarations.ContainsKey(id))
            return this.declarations[id];
        return null;
    }

    /// <summary>
    /// A new PropertyDeclaration is appended at the end of the insertion order, so the id-based
    /// setters can add properties that Length and the indexer will then report.
    /// </summary>
    internal PropertyDeclaration GetOrAddDeclaration(int id)
    {
        PropertyDeclaration declaration = this.FindDeclaration(id);
        if (declaration == null)
        {
            declaration = new PropertyDeclaration(id);
            this.AddDeclaration(declaration);
        }
        return declaration;
    }

    /// <summary>
    /// Defaults the final flag to false. Neither overload checks ReadOnlyFlag or notifies
    /// observers.
    /// </summary>
    public void SetDeclaration(int id, CssValue value, bool important)
    {
        this.SetDeclaration(id, value, important, false);
    }

    public void SetDeclaration(int id, CssValue value, bool important, bool flag)
    {
        // The declaration is created if absent, then all three fields are overwritten, so an
        // earlier priority is never kept.
        PropertyDeclaration declaration = this.GetOrAddDeclaration(id);
        declaration.fdgm(value);
        declaration.fdgc(important);
        declaration.fdgk(flag);
    }

    /// <summary>
    /// Resolves the name through gugn and uses the same path as the id overload.
    /// </summary>
    public void SetEntry(string name, CssValue value, bool? important)
    {
        this.SetEntry(this.nameTable.gugn(name), value, important);
    }

    public void SetEntry(int id, CssValue value, bool? important)
    {
        // Marks the options with SetPropertyFlag on every call, whether or not the entry already
        // existed.
        this.options.aqnz(CssStyleDeclaration.StyleOptions.SetPropertyFlag);
        var declaration = this.GetOrAddDeclaration(id);
        // Sets fdgi(true) before storing the value; the other setters never call fdgi.
        declaration.fdgi(true);
        declaration.fdgm(value);
        // A null priority leaves the existing priority untouched, so SetEntry(id, v, null) changes
        // only the value.
        if(important != null)
            declaration.fdgc(important.Value);
    }

    /// <summary>
    /// Stores a declared value through fdgo. For the display property, it first records the current
    /// value as OriginalDisplayValue.
    /// </summary>
    public void SetDeclaredValue(int id, CssValue value)
    {
        PropertyDeclaration declaration = this.GetOrAddDeclaration(id);
        // The id is compared with the id the table gives for "display", so this test uses the same
        // id mapping as every other lookup.
        if (declaration.fdfz() == this.nameTable.gugn("display"))
        {
            // The snapshot is taken only if the entry passes fdgh() and no snapshot exists yet.
            // Later calls leave the first recorded value in place.
            if (declaration.fdgh() && this.OriginalDisplayValue == null)
            {
                this.OriginalDisplayValue = declaration.fdgl();
            }
        }

        // Runs for every property, after the display check, so the snapshot sees the value from
        // before this change.
        declaration.fdgo(value);
    }

    /// <summary>
    /// The one place that keeps the two collections paired. For example, with order [5, 9],
    /// re-adding id 5 replaces its declaration and leaves the order [5, 9], while adding id 7 makes
    /// it [5, 9, 7].
    /// </summary>
    private void AddDeclaration(PropertyDeclaration declaration)
    {
        if (!this.declarations.ContainsKey(declaration.fdfz()))
            this.propertyOrder.Add(declaration.fdfz());
        declarations[declaration.fdfz()] = declaration;
    }

    /// <summary>
    /// Empties both collections without checking ReadOnlyFlag and without notifying observers.
    /// </summary>
    protected void Clear3()
    {
        this.declarations.Clear();
        this.propertyOrder.Clear();
    }

    /// <summary>
    /// Replaces this object's entries with those of another instance, then takes over its options.
    /// Observers are not notified.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration other)
    {
        PropertyDeclaration source;
        this.Clear3();
        // Walks the other object's dictionary values rather than its order list, and adds the
        // fdgp() result of each declaration.
        foreach (PropertyDeclaration declaration in other.declarations.Values)
        {
            source = declaration;
            this.AddDeclaration(source.fdgp());
        }
        // Copies the option state last, so the other instance's ReadOnlyFlag does not affect the
        // entries added above.
        this.options.aqnz((OptionsBase)other.options);
    }

    /// <summary>
    /// Enumerating as strings yields each declaration's value text (see CssTextEnumerator), not the
    /// property names that the indexer returns.
    /// </summary>
    public System.Collections.Generic.IEnumerator<string> GetEnumerator() { return new CssStyleDeclaration.CssTextEnumerator(this); }

    /// <summary>
    /// Yields the stored PropertyDeclaration objects directly, in dictionary order.
    /// </summary>
    System.Collections.Generic.IEnumerator<PropertyDeclaration> System.Collections.Generic.IEnumerable<PropertyDeclaration>.GetEnumerator() { return new CssStyleDeclaration.DeclarationEnumerator(this); }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

    /// <summary>
    /// Reports ICssStyleDeclaration as the interface type for this object.
    /// </summary>
    public override System.Type GetInterfaceType() { return typeof(ICssStyleDeclaration); }

    /// <summary>
    /// Each named property below reads through GetPropertyValue and writes through SetProperty.
    /// Assigning null or an empty string removes the property, assigning to a read-only declaration
    /// reaches bbue, and every successful write notifies observers.
    /// </summary>
    public string Azimuth { get { return this.GetPropertyValue("azimuth"); } set { this.SetProperty("azimuth", value); } }
    public string Background { get { return this.GetPropertyValue("background"); } set { this.SetProperty("background", value); } }
    public string BackgroundAttachment { get { return this.GetPropertyValue("background-attachment"); } set { this.SetProperty("background-attachment", value); } }
    public string BackgroundColor { get { return this.GetPropertyValue("background-color"); } set { this.SetProperty("background-color", value); } }
    public string BackgroundImage { get { return this.GetPropertyValue("background-image"); } set { this.SetProperty("background-image", value); } }
    public string BackgroundPosition { get { return this.GetPropertyValue("background-position"); } set { this.SetProperty("background-position", value); } }
    public string BackgroundRepeat { get { return this.GetPropertyValue("background-repeat"); } set { this.SetProperty("background-repeat", value); } }
    public string Border { get { return this.GetPropertyValue("border"); } set { this.SetProperty("border", value); } }
    public string BorderCollapse { get { return this.GetPropertyValue("border-collapse"); } set { this.SetProperty("border-collapse", value); } }
    public string BorderColor { get { return this.GetPropertyValue("border-color"); } set { this.SetProperty("border-color", value); } }
    public string BorderSpacing { get { return this.GetPropertyValue("border-spacing"); } set { this.SetProperty("border-spacing", value); } }
    public string BorderStyle { get { return this.GetPropertyValue("border-style"); } set { this.SetProperty("border-style", value); } }
    public string BorderTop { get { return this.GetPropertyValue("border-top"); } set { this.SetProperty("border-top", value); } }
    public string BorderRight { get { return this.GetPropertyValue("border-right"); } set { this.SetProperty("border-right", value); } }
    public string BorderBottom { get { return this.GetPropertyValue("border-bottom"); } set { this.SetProperty("border-bottom", value); } }
    public string BorderLeft { get { return this.GetPropertyValue("border-left"); } set { this.SetProperty("border-left", value); } }
    public string BorderTopColor { get { return this.GetPropertyValue("border-top-color"); } set { this.SetProperty("border-top-color", value); } }
    public string BorderRightColor { get { return this.GetPropertyValue("border-right-color"); } set { this.SetProperty("border-right-color", value); } }
    public string BorderBottomColor { get { return this.GetPropertyValue("border-bottom-color"); } set { this.SetProperty("border-bottom-color", value); } }
    public string BorderLeftColor { get { return this.GetPropertyValue("border-left-color"); } set { this.SetProperty("border-left-color", value); } }
    public string BorderTopStyle { get { return this.GetPropertyValue("border-top-style"); } set { this.SetProperty("border-top-style", value); } }
    public string BorderRightStyle { get { return this.GetPropertyValue("border-right-style"); } set { this.SetProperty("border-right-style", value); } }
    public string BorderBottomStyle { get { return this.GetPropertyValue("border-bottom-style"); } set { this.SetProperty("border-bottom-style", value); } }
    public string BorderLeftStyle { get { return this.GetPropertyValue("border-left-style"); } set { this.SetProperty("border-left-style", value); } }
    public string BorderTopWidth { get { return this.GetPropertyValue("border-top-width"); } set { this.SetProperty("border-top-width", value); } }
    public string BorderRightWidth { get { return this.GetPropertyValue("border-right-width"); } set { this.SetProperty("border-right-width", value); } }
    public string BorderBottomWidth { get { return this.GetPropertyValue("border-bottom-width"); } set { this.SetProperty("border-bottom-width", value); } }
    public string BorderLeftWidth { get { return this.GetPropertyValue("border-left-width"); } set { this.SetProperty("border-left-width", value); } }
    public string BorderWidth { get { return this.GetPropertyValue("border-width"); } set { this.SetProperty("border-width", value); } }
    public string Bottom { get { return this.GetPropertyValue("bottom"); } set { this.SetProperty("bottom", value); } }
    public string CaptionSide { get { return this.GetPropertyValue("caption-side"); } set { this.SetProperty("caption-side", value); } }
    public string Clear { get { return this.GetPropertyValue("clear"); } set { this.SetProperty("clear", value); } }
    public string Clip { get { return this.GetPropertyValue("clip"); } set { this.SetProperty("clip", value); } }
    public string Color { get { return this.GetPropertyValue("color"); } set { this.SetProperty("color", value); } }
    public string Content { get { return this.GetPropertyValue("content"); } set { this.SetProperty("content", value); } }
    public string CounterIncrement { get { return this.GetPropertyValue("counter-increment"); } set { this.SetProperty("counter-increment", value); } }
    public string CounterReset { get { return this.GetPropertyValue("counter-reset"); } set { this.SetProperty("counter-reset", value); } }
    public string Cue { get { return this.GetPropertyValue("cue"); } set { this.SetProperty("cue", value); } }
    public string CueAfter { get { return this.GetPropertyValue("cue-after"); } set { this.SetProperty("cue-after", value); } }
    public string CueBefore { get { return this.GetPropertyValue("cue-before"); } set { this.SetProperty("cue-before", value); } }
    public string Cursor { get { return this.GetPropertyValue("cursor"); } set { this.SetProperty("cursor", value); } }
    public string Direction { get { return this.GetPropertyValue("direction"); } set { this.SetProperty("direction", value); } }
    public string Display { get { return this.GetPropertyValue("display"); } set { this.SetProperty("display", value); } }
    public string Elevation { get { return this.GetPropertyValue("elevation"); } set { this.SetProperty("elevation", value); } }
    public string EmptyCells { get { return this.GetPropertyValue("empty-cells"); } set { this.SetProperty("empty-cells", value); } }
    public string Float { get { return this.GetPropertyValue("float"); } set { this.SetProperty("float", value); } }
    public string Font { get { return this.GetPropertyValue("font"); } set { this.SetProperty("font", value); } }
    public string FontFamily { get { return this.GetPropertyValue("font-family"); } set { this.SetProperty("font-family", value); } }
    public string FontSize { get { return this.GetPropertyValue("font-size"); } set { this.SetProperty("font-size", value); } }
    public string FontSizeAdjust { get { return this.GetPropertyValue("font-size-adjust"); } set { this.SetProperty("font-size-adjust", value); } }
    public string FontStretch { get { return this.GetPropertyValue("font-stretch"); } set { this.SetProperty("font-stretch", value); } }

    public string FontStyle
    {
        get { return this.GetPropertyValue("font-style"); }
        set { this.SetProperty("font-style", value); }
    }

    public string FontVariant { get { return this.GetPropertyValue("font-variant"); } set { this.SetProperty("font-variant", value); } }
    public string FontWeight { get { return this.GetPropertyValue("font-weight"); } set { this.SetProperty("font-weight", value); } }
    public string Height { get { return this.GetPropertyValue("height"); } set { this.SetProperty("height", value); } }
    public string Left { get { return this.GetPropertyValue("left"); } set { this.SetProperty("left", value); } }
    public string LetterSpacing { get { return this.GetPropertyValue("letter-spacing"); } set { this.SetProperty("letter-spacing", value); } }
    public string LineHeight { get { return this.GetPropertyValue("line-height"); } set { this.SetProperty("line-height", value); } }
    public string ListStyle { get { return this.GetPropertyValue("list-style"); } set { this.SetProperty("list-style", value); } }
    public string ListStyleImage { get { return this.GetPropertyValue("list-style-image"); } set { this.SetProperty("list-style-image", value); } }
    public string ListStylePosition { get { return this.GetPropertyValue("list-style-position"); } set { this.SetProperty("list-style-position", value); } }
    public string ListStyleType { get { return this.GetPropertyValue("list-style-type"); } set { this.SetProperty("list-style-type", value); } }
    public string Margin { get { return this.GetPropertyValue("margin"); } set { this.SetProperty("margin", value); } }
    public string MarginTop { get { return this.GetPropertyValue("margin-top"); } set { this.SetProperty("margin-top", value); } }
    public string MarginRight { get { return this.GetPropertyValue("margin-right"); } set { this.SetProperty("margin-right", value); } }
    public string MarginBottom { get { return this.GetPropertyValue("margin-bottom"); } set { this.SetProperty("margin-bottom", value); } }
    public string MarginLeft { get { return this.GetPropertyValue("margin-left"); } set { this.SetProperty("margin-left", value); } }
    public string MarkerOffset { get { return this.GetPropertyValue("marker-offset"); } set { this.SetProperty("marker-offset", value); } }
    public string Marks { get { return this.GetPropertyValue("marks"); } set { this.SetProperty("marks", value); } }
    public string MaxHeight { get { return this.GetPropertyValue("max-height"); } set { this.SetProperty("max-height", value); } }
    public string MaxWidth { get { return this.GetPropertyValue("max-width"); } set { this.SetProperty("max-width", value); } }
    public string MinHeight { get { return this.GetPropertyValue("min-height"); } set { this.SetProperty("min-height", value); } }
    public string MinWidth { get { return this.GetPropertyValue("min-width"); } set { this.SetProperty("min-width", value); } }
    public string Orphans { get { return this.GetPropertyValue("orphans"); } set { this.SetProperty("orphans", value); } }
    public string Outline { get { return this.GetPropertyValue("outline"); } set { this.SetProperty("outline", value); } }
    public string OutlineColor { get { return this.GetPropertyValue("outline-color"); } set { this.SetProperty("outline-color", value); } }
    public string OutlineStyle { get { return this.GetPropertyValue("outline-style"); } set { this.SetProperty("outline-style", value); } }
    public string OutlineWidth { get { return this.GetPropertyValue("outline-width"); } set { this.SetProperty("outline-width", value); } }
    public string Overflow { get { return this.GetPropertyValue("overflow"); } set { this.SetProperty("overflow", value); } }
    public string Padding { get { return this.GetPropertyValue("padding"); } set { this.SetProperty("padding", value); } }
    public string PaddingTop { get { return this.GetPropertyValue("padding-top"); } set { this.SetProperty("padding-top", value); } }
    public string PaddingRight { get { return this.GetPropertyValue("padding-right"); } set { this.SetProperty("padding-right", value); } }
    public string PaddingBottom { get { return this.GetPropertyValue("padding-bottom"); } set { this.SetProperty("padding-bottom", value); } }
    public string PaddingLeft { get { return this.GetPropertyValue("padding-left"); } set { this.SetProperty("padding-left", value); } }
    public string Page { get { return this.GetPropertyValue("page"); } set { this.SetProperty("page", value); } }
    public string PageBreakAfter { get { return this.GetPropertyValue("page-break-after"); } set { this.SetProperty("page-break-after", value); } }
    public string PageBreakBefore { get { return this.GetPropertyValue("page-break-before"); } set { this.SetProperty("page-break-before", value); } }
    public string PageBreakInside { get { return this.GetPropertyValue("page-break-inside"); } set { this.SetProperty("page-break-inside", value); } }
    public string Pause { get { return this.GetPropertyValue("pause"); } set { this.SetProperty("pause", value); } }
    public string PauseAfter { get { return this.GetPropertyValue("pause-after"); } set { this.SetProperty("pause-after", value); } }
    public string PauseBefore { get { return this.GetPropertyValue("pause-before"); } set { this.SetProperty("pause-before", value); } }
    public string Pitch { get { return this.GetPropertyValue("pitch"); } set { this.SetProperty("pitch", value); } }
    public string PitchRange { get { return this.GetPropertyValue("pitch-range"); } set { this.SetProperty("pitch-range", value); } }
    public string PlayDuring { get { return this.GetPropertyValue("play-during"); } set { this.SetProperty("play-during", value); } }
    public string Position { get { return this.GetPropertyValue("position"); } set { this.SetProperty("position", value); } }
    public string Quotes { get { return this.GetPropertyValue("quotes"); } set { this.SetProperty("quotes", value); } }
    public string Richness { get { return this.GetPropertyValue("richness"); } set { this.SetProperty("richness", value); } }
    public string Right { get { return this.GetPropertyValue("right"); } set { this.SetProperty("right", value); } }
    public string Size { get { return this.GetPropertyValue("size"); } set { this.SetProperty("size", value); } }
    public string Speak { get { return this.GetPropertyValue("speak"); } set { this.SetProperty("speak", value); } }
    public string SpeakHeader { get { return this.GetPropertyValue("speak-header"); } set { this.SetProperty("speak-header", value); } }
    public string SpeakNumeral { get { return this.GetPropertyValue("speak-numeral"); } set { this.SetProperty("speak-numeral", value); } }
    public string SpeakPunctuation { get { return this.GetPropertyValue("speak-punctuation"); } set { this.SetProperty("speak-punctuation", value); } }
    public string SpeechRate { get { return this.GetPropertyValue("speech-rate"); } set { this.SetProperty("speech-rate", value); } }
    public string Stress { get { return this.GetPropertyValue("stress"); } set { this.SetProperty("stress", value); } }
    public string TableLayout { get { return this.GetPropertyValue("table-layout"); } set { this.SetProperty("table-layout", value); } }
    public string TextAlign { get { return this.GetPropertyValue("text-align"); } set { this.SetProperty("text-align", value); } }
    public string TextDecoration { get { return this.GetPropertyValue("text-decoration"); } set { this.SetProperty("text-decoration", value); } }
    public string TextIndent { get { return this.GetPropertyValue("text-indent"); } set { this.SetProperty("text-indent", value); } }
    public string TextShadow { get { return this.GetPropertyValue("text-shadow"); } set { this.SetProperty("text-shadow", value); } }
    public string TextTransform { get { return this.GetPropertyValue("text-transform"); } set { this.SetProperty("text-transform", value); } }
    public string Top { get { return this.GetPropertyValue("top"); } set { this.SetProperty("top", value); } }
    public string UnicodeBidi { get { return this.GetPropertyValue("unicode-bidi"); } set { this.SetProperty("unicode-bidi", value); } }
    public string VerticalAlign { get { return this.GetPropertyValue("vertical-align"); } set { this.SetProperty("vertical-align", value); } }
    public string Visibility { get { return this.GetPropertyValue("visibility"); } set { this.SetProperty("visibility", value); } }
    public string VoiceFamily { get { return this.GetPropertyValue("voice-family"); } set { this.SetProperty("voice-family", value); } }
    public string Volume { get { return this.GetPropertyValue("volume"); } set { this.SetProperty("volume", value); } }
    public string WhiteSpace { get { return this.GetPropertyValue("white-space"); } set { this.SetProperty("white-space", value); } }
    public string Widows { get { return this.GetPropertyValue("widows"); } set { this.SetProperty("widows", value); } }
    public string Width { get { return this.GetPropertyValue("width"); } set { this.SetProperty("width", value); } }
    public string WordSpacing { get { return this.GetPropertyValue("word-spacing"); } set { this.SetProperty("word-spacing", value); } }
    public string ZIndex { get { return this.GetPropertyValue("z-index"); } set { this.SetProperty("z-index", value); } }

    /// <summary>
    /// The grid properties follow the same pattern, so they depend on the name table knowing these
    /// names; if it does not, reads return an empty string and writes are ignored.
    /// </summary>
    public string GridTemplateColumns
    {
        get { return this.GetPropertyValue("grid-template-columns"); }
        set { this.SetProperty("grid-template-columns", value); }
    }

    public string GridTemplateRows
    {
        get { return this.GetPropertyValue("grid-template-rows"); }
        set { this.SetProperty("grid-template-rows", value); }
    }

    public string GridTemplateAreas
    {
        get { return this.GetPropertyValue("grid-template-areas"); }
        set { this.SetProperty("grid-template-areas", value); }
    }

    /// <summary>
    /// The returned IDisposable comes from the observer list; disposing it is how a subscriber
    /// stops receiving notifications.
    /// </summary>
    public System.IDisposable Subscribe(IEventObserver<CssStyleDeclaration> observer)
    {
        return this.observers.Subscribe(observer);
    }

    /// <summary>
    /// Disposes the observer list once and sets it to null, so a second call skips that step, then
    /// empties both collections. Passing false does nothing.
    /// </summary>
    protected virtual void Dispose3(bool disposing)
    {
        if (disposing)
        {
            if (this.observers != null)
            {
                this.observers.Dispose();
                this.observers = null;
            }
            declarations.Clear();
            propertyOrder.Clear();
        }
    }
    public void Dispose()
    {
        this.Dispose3(true);
    }

    /// <summary>
    /// Holds the option flags for a declaration. The flag numbers come from one registry shared by
    /// all instances and are assigned once, in the static constructor.
    /// </summary>
    internal sealed class StyleOptions : OptionsBase
    {
        public static readonly int FindDeclarationFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int RemovePropertyFlag;
        public static readonly int SetPropertyFlag;
        protected static readonly OptionRegistry registry = null;
        /// <summary>
        /// Registers the four option names in this order and stores the int each registration
        /// returns, so the flag values depend only on this sequence.
        /// </summary>
        static StyleOptions()
        {
            OptionRegistry registrations = new OptionRegistry();
            StyleOptions.ReadOnlyFlag = registrations.aqoc("SetCSSText");
            StyleOptions.SetPropertyFlag = registrations.aqoc("SetProperty");
            StyleOptions.RemovePropertyFlag = registrations.aqoc("__n0d8bd8b0abbd598ca5baf8ae");
            StyleOptions.FindDeclarationFlag = registrations.aqoc("dloj");
            registry = registrations;
        }
        /// <summary>
        /// Every new options object starts with FindDeclarationFlag set and the other three flags
        /// clear, so new declarations are writable by default.
        /// </summary>
        public StyleOptions()
        {
            this.aqnz(StyleOptions.FindDeclarationFlag);
        }
        /// <summary>
        /// Gives the base class the shared static registry instead of a per-instance one.
        /// </summary>
        protected override OptionsBase.OptionRegistry GetRegistry()
        {
            return registry;
        }
    }

    /// <summary>
    /// Thin wrapper over the dictionary's value enumerator. Changing the declarations while it is
    /// in use makes MoveNext throw InvalidOperationException, as Dictionary enumerators do.
    /// </summary>
    private sealed class DeclarationEnumerator : System.Collections.Generic.IEnumerator<PropertyDeclaration>, System.IDisposable, System.Collections.IEnumerator
    {
        private readonly System.Collections.Generic.IEnumerator<PropertyDeclaration> inner;
        public DeclarationEnumerator(CssStyleDeclaration owner) { this.inner = owner.declarations.Values.GetEnumerator(); }

        public void Dispose() { this.inner.Dispose(); }
        public bool MoveNext() { return this.inner.MoveNext(); }
        public void Reset() { this.inner.Reset(); }
        public PropertyDeclaration Current { get { return this.inner.Current; } }
        object System.Collections.IEnumerator.Current { get { return this.Current; } }
    }

    /// <summary>
    /// Walks the same dictionary values but yields the text form of each value. This is the string
    /// sequence returned by the public GetEnumerator.
    /// </summary>
    private sealed class CssTextEnumerator : System.Collections.Generic.IEnumerator<string>, System.IDisposable, System.Collections.IEnumerator
    {
        private readonly System.Collections.Generic.IEnumerator<PropertyDeclaration> inner;
        public CssTextEnumerator(CssStyleDeclaration owner) { this.inner = owner.declarations.Values.GetEnumerator(); }

        public void Dispose() { this.inner.Dispose(); }
        public bool MoveNext() { return this.inner.MoveNext(); }
        public void Reset() { this.inner.Reset(); }
        public string Current
        {
            get
            {
                // An entry whose value is null yields an empty string, so the number of items
                // always matches the number of entries.
                var value = this.inner.Current.fdgl();
                if (value == null)
                    return string.Empty;
                return value.CSSText;
            }
        }
        object System.Collections.IEnumerator.Current { get { return this.Current; } }
    }
}
