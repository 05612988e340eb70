/// <summary>
/// Resolves styles and color indexes for document cells.
/// </summary>
internal sealed class StyleResolver
{
    private static System.Collections.Generic.Dictionary<string, int> propertyIndexes;

    private Aspose.Diagram.PageCollection pages;
    /// <summary>
    /// Maps lookup keys to boxed int color indexes. LookupIndex both reads this table and adds
    /// cached entries to it, so it changes as lookups run.
    /// </summary>
    internal System.Collections.Hashtable nameIndexes;
    /// <summary>
    /// Holds StyleDefinition values keyed either by a bare style name or by a style name joined to
    /// a description. GetStyleFor searches it through ResolveStyle.
    /// </summary>
    internal System.Collections.Hashtable styleMap;

    internal StyleResolver(Aspose.Diagram.Diagram diagram, System.Collections.Hashtable indexes, System.Collections.Hashtable styles)
    {
        pages = diagram.Pages;
        nameIndexes = indexes;
        styleMap = styles;
    }

    /// <summary>
    /// Builds the table on the first call and keeps it in the static field, so every later call and
    /// every instance reuses it. Each value 0 to 44 matches one case label in ReadProperties, so
    /// adding a name here needs a matching case there. Dictionary.Add throws ArgumentException if
    /// two entries resolve to the same key.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> GetPropertyIndexes()
    {
        if (propertyIndexes == null)
        {
            System.Collections.Generic.Dictionary<string, int> indexes = new System.Collections.Generic.Dictionary<string, int>(45);
            indexes.Add(StringTable.GetString2(-231468149), 0);
            indexes.Add(StringTable.GetString2(-231468443), 1);
            indexes.Add(StringTable.GetString2(-231468140), 2);
            indexes.Add(StringTable.GetString2(-231468308), 3);
            indexes.Add(StringTable.GetString2(-231467893), 4);
            indexes.Add(StringTable.GetString2(-231468473), 5);
            indexes.Add(StringTable.GetString2(-231449753), 6);
            indexes.Add(StringTable.GetString2(-231449836), 7);
            indexes.Add(StringTable.GetString2(-231468463), 8);
            indexes.Add(StringTable.GetString2(-231468483), 9);
            indexes.Add(StringTable.GetString2(-231468536), 10);
            indexes.Add(StringTable.GetString2(-231468341), 11);
            indexes.Add(StringTable.GetString2(-231468371), 12);
            indexes.Add(StringTable.GetString2(-231468361), 13);
            indexes.Add(StringTable.GetString2(-231468391), 14);
            indexes.Add(StringTable.GetString2(-231468703), 15);
            indexes.Add(StringTable.GetString2(-231468727), 16);
            indexes.Add(StringTable.GetString2(-231468719), 17);
            indexes.Add(StringTable.GetString2(-231468744), 18);
            indexes.Add(StringTable.GetString2(-231468793), 19);
            indexes.Add(StringTable.GetString2(-231468562), 20);
            indexes.Add(StringTable.GetString2(-231468553), 21);
            indexes.Add(StringTable.GetString2(-231468584), 22);
            indexes.Add(StringTable.GetString2(-231468639), 23);
            indexes.Add(StringTable.GetString2(-231468622), 24);
            indexes.Add(StringTable.GetString2(-231468643), 25);
            indexes.Add(StringTable.GetString2(-231468951), 26);
            indexes.Add(StringTable.GetString2(-231468933), 27);
            indexes.Add(StringTable.GetString2(-231468989), 28);
            indexes.Add(StringTable.GetString2(-231468207), 29);
            indexes.Add(StringTable.GetString2(-231469015), 30);
            indexes.Add(StringTable.GetString2(-231469004), 31);
            indexes.Add(StringTable.GetString2(-231469049), 32);
            indexes.Add(StringTable.GetString2(-231468427), 33);
            indexes.Add(StringTable.GetString2(-231470659), 34);
            indexes.Add(StringTable.GetString2(-231470706), 35);
            indexes.Add(StringTable.GetString2(-231470695), 36);
            indexes.Add(StringTable.GetString2(-231471002), 37);
            indexes.Add(StringTable.GetString2(-231430631), 38);
            indexes.Add(StringTable.GetString2(-231430419), 39);
            indexes.Add(StringTable.GetString2(-231428952), 40);
            indexes.Add(StringTable.GetString2(-231431318), 41);
            indexes.Add(StringTable.GetString2(-231428957), 42);
            indexes.Add(StringTable.GetString2(-231470992), 43);
            indexes.Add(StringTable.GetString2(-231468107), 44);
            propertyIndexes = indexes;
        }

        return propertyIndexes;
    }

    /// <summary>
    /// Examines the properties, user defined values, and applies their values to the Style object.
    /// </summary>
    /// <param name="properties">The properties to examine.</param>
    /// <param name="style">The style being built.</param>
    /// <param name="definition">The definition that receives the user defined values.</param>
    internal static void ReadProperties(System.Collections.Generic.List<PropertyEntry> properties, Aspose.Diagram.Style style, StyleDefinition definition)
    {
        string connectionValue = null;
        string rgb;
        string key;
        string identifier = null;
        bool endLocked = false;
        string vectorValue = null;
        string planXValues = string.Empty;
        string localXValues = string.Empty;
        string localYValues = string.Empty;
        string planYValues = string.Empty;

        //	Extract values from properties collection
        foreach (PropertyEntry property in properties)
        {
            // The name is lowercased before the lookup and before it is stored as an attribute
            // key. So a table entry can only match if it is itself lowercase.
            key = property.GetName().ToLower();
            int index;
            if (GetPropertyIndexes().TryGetValue(key, out index))
            {
                // Every index in the table has a case here and every case ends in continue. So a
                // name found in the table never reaches the prefix check below; only unmapped
                // names can be stored as attributes.
                switch (index)
                {
                    case 4:
                    case 6:
                    case 7:
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 34:
                        continue;
                    // Each matching entry overwrites the flag, so the last such entry in the list
                    // decides it. The flag is true only when the lowercased value equals the fixed
                    // text exactly.
                    case 0:
                        endLocked = StringTable.GetString2(-231471033).Equals(property.GetValue().ToLower());
                        continue;
                    case 1:
                        if (!StringTable.GetString2(-231471019).Equals(property.GetValue().ToLower())) {
                            continue;
                        }
                        continue;
                    // Both names feed the same variable, so a later entry replaces an earlier one.
                    // A value equal to the fixed text is ignored and leaves any earlier value in
                    // place.
                    case 2:
                    case 3:
                        if (!(property.GetValue() != StringTable.GetString2(-231468920))) {
                            continue;
                        }
                        connectionValue = property.GetValue();
                        continue;
                    case 5:
                        property.GetValue().ToLower();
                        continue;
                    case 8:
                        if (endLocked) {
                            continue;
                        }
                        property.GetValue().ToLower();
                        continue;
                    case 9:
                        if (endLocked) {
                            continue;
                        }
                        property.GetValue().ToLower();
                        continue;
                    case 10:
                        if (endLocked) {
                            continue;
                        }
                        continue;
                    // Values are trimmed and joined with a separator that is also appended after
                    // the last one. For example, " 1 " followed by "2" gives "1", separator, "2",
                    // separator.
                    case 11:
                    case 12:
                    case 13:
                        localXValues = localXValues + property.GetValue().Trim() + StringTable.GetString2(-231421870);
                        continue;
                    case 14:
                    case 15:
                    case 16:
                        localYValues = localYValues + property.GetValue().Trim() + StringTable.GetString2(-231421870);
                        continue;
                    case 17:
                    case 18:
                    case 19:
                        planXValues = planXValues + property.GetValue().Trim() + StringTable.GetString2(-231421870);
                        continue;
                    case 20:
                    case 21:
                    case 22:
                        planYValues = planYValues + property.GetValue().Trim() + StringTable.GetString2(-231421870);
                        continue;
                    case 30:
                        property.GetValue();
                        continue;
                    case 31:
                        property.GetValue();
                        continue;
                    case 32:
                        vectorValue = property.GetValue().Trim();
                        vectorValue = DiagramHelpers2.SplitStyleList(vectorValue);
                        continue;
                    case 33:
                        identifier = property.GetValue();
                        continue;
                    case 35:
                        if (!(property.GetValue() == StringTable.GetString2(-231471066))) {
                            continue;
                        }
                        continue;
                    case 36:
                        property.GetValue().IndexOf(StringTable.GetString2(-231471046));
                        if (property.GetValue().IndexOf(StringTable.GetString2(-231471095)) == -1) {
                            continue;
                        }
                        continue;
                    case 37:
                        if (!property.GetValue().ToLower().Equals(StringTable.GetString2(-231471074))) {
                            continue;
                        }
                        continue;
                    // Cases 38 to 44 copy the raw value into one member of the definition each.
                    // They are skipped silently when no definition was passed.
                    case 38:
                        if (definition == null) {
                            continue;
                        }
                        definition.Alignment = property.GetValue();
                        continue;
                    case 39:
                        if (definition == null) {
                            continue;
                        }
                        definition.Color = property.GetValue();
                        continue;
                    case 40:
                        if (definition == null) {
                            continue;
                        }
                        definition.Language = property.GetValue();
                        continue;
                    case 41:
                        if (definition == null) {
                            continue;
                        }
                        definition.Label = property.GetValue();
                        continue;
                    case 42:
                        if (definition == null) {
                            continue;
                        }
                        definition.Fallback = property.GetValue();
                        continue;
                    case 43:
                        if (definition == null) {
                            continue;
                        }
                        definition.Comment = property.GetValue();
                        continue;
                    case 44:
                        if (definition == null) {
                            continue;
                        }
                        definition.SetKind(property.GetValue());
                        continue;
                }
            }

            // This branch stores unmapped names that start with the fixed prefix. A repeated name
            // overwrites the earlier value, so the last one wins. Unlike cases 38 to 44, it needs
            // definition to be non-null.
            if (key.StartsWith(StringTable.GetString2(-231470867)))
            {
                if (definition.EnsureAttributes().ContainsKey(key))
                {
                    definition.EnsureAttributes()[key] = property.GetValue();
                }
                else
                {
                    definition.EnsureAttributes().Add(key, property.GetValue());
                }
            }
        }



        // The pattern runs only when the value contains the marker text. Group 0 is the whole
        // match, so connectionValue is replaced by the matched text.
        if (connectionValue != null && connectionValue.IndexOf(StringTable.GetString2(-231470874)) != -1)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(StringTable.GetString2(-231470856));
            System.Text.RegularExpressions.Match match = regex.Match(connectionValue);

            if (match.Groups.Count > 0)
            {
                connectionValue = match.Groups[0].Value;
            }
        }

        // The empty string marks that no extraction has been tried yet. ExtractFunctionBody
        // returns null rather than empty when the value lacks the expected prefix.
        rgb = string.Empty;
        if (connectionValue != null)
        {
            // Extraction is done here only when no identifier was seen or it equals the fixed
            // text. A successful body is stored under two property names, which needs definition
            // to be non-null.
            if (identifier == null || StringTable.GetString2(-231470892).Equals(identifier))
            {
                rgb = ExtractFunctionBody(connectionValue);
                if (rgb != null)
                {
                    definition.SetProperty(StringTable.GetString2(-231468925), rgb);
                    definition.SetProperty(StringTable.GetString2(-231468308), rgb);
                }
            }
        }

        if (connectionValue != null && identifier != null && rgb == string.Empty)
        {
            rgb = ExtractFunctionBody(connectionValue);
        }
    }

    /// <summary>
    /// Examines the cell and applies color values found in its attributes when the element is a page sheet.
    /// </summary>
    /// <param name="kind">The kind of element.</param>
    /// <param name="style">The style being built.</param>
    /// <param name="cell">The cell to examine.</param>
    internal void ApplyElementType(ElementKind2 kind, Aspose.Diagram.Style style, DocumentNode2 cell)
    {
        if (cell.propertyText != null)
        {
            KeyValueParser parser = new KeyValueParser();
            parser.SetSource(cell.propertyText);

            System.Collections.Generic.List<PropertyEntry> entries = parser.ParseAll();

            string propertyName;
            foreach (PropertyEntry entry in entries)
            {
                propertyName = entry.GetName().ToLower();
                string propertyValue = entry.GetValue();
            }
        }

        // Only pageSheet changes anything; every other listed kind leaves the cell as it is.
        switch (kind)
        {
            case ElementKind2.styleSheet:
            case ElementKind2.layerSheet:
                break;
            case ElementKind2.pageSheet:
                // ExtractFunctionBody runs for every attribute before the name is checked, so
                // every attribute value must be non-null. A matching name with an RGB-style value
                // stores the inner text as a property on the cell's extension. Otherwise a value
                // starting with the fixed prefix is kept whole as the extension's Tag.
                foreach (PropertyEntry attribute in cell.attributes)
                {
                    string value = attribute.GetValue();
                    string rgb = ExtractFunctionBody(value);
                    string attributeName = attribute.GetName();
                    if (attributeName == StringTable.GetString2(-231470940))
                    {
                        if (rgb != null)
                        {
                            cell.GetExtension().SetProperty(StringTable.GetString2(-231470970), rgb);
                        }
                        else if (value.StartsWith(StringTable.GetString2(-231470812)))
                        {
                            cell.GetExtension().Tag = value;
                        }
                    }
                }
                break;
            case ElementKind2.groupSheet:
            case ElementKind2.page:
            case ElementKind2.layer:
            case ElementKind2.shape:
            case ElementKind2.group:
            case ElementKind2.guide:
            case ElementKind2.foreign:
                break;
        }
    }

    /// <summary>
    /// Determines if <paramref name="value"/> represents an RGB color value, and if so applies it to
    /// the style definition as a color.
    /// </summary>
    /// <param name="name">The property name.</param>
    /// <param name="value">The property value.</param>
    /// <param name="style">The style being built.</param>
    /// <param name="definition">The definition that receives the color.</param>
    /// <param name="styles">The known styles.</param>
    internal static void ApplyStyleProperty(string name, string value, Aspose.Diagram.Style style, StyleDefinition definition, System.Collections.Hashtable styles)
    {
        //  Handle RGB color values
        string rgb = ExtractFunctionBody(value);

        // This applies the same rule as the pageSheet branch of ApplyElementType, but the result
        // goes to the given definition instead of a cell extension. If the value is neither
        // RGB-style nor prefixed, nothing changes.
        if (name == StringTable.GetString2(-231470940))
        {
            if (rgb != null)
            {
                definition.SetProperty(StringTable.GetString2(-231470970), rgb);
            }
            else if (value.StartsWith(StringTable.GetString2(-231470812)))
            {
                definition.Tag = value;
            }
        }
    }

    /// <summary>
    /// Examines the value for RGB color specification of form: RGB(#,#,#) and returns the string #,#,# if a match was
    /// found or null otherwise.
    /// </summary>
    /// <param name="value">The value to examine.</param>
    /// <returns>The text between the parentheses, or null.</returns>
    internal static string ExtractFunctionBody(string value)
    {
        // The body is taken from index 4 up to the last ')' and then trimmed. For a 14-character
        // value whose last ')' sits at index 13, Substring(4, 9) returns characters 4 to 12. If
        // the last ')' comes before index 4, or is missing, the length is negative and Substring
        // throws ArgumentOutOfRangeException. A null value throws on StartsWith.
        if (value.StartsWith(StringTable.GetString2(-231471336)))
        {
            int closeIndex = value.LastIndexOf(')');
            return value.Substring(4, closeIndex - 4).Trim();
        }

        return null;
    }

    /// <summary>
    /// Conducts a lookup of the color index to discover the index registered for the name.
    /// </summary>
    /// <param name="colorIndex">The color index.</param>
    /// <param name="name">The name.</param>
    /// <returns>The index found, or 15 if none was found.</returns>
    internal int LookupIndex(string colorIndex, string name)
    {
        int result;
        // The key is built from a fixed prefix, the color index, a separator and the name. An
        // exact entry is returned at once; the (int) cast requires stored values to be boxed ints.
        string key = StringTable.GetString2(-231446444) + colorIndex + StringTable.GetString2(-231431463) + name;

        if (nameIndexes[key] != null)
        {
            return (int)nameIndexes[key];
        }

        // On a miss, 15 is the default. Any key that ends with the built key is accepted;
        // Hashtable enumeration order is unspecified, so with several candidates the one chosen is
        // not fixed.
        result = 15;
        System.Collections.ICollection keys = nameIndexes.Keys;
        // The enumeration requires every key to be a string, or the cast throws.
        System.Collections.IEnumerator enumerator = keys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string candidate = (System.String)enumerator.Current;
            if (candidate.EndsWith(key))
            {
                result = (int)nameIndexes[candidate];
                // The hit is cached under the exact key so the next call takes the direct path.
                // The break right after Add matters because changing the Hashtable invalidates the
                // enumerator, and another MoveNext would throw. Misses are not cached, so each
                // repeated miss scans every key again.
                nameIndexes.Add(key, result);
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Given the color contained in the cell, this method determines the final color index.
    /// </summary>
    /// <param name="cell">The cell whose value should be checked.</param>
    /// <returns>An int that represents the index of the color, or 15 if none was found.</returns>
    internal int ResolveIndex(DocumentNode2 cell)
    {
        // The description is tried alone first, then joined to the cell name with a separator. A
        // null description, or no match for either key, gives 15.
        string description = cell.description;
        int result = 15;
        if (description != null)
        {
            if (nameIndexes.ContainsKey(description))
            {
                result = (int)nameIndexes[description];
            }
            else
            {
                string key = cell.name + StringTable.GetString2(-231416409) + description;
                if (nameIndexes.ContainsKey(key))
                {
                    result = (int)nameIndexes[key];
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Given a cell, go look for the correct style to use, and returns it.
    /// </summary>
    /// <param name="cell">The cell whose style is being requested.</param>
    /// <returns>A style definition, or null if none was found.</returns>
    internal StyleDefinition GetStyleFor(DocumentNode2 cell)
    {
        return ResolveStyle(cell, styleMap);
    }

    /// <summary>
    /// Given a cell, go look for the right style to use, and return it.
    /// </summary>
    /// <param name="cell">The cell whose style is being requested.</param>
    /// <param name="styles">The table of known styles.</param>
    /// <returns>A style definition, or null if one was not found in the collection of styles.</returns>
    internal static StyleDefinition ResolveStyle(DocumentNode2 cell, System.Collections.Hashtable styles)
    {
        // The first pass returns the nearest exact match by description. It stops at the first
        // node with a null description, even if an ancestor above it has one.
        DocumentNode2 current = cell;
        while (current != null && current.description != null)
        {
            if (styles.ContainsKey(current.description))
            {
                return (StyleDefinition)styles[current.description];
            }

            current = current.parentNode;
        }

        StyleDefinition found = null;
        string firstDescription = null;
        string styleName = null;

        i_SearchFirst:
        current = cell;
        // This finds the nearest node, the cell or an ancestor, that has any description; if none
        // has one, no fallback search is made.
        while (current != null)
        {
            if (current.description != null)
            {
                firstDescription = current.description;
                break;
            }

            current = current.parentNode;
        }

        if (firstDescription != null)
        {
            // styleName is replaced at each node that has a description, so it ends as the
            // description of the farthest such node reached. The walk stops at the root or at a
            // node whose name matches the fixed name, ignoring case. For example, a cell with
            // description "b c", a parent with none, and a matching grandparent with "a x" give "a
            // x".
            current = cell;
            while (current != null)
            {
                if (current.description != null)
                {
                    styleName = current.description;
                }

                if (string.Compare(current.name, StringTable.GetString2(-231471341), true) == 0)
                {
                    break;
                }

                current = current.parentNode;
            }

            if (styleName != null)
            {
                // Only the first space-separated token is kept, so "a x" becomes "a".
                styleName = styleName.Split(' ')[0];
            }
        }

        current = cell;
        if (styleName != null)
        {
            // Composite keys of styleName, separator and each node's description are tried from
            // the cell upward, so the nearest match wins. Only after that is the bare styleName
            // tried, and null means neither matched.
            while (current != null)
            {
                if (current.description != null && styles.ContainsKey(styleName + StringTable.GetString2(-231431463) + current.description))
                {
                    found = (StyleDefinition)styles[styleName + StringTable.GetString2(-231431463) + current.description];
                    return found;
                }

                current = current.parentNode;
            }

            if (styles.ContainsKey(styleName))
            {
                return (StyleDefinition)styles[styleName];
            }
        }

        return null;
    }


    /// <summary>
    /// Looks up the style stored under the key and copies it to the extension of the cell.
    /// </summary>
    /// <param name="cell">The cell whose extension is updated.</param>
    /// <param name="key">The key of the style.</param>
    /// <param name="styles">The table of known styles.</param>
    internal static void ApplyStyleByKey(DocumentNode2 cell, string key, System.Collections.Hashtable styles)
    {
        // The Hashtable indexer returns null for a missing key. CopyStyle then returns without
        // change, so an unknown key leaves the extension untouched.
        StyleDefinition source = (StyleDefinition)styles[key];
        CopyStyle(cell.GetExtension(), source);
    }

    /// <summary>
    /// On a shared key the source value overwrites the target value, and keys found only in the
    /// target are kept. The foreach cast requires every source key to be a string.
    /// </summary>
    internal static void MergeTables(System.Collections.Hashtable target, System.Collections.Hashtable source)
    {
        foreach (string key in source.Keys)
        {
            if (target.ContainsKey(key))
            {
                target[key] = source[key];
            }
            else
            {
                target.Add(key, source[key]);
            }
        }
    }

    /// <summary>
    /// Copies the attributes of the source style to the destination.
    /// </summary>
    /// <param name="destination">The style to update.</param>
    /// <param name="source">The style whose values should be copied.</param>
    internal static void CopyStyle(StyleDefinition destination, StyleDefinition source)
    {
        if (source == null)
        {
            return;
        }

        // Tag is always copied, even when the source Tag is null.
        destination.Tag = source.Tag;

        if (source.Properties != null)
        {
            if (destination.Properties == null)
            {
                // With no destination table, a clone of the source is installed. Hashtable.Clone
                // is shallow, so both tables refer to the same value objects; otherwise the tables
                // are merged with source values winning.
                destination.ReplaceProperties((System.Collections.Hashtable)source.Properties.Clone());
            }
            else
            {
                MergeTables(destination.Properties, source.Properties);
            }
        }

        if (source.Attributes != null)
        {
            if (destination.Attributes == null)
            {
                destination.Attributes = (System.Collections.Hashtable)source.Attributes.Clone();
            }
            else
            {
                // This is the same rule as for Properties: clone when the destination has none,
                // otherwise merge with source values winning.
                MergeTables(destination.EnsureAttributes(), source.EnsureAttributes());
            }
        }
    }
}
