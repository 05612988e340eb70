/*
 * Reads an XML manifest stream into an ExportOptions object and throws FormatException when the
 * expected structure is absent. ParseManifest requires one root element in a resolved namespace
 * and reads its attributes. It then hands the root's first three children, by position, to
 * ParseSections, ParseStyles and ParseElementInfo, and passes an optional resources element to
 * ParseItems. Optional attributes go through GetAttributeValue, which ignores case and returns
 * null when the attribute is absent. Required ones go through GetNamedItem(...).Value, which
 * matches case-sensitively and throws when the attribute is missing.
 */
using System.Xml;

#pragma warning disable CS1591
internal static class XmlConfigReader
{
    internal static ExportOptions ParseManifest(System.IO.Stream stream, string fontsFolder)
    {
        XmlDocument doc = new XmlDocument();
        // Comments are dropped at read time and XmlDocument drops whitespace-only text by default.
        // Both matter because the section, style and info children are read by index, and any
        // extra node between them would shift those indexes.
        XmlReaderSettings settings = new XmlReaderSettings {IgnoreComments = true};
        XmlReader reader = XmlReader.Create(stream, settings);
        doc.Load(reader);

        ExportOptions options = new ExportOptions();

        // Searches the whole document by element name; zero matches or several matches both throw
        // FormatException.
        XmlNodeList roots = doc.GetElementsByTagName(StringResolver.Resolve(-1069073945));
        if (roots.Count != 1)
        {
            throw new System.FormatException(StringResolver.Resolve(-1069073935));
        }

        XmlElement root = roots[0] as XmlElement;
        // The as cast yields null for a non-element node, and the namespace comparison ignores
        // case.
        if (root == null || !root.NamespaceURI.Equals(StringResolver.Resolve(-1069074014), System.StringComparison.InvariantCultureIgnoreCase))
        {
            throw new System.FormatException(StringResolver.Resolve(-1069073935));
        }

        // Version and title are required: GetNamedItem returns null when either is missing, and
        // the .Value access then throws NullReferenceException. The version is parsed with
        // invariant culture, so '1.5' reads as 1.5 under any locale, and a non-number throws
        // FormatException.
        float version = float.Parse(root.Attributes.GetNamedItem(StringResolver.Resolve(-1069074105)).Value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        options.Version = version;

        options.Title = root.Attributes.GetNamedItem(StringResolver.Resolve(-1069074095)).Value;
        options.Language = GetAttributeValue(root.Attributes, StringResolver.Resolve(-1069087564));
        options.Subtitle = GetAttributeValue(root.Attributes, StringResolver.Resolve(-1069074055));
        options.Format = ParseSource(GetAttributeValue(root.Attributes, StringResolver.Resolve(-1069074058)));
        // Index 0 must be the sections element, 1 the styles and 2 the info. An index past the end
        // yields a null node, which each of these parsers rejects with FormatException.
        options.Margins = ParseSections(root.ChildNodes[0], options.ResolveVersionCode());

        options.Styles = ParseStyles(root.ChildNodes[1], fontsFolder);
        options.Fonts = ParseElementInfo(root.ChildNodes[2]);

        // Unlike the positional children, resources are found by tag name at any depth under the
        // root. Only the first match is parsed, and when there is none, Resources is left unset.
        XmlNodeList resourceNodes = root.GetElementsByTagName(StringResolver.Resolve(-1069074164));
        if (resourceNodes.Count != 0)
        {
            options.Resources = ParseItems(resourceNodes[0]);
        }

        return options;
    }

    /// <summary>
    /// Sorts the sections node's children into typed lists by local name, ignoring case. A list is
    /// created only when its first matching child appears, so kinds that never occur stay null, and
    /// children with unknown names are passed over.
    /// </summary>
    private static ExportOptions2 ParseSections(XmlNode sectionsNode, ParseMode mode)
    {
        if (sectionsNode == null || !sectionsNode.Name.Equals(StringResolver.Resolve(-1069074152), System.StringComparison.InvariantCultureIgnoreCase))
        {
            throw new System.FormatException(StringResolver.Resolve(-1069073935));
        }

        ExportOptions2 container = new ExportOptions2();

        foreach (XmlNode node in sectionsNode.ChildNodes)
        {
            // Each name test is a separate if rather than an else-if, so every test runs for every
            // child. Kinds that demand attributes throw FormatException when Attributes is null,
            // which XmlNode reports for non-element nodes.
            if (node.LocalName.Equals(StringResolver.Resolve(-1069074135), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (node.Attributes == null)
                {
                    throw new System.FormatException(StringResolver.Resolve(-1069074120));
                }

                if (container.Borders == null)
                {
                    container.Borders = new System.Collections.Generic.List<ResourceInfo>();
                }

                ResourceInfo info = new ResourceInfo();
                info.SetName(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069087564)));
                info.SetValue(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074218)));
                info.SetText(node.InnerText);
                container.Borders.Add(info);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069074207), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (node.Attributes == null)
                {
                    throw new System.FormatException(StringResolver.Resolve(-1069074120));
                }

                if (container.Gradients == null)
                {
                    container.Gradients = new System.Collections.Generic.List<TextSlots>();
                }

                // Shadows below read the same three attribute ids and the inner text into the same
                // TextSlots members as gradients.
                TextSlots gradient = new TextSlots();
                gradient.FourthText = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074189));
                gradient.ThirdText = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074300));
                gradient.SecondText = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074282));
                gradient.FirstText = node.InnerText;
                container.Gradients.Add(gradient);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069074269), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (node.Attributes == null)
                {
                    throw new System.FormatException(StringResolver.Resolve(-1069074120));
                }

                if (container.Shadows == null)
                {
                    container.Shadows = new System.Collections.Generic.List<TextSlots>();
                }

                TextSlots shadow = new TextSlots();
                shadow.FourthText = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074189));
                shadow.ThirdText = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074300));
                shadow.SecondText = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074282));
                shadow.FirstText = node.InnerText;
                container.Shadows.Add(shadow);
            }

            // Comments read only the inner text and skip the Attributes check, as do most of the
            // string-list kinds below.
            if (node.LocalName.Equals(StringResolver.Resolve(-1069074255), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.Comments == null)
                {
                    container.Comments = new System.Collections.Generic.List<string>();
                }

                container.Comments.Add(node.InnerText);
            }

            // Class names require attributes yet store only the inner text.
            if (node.LocalName.Equals(StringResolver.Resolve(-1069074367), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (node.Attributes == null)
                {
                    throw new System.FormatException(StringResolver.Resolve(-1069074120));
                }

                if (container.ClassNames == null)
                {
                    container.ClassNames = new System.Collections.Generic.List<string>();
                }

                container.ClassNames.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069074338), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.FontStyles == null)
                {
                    container.FontStyles = new System.Collections.Generic.List<string>();
                }

                container.FontStyles.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069074324), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.TagNames == null)
                {
                    container.TagNames = new System.Collections.Generic.List<string>();
                }

                container.TagNames.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069074305), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.Scripts == null)
                {
                    container.Scripts = new System.Collections.Generic.List<string>();
                }

                container.Scripts.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069086742), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (node.Attributes == null)
                {
                    throw new System.FormatException(StringResolver.Resolve(-1069074120));
                }

                if (container.Sections == null)
                {
                    container.Sections = new System.Collections.Generic.List<LocalizedStrings>();
                }

                LocalizedStrings section = new LocalizedStrings();
                section.SetFirstText(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074424)));
                section.SetFifthText(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074218)));
                section.SetSecondText(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069087564)));
                section.SetFourthText(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074427)));
                section.SetThirdText(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074410)));
                // In ParseMode.Attribute, the sixth text comes from an attribute and is null when
                // that attribute is absent; any other mode uses the node's inner text.
                section.SetSixthText(mode == ParseMode.Attribute ? GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069074400)) : node.InnerText);
                container.Sections.Add(section);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069074382), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.FontWeights == null)
                {
                    container.FontWeights = new System.Collections.Generic.List<string>();
                }

                container.FontWeights.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069073470), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.Encodings == null)
                {
                    container.Encodings = new System.Collections.Generic.List<string>();
                }

                container.Encodings.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069073453), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.Anchors == null)
                {
                    container.Anchors = new System.Collections.Generic.List<string>();
                }

                container.Anchors.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069086733), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.Languages == null)
                {
                    container.Languages = new System.Collections.Generic.List<string>();
                }

                container.Languages.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069073426), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.FontFamilies == null)
                {
                    container.FontFamilies = new System.Collections.Generic.List<string>();
                }

                container.FontFamilies.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069073416), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.FontNames == null)
                {
                    container.FontNames = new System.Collections.Generic.List<string>();
                }

                container.FontNames.Add(node.InnerText);
            }

            if (node.LocalName.Equals(StringResolver.Resolve(-1069073420), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (container.IdNames == null)
                {
                    container.IdNames = new System.Collections.Generic.List<string>();
                }

                container.IdNames.Add(node.InnerText);
            }
        }
        return container;
    }

    /// <summary>
    /// Sorts each child of the styles node into one of five groups based on its font style value.
    /// </summary>
    private static StyleSelectorGroups ParseStyles(XmlNode stylesNode, string fontsFolder)
    {
        if (stylesNode == null || !stylesNode.Name.Equals(StringResolver.Resolve(-1069073535), System.StringComparison.InvariantCultureIgnoreCase))
        {
            throw new System.FormatException(StringResolver.Resolve(-1069073935));
        }

        StyleSelectorGroups groups = new StyleSelectorGroups();
        foreach (XmlNode node in stylesNode.ChildNodes)
        {
            // A non-element child has null Attributes and throws, so the styles node may hold only
            // elements once comments and whitespace are removed.
            if (node.Attributes == null)
            {
                throw new System.FormatException(StringResolver.Resolve(-1069073518));
            }

            FontDescriptor font = new FontDescriptor();
            font.SetFontStretch(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069073590)));
            font.SetFontSize(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069073573)));
            // The name, path and style attributes are required and read case-sensitively; the
            // remaining attributes are optional and may be null.
            font.SetFontName(node.Attributes.GetNamedItem(StringResolver.Resolve(-1069087564)).Value);
            // The path attribute is joined under fontsFolder and passed through
            // PathUtil.GetRelativePath before it is stored as the font family.
            font.SetFontFamily(PathUtil.GetRelativePath(System.IO.Path.Combine(fontsFolder, node.Attributes.GetNamedItem(StringResolver.Resolve(-1069086832)).Value)));
            font.SetFontStyle(node.Attributes.GetNamedItem(StringResolver.Resolve(-1069073554)).Value);
            font.SetFontVariant(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069073539)));
            font.SetFontWeight(GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069073658)));
            string fallbackFonts = GetAttributeValue(node.Attributes, StringResolver.Resolve(-1069073619));
            if (!string.IsNullOrEmpty(fallbackFonts))
            {
                // Splitting on single spaces keeps empty entries, so 'a  b' with two spaces yields
                // 'a', '' and 'b'.
                font.SetFallbackFonts(fallbackFonts.Split(new[] { ' ' }));
            }

            // Groups are tested in order and the first match wins. The order is CombinedGroups,
            // then either of two resolved style names ignoring case, then SecondTable values, then
            // one more resolved name; anything else goes to the extra list.
            if (StringTables.GroupedTables.CombinedGroups.Contains(font.GetFontStyle()))
            {
                if (groups.GetAngleItems() == null)
                {
                    groups.SetAngleItems(new System.Collections.Generic.List<FontDescriptor>());
                }

                groups.GetAngleItems().Add(font);
            }
            else if (StringResolver.Resolve(-1069073604).Equals(font.GetFontStyle(), System.StringComparison.InvariantCultureIgnoreCase)
                   || StringResolver.Resolve(-1069087895).Equals(font.GetFontStyle(), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (groups.GetNamedItems() == null)
                {
                    groups.SetNamedItems(new System.Collections.Generic.Dictionary<string, FontDescriptor>());
                }

                // Keyed by font name, so two styles in this group with the same name make
                // Dictionary.Add throw ArgumentException.
                groups.GetNamedItems().Add(font.GetFontName(), font);
            }
            else if (StringTables.SecondTable.Values.Contains(font.GetFontStyle()))
            {
                if (groups.GetSideItems() == null)
                {
                    groups.SetSideItems(new System.Collections.Generic.List<FontDescriptor>());
                }

                groups.GetSideItems().Add(font);
            }
            else if (StringResolver.Resolve(-1069073704).Equals(font.GetFontStyle(), System.StringComparison.InvariantCultureIgnoreCase))
            {
                if (groups.GetCornerItems() == null)
                {
                    groups.SetCornerItems(new System.Collections.Generic.List<FontDescriptor>());
                }

                groups.GetCornerItems().Add(font);
            }
            else
            {
                if (groups.GetExtraItems() == null)
                {
                    groups.SetExtraItems(new System.Collections.Generic.List<FontDescriptor>());
                }
                groups.GetExtraItems().Add(font);
            }
        }

        return groups;
    }

    /// <summary>
    /// Checks the node against the same resolved name that ParseStyles expects. When that name
    /// differs, or the node is null, it returns null instead of throwing.
    /// </summary>
    private static ItemHolder ParseItems(XmlNode itemsNode)
    {
        if (itemsNode == null || !itemsNode.Name.Equals(StringResolver.Resolve(-1069073535), System.StringComparison.InvariantCultureIgnoreCase))
        {
            return null;
        }

        ItemHolder holder = new ItemHolder();
        foreach (XmlNode node in itemsNode.ChildNodes)
        {
            if (node.Attributes == null)
            {
                throw new System.FormatException(StringResolver.Resolve(-1069073518));
            }

            KeywordLookup lookup = new KeywordLookup();
            // All three attributes are required; a missing one throws NullReferenceException
            // through .Value.
            lookup.Second = node.Attributes.GetNamedItem(StringResolver.Resolve(-1069073416)).Value;
            lookup.Third = node.Attributes.GetNamedItem(StringResolver.Resolve(-1069086832)).Value;
            lookup.Value = node.Attributes.GetNamedItem(StringResolver.Resolve(-1069073420)).Value;
            holder.Items.Add(lookup);
        }

        return holder;
    }

    /// <summary>
    /// Reads the info element's own name, source and tag attributes, then turns each child into a
    /// StyleOptions added to the collection returned by GetItems.
    /// </summary>
    private static ElementInfo ParseElementInfo(XmlNode infoNode)
    {
        if (infoNode == null || !infoNode.Name.Equals(StringResolver.Resolve(-1069073687), System.StringComparison.InvariantCultureIgnoreCase))
        {
            throw new System.FormatException(StringResolver.Resolve(-1069073935));
        }

        ElementInfo info = new ElementInfo();
        info.SetName(GetAttributeValue(infoNode.Attributes, StringResolver.Resolve(-1069087564)));
        info.SetSource(ParseSource(GetAttributeValue(infoNode.Attributes, StringResolver.Resolve(-1069073691))));
        info.SetTag(GetAttributeValue(infoNode.Attributes, StringResolver.Resolve(-1069088212)));

        foreach (XmlNode item in infoNode.ChildNodes)
        {
            if (item.Attributes == null)
            {
                throw new System.FormatException(StringResolver.Resolve(-1069073518));
            }

            StyleOptions options = new StyleOptions();
            options.SetFallbackFont(GetAttributeValue(item.Attributes, StringResolver.Resolve(-1069087564)));
            options.SetFontFamily(item.Attributes.GetNamedItem(StringResolver.Resolve(-1069073788)).Value);
            // The fallback font and the embed flag read the same attribute id. Embedding is on
            // only when that value equals bool.TrueString ignoring case, so 'true' or 'TRUE' turns
            // it on while 'yes' or an absent attribute leaves it off.
            options.SetEmbedFonts(bool.TrueString.Equals(GetAttributeValue(item.Attributes, StringResolver.Resolve(-1069087564)), System.StringComparison.InvariantCultureIgnoreCase));
            string fontFamilies = GetAttributeValue(item.Attributes, StringResolver.Resolve(-1069073619));
            if (!string.IsNullOrEmpty(fontFamilies))
            {
                options.SetFontFamilyList(fontFamilies.Split(new[] { ' ' }));
            }

            info.GetItems().Add(options);
        }

        return info;
    }

    /// <summary>
    /// Scans the attributes in order and returns the value of the first whose local name matches
    /// ignoring case, so any namespace prefix is disregarded. Returns null when nothing matches.
    /// </summary>
    private static string GetAttributeValue(System.Collections.IEnumerable nodes, string attribute)
    {
        foreach (XmlNode node in nodes)
        {
            if (node.LocalName.Equals(attribute, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return node.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Only the single resolved keyword, matched ignoring case, gives Linked; null or any other
    /// text gives None.
    /// </summary>
    private static ElementSource ParseSource(string value)
    {
        if (value == null)
        {
            return ElementSource.None;
        }

        if (!value.Equals(StringResolver.Resolve(-1069073776), System.StringComparison.InvariantCultureIgnoreCase))
        {
            return ElementSource.None;
        }

        return ElementSource.Linked;
    }
}
#pragma warning restore CS1591
