/*
 * Writes one paragraph as a tree of RtfContainer nodes. WriteParagraph may first route output into
 * a character-properties container, which it shares through the style catalog's property sets. It
 * then builds either a nested frame structure with a computed indent or a single body container,
 * and applies the default, named and paragraph styles before each TextBoxWriter child writes its
 * body. ResolveFontNames walks the based-on chain of styles to find a table frame id. Section,
 * children and extras are set through the accessors, and WriteParagraph needs a non-null section.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class ParagraphWriter : IResources
{
    /// <summary>
    /// ApplyStyles tolerates a null section, but WriteParagraph reads it on its first line.
    /// </summary>
    private ParagraphProperties2 section;
    /// <summary>
    /// Both lists start empty, so the write loops and BuildLinkEntries work without calling the
    /// setters. The setters store the given list itself.
    /// </summary>
    private List<TextBoxWriter> children = new List<TextBoxWriter>();
    private List<HyperlinkHistory> extras = new List<HyperlinkHistory>();

    internal ParagraphWriter()
    {
    }

    public List<TextBoxWriter> GetChildren() => this.children;

    public void SetChildren(List<TextBoxWriter> a) => this.children = a;

    public ParagraphProperties2 GetSection() => this.section;

    public void SetSection(ParagraphProperties2 a) => this.section = a;

    public List<HyperlinkHistory> GetExtras() => this.extras;

    public void SetExtras(List<HyperlinkHistory> a) => this.extras = a;

    public ItemDescriptor2[] BuildEntries() => new ItemDescriptor2[0];

    /// <summary>
    /// The section entry always comes first, even when section is null, then one entry per child,
    /// then one per extra. For example, two children and one extra give four entries.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>()
        {
            new ItemDescriptor4(StringDecoder2.GetString(1580672459), section)
        };
        foreach (TextBoxWriter child in children)
            list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717644), child));
        foreach (HyperlinkHistory extra in extras)
            list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672101), extra));
        return list.ToArray();
    }

    /// <summary>
    /// Looks for a table frame id on listFormatting, then on its based-on style looked up by name
    /// in wdParser, and so on up the chain. At the end of the chain it returns a fixed string
    /// paired with an empty name. paragraphProperties is only passed along to the recursive call.
    /// </summary>
    internal static string[] ResolveFontNames(StyleDefinition listFormatting, ParagraphProperties2 paragraphProperties, StyleCatalog2 wdParser)
    {
        // The returned id is read from listFormatting, the style whose table frame id was found.
        if (listFormatting.GetTable() != null && listFormatting.GetTable().GetFrame() != null && listFormatting.GetTable().GetFrame().cdcy() != null)
            return new string[2]
            {
                listFormatting.GetTable().GetFrame().cdcy().gbwt().ToString(),
                listFormatting.GetDisplayName()
            };
        // Example: style C is based on B, which is based on A, and only A has the frame id. C and
        // B fall through, and A returns its id and display name.
        return listFormatting.GetBasedOnStyle() != null ? ResolveFontNames(wdParser.GetStylesByName()[listFormatting.GetBasedOnStyle().fzmm()], paragraphProperties, wdParser) : new string[2]
        {
            StringDecoder2.GetString(1580706923),
            string.Empty
        };
    }

    /// <summary>
    /// Applies the catalog's default paragraph style, then the style named by the section's font
    /// info, then the section's own properties. The general formatting is therefore added before
    /// the more specific, and each step is skipped when its source is null.
    /// </summary>
    private void ApplyStyles(RtfContainer a, StyleCatalog2 b)
    {
        if (b.GetDefaultParagraphStyle() != null)
            b.GetDefaultParagraphStyle().ApplyTableFormat(a, b, string.Empty);
        StyleDefinition style = null;
        // style stays null when section or its font info is absent, and only the default style is
        // applied then.
        if (section != null && section.GetFontInfo() != null)
            style = b.GetStylesByName()[section.GetFontInfo().fzmm()];
        if (style != null)
            style.ApplyTableFormat(a, b, string.Empty);
        if (section == null)
            return;
        section.WriteProperties(a, b);
    }

    /// <summary>
    /// Writes into a, but a is replaced by the character-properties container when there is one, so
    /// all later output lands inside it.
    /// </summary>
    internal void WriteParagraph(RtfContainer a, StyleCatalog2 b)
    {
        // Up to four settings, from djcp, djcq, djco and djcn, go into a new container. Their
        // concatenated Description strings form the key under which such containers are shared in
        // the catalog.
        if (section.GetCharacterProps() != null)
        {
            RtfContainer child = new RtfContainer(StringDecoder2.GetString(1580672117));
            StringBuilder stringBuilder = new StringBuilder();
            if (section.GetCharacterProps().djcp() != null)
            {
                TextDefaults dorvatorVanilla = new TextDefaults(StringDecoder2.GetString(1580725851), NumberText.FormatFloatTagged(section.GetCharacterProps().djcp().doya()));
                child.AddItem(dorvatorVanilla);
                stringBuilder.Append(dorvatorVanilla.Description());
            }
            if (section.GetCharacterProps().djcq() != null)
            {
                TextDefaults dorvator = new TextDefaults(StringDecoder2.GetString(1580697898), NumberText.FormatFloatTagged(section.GetCharacterProps().djcq().doya()));
                child.AddItem(dorvator);
                stringBuilder.Append(dorvator.Description());
            }
            if (section.GetCharacterProps().djco() != null)
            {
                TextDefaults dorvator = new TextDefaults(StringDecoder2.GetString(1580724628), NumberText.FormatIntTagged(section.GetCharacterProps().djco().esmf()));
                child.AddItem(dorvator);
                stringBuilder.Append(dorvator.Description());
            }
            if (section.GetCharacterProps().djcn() != null)
            {
                TextDefaults dorvator = new TextDefaults(StringDecoder2.GetString(1580725828), NumberText.FormatIntTagged(section.GetCharacterProps().djcn().esmf()));
                child.AddItem(dorvator);
                stringBuilder.Append(dorvator.Description());
            }
            string obj = stringBuilder.ToString();
            // A container already stored under the same key is reused, unless the drawing info
            // uses the At_least spacing rule. A reused container is not attached to a again, so
            // this paragraph's content goes into the shared container.
            if (b.GetPropertySets().ContainsKey(obj) && (section.GetDrawingInfo() == null || section.GetDrawingInfo().GetLineSpacingRule() != LineSpacingProperties.WlineSpacingRuleValue.At_least))
            {
                child = b.GetPropertySets()[obj];
            }
            else
            {
                // A new key, or the At_least case, adds a fixed setting, attaches the container to
                // a and stores it under the key, replacing any earlier entry.
                child.AddItem(new TextDefaults(StringDecoder2.GetString(1580724516), StringDecoder2.GetString(1580698659)));
                a.AddHost((ReadableTag)child);
                b.GetPropertySets()[obj] = child;
            }
            a = child;
        }
        // A frame gives four nested containers, child1 > child2 > child3 > child4. Styles go on
        // child2, the indent and row settings on child3, and the children's text in child4.
        if (section.GetFrame() != null)
        {
            RtfContainer child1 = new RtfContainer(StringDecoder2.GetString(1580672003));
            a.AddHost((ReadableTag)child1);
            RtfContainer child2 = new RtfContainer(StringDecoder2.GetString(1580672018));
            child1.AddHost((ReadableTag)child2);
            this.ApplyStyles(child2, b);
            RtfContainer child3 = new RtfContainer(StringDecoder2.GetString(1580672034));
            child2.AddHost((ReadableTag)child3);
            child3.AddItem(new TextDefaults(StringDecoder2.GetString(1580718200), StringDecoder2.GetString(1580722336)));
            // num1 takes the first available source: the row info's gdaf value, then a List tab,
            // then a Clear tab, and otherwise a tab position found in the list definitions.
            float num1;
            TabStop tab;
            if (section.GetRowInfo() != null && section.GetRowInfo().gdaf() != null)
                num1 = section.GetRowInfo().gdaf().doya();
            else if (section.TryGetTab(TabStop.WtabJCValue.List, out tab))
            {
                num1 = tab.GetShading().doya();
            }
            else if (section.TryGetTab(TabStop.WtabJCValue.Clear, out tab))
            {
                num1 = tab.GetShading().doya();
            }
            else
            {
                // This fallback looks up the section's font info name without a null check. key2
                // is the display name that ResolveFontNames returns.
                string[] strArray = ParagraphWriter.ResolveFontNames(b.GetStylesByName()[section.GetFontInfo().fzmm()], section, b);
                string key2 = strArray[1];
                int num3 = 0;
                int num2 = 0;
                // Picks the list instance that the table format's index source points to, then
                // finds the level whose number equals the frame's cdcw value (0 when that is
                // absent). From that level it takes doxy from the last List-justified tab.
                if (section.GetFrame() != null && section.GetFrame().cdcy() != null)
                {
                    ChainedHandler byId = (ChainedHandler)b.GetTableFormats()[section.GetFrame().cdcy().gbwt()];
                    if (section.GetFrame().cdcw() != null)
                        num3 = section.GetFrame().cdcw().gbwt();
                    // When that list instance is not in GetListInstances, num2 stays 0 and the
                    // indent is 0.
                    if (b.GetListInstances().ContainsKey(byId.GetIndexSource().gbwt()))
                    {
                        foreach (ListLevelProperties level in b.GetListInstances()[byId.GetIndexSource().gbwt()].eais())
                        {
                            if (level.GetLevel().gbwt() == num3)
                            {
                                foreach (TabStop levelTab in level.GetFrame().GetTabStops())
                                {
                                    if (levelTab.GetJustification() == TabStop.WtabJCValue.List)
                                        num2 = levelTab.GetShading().doxy();
                                }
                                break;
                            }
                        }
                    }
                }
                else if (section.GetFontInfo() != null && section.GetFrame() != null && section.GetFrame().cdcy() != null)
                {
                    ChainedHandler byId1 = (ChainedHandler)b.GetTableFormats()[section.GetFrame().cdcy().gbwt()];
                    foreach (ListLevelProperties level in b.GetListInstances()[byId1.GetIndexSource().gbwt()].eais())
                    {
                        if (level.GetShading().fzmm() == key2)
                        {
                            foreach (TabStop levelTab in level.GetFrame().GetTabStops())
                            {
                                if (levelTab.GetJustification() == TabStop.WtabJCValue.List)
                                    num2 = levelTab.GetShading().doxy();
                            }
                            break;
                        }
                    }
                }
                // Integer division drops the fraction: 1440 gives 72 and 30 gives 1.
                if (num2 != 0)
                    num2 /= 20;
                num1 = (float)num2;
            }
            child3.AddItem(new TextDefaults(StringDecoder2.GetString(1580718191), NumberText.FormatFloatTagged(num1)));
            // gdai writes into child3 before the fixed value for the same key string is added on
            // the next line.
            if (section.GetRowInfo() != null)
                section.GetRowInfo().gdai(child3, b, StringDecoder2.GetString(1580718091));
            child3.AddItem(new TextDefaults(StringDecoder2.GetString(1580718091), StringDecoder2.GetString(1580699386)));
            RtfContainer child4 = new RtfContainer(StringDecoder2.GetString(1580696413));
            child3.AddHost((ReadableTag)child4);
            foreach (TextBoxWriter writer in this.GetChildren())
                writer.WriteBody(child4, b, this);
            // A paragraph with no children still gets one fixed container inside child4.
            if (this.GetChildren().Count == 0)
            {
                child4.AddHost((ReadableTag)new RtfContainer(StringDecoder2.GetString(1580719473)));
            }
        }
        else
        {
            // Without a frame, nothing is written when there are no children and no picture info.
            // Otherwise one body container is attached, styled and filled by each child.
            if (this.GetChildren().Count <= 0 && (section == null || section.GetPictureInfo() == null))
                return;
            RtfContainer child = new RtfContainer(StringDecoder2.GetString(1580696413));
            a.AddHost((ReadableTag)child);
            this.ApplyStyles(child, b);
            foreach (TextBoxWriter writer in this.GetChildren())
                writer.WriteBody(child, b, this);
        }
    }
}
