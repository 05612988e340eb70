/// <summary>
/// Holds child items in a SortedList keyed by label or description, plus a table of glyph-layout
/// rules keyed by label. Register files drawables under their label. It groups checkbox appearances
/// into one SectionNode per checkbox name, kept in the layout host's registry, and files sections
/// under their description. Render writes an optional prefix flag, the identifier list and the
/// rules block as one entry, then renders every child in sorted key order.
/// </summary>
internal sealed class ScopedBlock :ItemBase
{
    private bool hasPrefix;
    private string prefixId;
    private readonly System.Collections.SortedList children = new System.Collections.SortedList();
    private readonly LookupTable3<GlyphLayoutBase> rules = new LookupTable3<GlyphLayoutBase>();

    internal ScopedBlock(RenderContext4 context)
    : base(context)
    {
    }

    public override void Render(StreamTableWriter writer)
    {
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        // This entry is written only after SetPrefix has run; BuildIdentifierList appends prefixId
        // under the same condition.
        if (hasPrefix)
        {
            writer.WriteNameInteger(StringDecoder2.GetString(1580293863), 2);
        }

        writer.WriteNameValue(StringDecoder2.GetString(1580293879), BuildIdentifierList());
        WriteRules(writer, StringDecoder2.GetString(1580293765));
        writer.WriteEndArray();
        writer.WriteEnd();
        foreach (ItemBase child in children.GetValueList())
        {
            child.Render(writer);
        }
    }

    internal void WriteRules(ContentWriter8 writer, string name)
    {
        // With no rules nothing is written, not even the name.
        if (rules.Count == 0)
        {
            return;
        }

        writer.WriteRaw(name);
        writer.WriteBeginEntry();
        writer.WriteRaw(StringDecoder2.GetString(1580293411));
        writer.WriteBeginEntry();
        foreach (GlyphLayoutBase layout in rules.Values)
        {
            ItemBase rule = layout;
            // Each rule becomes one pair, with its label formatted into the name and its
            // identifier as the value; the two end-array calls below close the two entries opened
            // above.
            writer.WriteNameValue(string.Format(StringDecoder2.GetString(1580293588), rule.GetLabel()), rule.GetIdentifier());
        }

        writer.WriteEndArray();
        writer.WriteEndArray();
    }

    public void SetPrefix(ShapeElement4 prefix)
    {
        hasPrefix = true;
        prefixId = prefix.GetIdentifier();
    }

    public void Register(ItemBase item)
    {
        if (item is DrawableElement3 drawable)
        {
            if (item is CheckBoxAppearance checkBox)
            {
                // An unnamed checkbox is keyed by its ordinal instead of a name.
                string key = string.IsNullOrEmpty(checkBox.GetCheckBox().Name) ? checkBox.GetOrdinal().ToString() : checkBox.GetCheckBox().Name;
                // The section for a key is created only once. Registering it goes through the
                // SectionNode branch, which adds it to children under its description, and later
                // checkboxes with the same key join that existing section.
                if (!GetLayoutHost().GetRegistry().ContainsKey(key))
                {
                    string accessibleName = AccessibleNameResolver.GetAccessibleName(checkBox.GetCheckBox());
                    SectionNode section = new SectionNode(GetLayoutHost(), key, accessibleName);
                    GetLayoutHost().GetRegistry()[key] = section;
                    Register(section);
                }

                GetLayoutHost().GetRegistry()[key].AddChild(checkBox);
                checkBox.GetHost().fyin(checkBox);
            }
            else
            {
                drawable.GetHost().fyin(drawable);
                // A duplicate label throws, but fyin on the host has already been called for this
                // drawable by then.
                if (children.ContainsKey(drawable.GetLabel3()))
                {
                    throw new System.ArgumentException(StringDecoder2.GetString(1580293791));
                }

                children.Add(drawable.GetLabel3(), item);
            }
        }
        else if (item is SectionNode sectionNode)
        {
            // SortedList.Add throws ArgumentException for a description already present; items
            // that are neither drawable nor section are ignored.
            children.Add(sectionNode.GetDescription(), item);
        }
    }

    private string BuildIdentifierList()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringDecoder2.GetString(1580293795));
        foreach (ItemBase child in children.GetValueList())
        {
            // Identifiers are joined in key order, each followed by a space; for example, children
            // with identifiers 5 and 7 give the opening text, then "5 7 ", then the closing text.
            builder.Append(child.GetIdentifier());
            builder.Append(' ');
        }

        if (hasPrefix)
        {
            builder.Append(prefixId);
            builder.Append(' ');
        }

        builder.Append(StringDecoder2.GetString(1580293818));
        return builder.ToString();
    }

    internal GlyphLayoutBase AddRule(ITextMetrics metrics)
    {
        GlyphLayoutBase layout = layoutHost.GetDocumentWriter()
        .cqcx(metrics.GetFontFamily(), metrics.GetLineSpacing(), true, GetLayoutHost().GetHost().ejdo());
        // A rule with an existing label is replaced, so the most recently added layout for that
        // label is kept and returned.
        if (rules.ContainsKey(layout.GetLabel()))
        {
            rules[layout.GetLabel()] = layout;
        }
        else
        {
            rules.Add(layout.GetLabel(), layout);
        }

        return layout;
    }
}
