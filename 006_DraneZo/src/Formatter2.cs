/// <summary>
/// Turns a band's marker groups into one markup string. FormatSignature walks every block of every
/// group with a running count that is shared across groups. It passes each block's segments to
/// FormatItems and inserts separator markup between blocks. FormatItems chooses for each segment
/// between raw text, StringChecker.ToXmlString output and FormatTag, and FormatTag builds a styled
/// fragment from values read off the segment. FormatSignature also raises the band's weight as it
/// runs, and that weight decides whether later blocks request a break, so repeated calls on one
/// band do not behave the same.
/// </summary>
internal sealed class Formatter2 : MemberAccessor
{
    public Formatter2()
    {
        Initialize(this);
    }

    protected static void Initialize(Formatter2 t)
    { }

    public static string FormatSignature(CompareOptions2 options, PriceBand band, bool isKeyword)
    {
        var strList = string.Empty;
        // Flat, list-of-list and null bands give an empty string, and so does a band whose Markers
        // is null.
        if (band.IsFlat || band.IsListOfList() || band.IsNull())
            return string.Empty;

        var count = 0;
        if (band.Markers != null)
        {
            ElementList3<object> groups = band.Markers;
            // The explicit casts throw InvalidCastException if a group is not an ExtentGroup or a
            // child is not a Block.
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                ExtentGroup group = (ExtentGroup)groups[groupIndex];
                ElementList3<object> blocks = group.Children;
                for (int blockIndex = 0; blockIndex < blocks.Count; blockIndex++)
                {
                    Block block = (Block)blocks[blockIndex];
                    // Options are compared by reference, so only these exact static instances take
                    // this branch. All other options take the plain branch, which never requests a
                    // break.
                    if (ReferenceEquals(options, CompareOptions2.Html) || ReferenceEquals(options, CompareOptions2.Xfdf) || ReferenceEquals(options, CompareOptions2.Xml))
                    {
                        // With Waves.Count 3 and four blocks, blocks 0 and 1 come here and each
                        // raises the weight, while blocks 2 and 3 take the else branch. Because
                        // count never resets, this split counts blocks across all groups.
                        if (count < band.Waves.Count - 1)
                        {
                            // A break is requested only for a non-first block whose weight, read
                            // before the increment, is not 1.
                            strList = ValueConverter2.Concat(strList, FormatItems(block.Segments, band.GetIsLocked(),
                                                                                  band.GetWeight() != 1 && count != 0, isKeyword, options));
                            band.SetWeight(band.GetWeight() + 1);
                        }
                        else
                        {
                            // In this tail branch only Xfdf gets a literal <br /> before a
                            // non-first block.
                            if (ReferenceEquals(options, CompareOptions2.Xfdf) && count != 0)
                                strList = ValueConverter2.Concat(strList, "<br />");

                            strList = ValueConverter2.Concat(strList, FormatItems(block.Segments, band.GetIsLocked(),
                                                                                  band.GetWeight() > 1, isKeyword, options));
                        }
                    }
                    else
                    {
                        strList = ValueConverter2.Concat(strList, FormatItems(block.Segments, band.GetIsLocked(),
                                                                              false, isKeyword, options));
                    }

                    // Locked bands get no separator. Otherwise a separator follows each block
                    // whose count is below Waves.Count - 1, for example after blocks 0 and 1 when
                    // Waves.Count is 3.
                    if (!band.GetIsLocked() && count < band.Waves.Count - 1)
                        strList = ValueConverter2.Concat(strList, "<lxre  />");

                    count++;
                }
            }
        }

        return strList;
    }

    /// <summary>
    /// The lock state is checked before the options. A locked band sends every segment through
    /// FormatTag, even with Text options, and FormatTag's Text branch then appends the text
    /// unescaped.
    /// </summary>
    public static string FormatItems(ElementList3<object> items, bool isLocked, bool addBreak, bool isKeyword, CompareOptions2 options)
    {
        var strElements = string.Empty;

        for (int index = 0; index < items.Count; index++)
        {
            SegmentNode node = (SegmentNode)items[index];

            if (isLocked)
            {
                strElements = ValueConverter2.Concat(strElements, ObjectFormatter.Format(FormatTag(node, addBreak, isKeyword, options)));
                // Only the first segment of a locked run can carry the break; the segments after
                // it are formatted with addBreak false.
                addBreak = false;
            }
            else if (ReferenceEquals(options, CompareOptions2.Text))
            {
                // Text options append the text raw, while the final else branch passes it through
                // StringChecker.ToXmlString.
                strElements = ValueConverter2.Concat(strElements, node.GetText());
            }
            else if (ReferenceEquals(options, CompareOptions2.Xfdf) || ReferenceEquals(options, CompareOptions2.Json))
            {
                strElements = ValueConverter2.Concat(strElements, ObjectFormatter.Format(FormatTag(node, addBreak, isKeyword, options)));
            }
            else
            {
                strElements = ValueConverter2.Concat(strElements, StringChecker.ToXmlString(node.GetText()));
            }
        }

        return strElements;
    }

    public static TextBuilderWrapper FormatTag(SegmentNode node, bool addBreak, bool isKeyword, CompareOptions2 options)
    {
        TextBuilderWrapper result = new TextBuilderWrapper();
        string prefix;
        // EnsureValue runs before the empty-text test, so it is called even for segments that
        // produce nothing. Empty text returns an empty builder before any options are checked.
        object value = node.EnsureValue();
        if (node.GetText() == string.Empty)
            return result;

        // Text and Json return the bare text here, so addBreak and isKeyword have no effect for
        // them. Xfdf likewise returns only the Renderer5 output.
        if (ReferenceEquals(options, CompareOptions2.Text) || ReferenceEquals(options, CompareOptions2.Json))
        {
            string text = node.GetText();
            result.Builder.Append(ObjectFormatter.Format(text));
            return result;
        }

        if (ReferenceEquals(options, CompareOptions2.Xfdf))
        {
            TextBuilderWrapper rendered = Renderer5.Render(node);
            result.Builder.Append(ObjectFormatter.Format(rendered));
            return result;
        }

        prefix = string.Empty;
        result.Builder.Append('<');
        result.Builder.Append(ObjectFormatter.Format(prefix));
        result.Builder.Append(StringTable5.Lookup(-843720927));
        result.Builder.Append(ObjectFormatter.Format(prefix));
        result.Builder.Append(StringTable5.Lookup(-843720905));

        // The same key is read and truncated to int for each of the three flag tests, and each
        // flag that is set appends its own opening element.
        if (FlagTests.IsBold((int)ValueConverter2.GetDouble(value, StringTable5.Lookup(-844747323), 69051697, true)))
        {
            result.Builder.Append('<');
            result.Builder.Append(ObjectFormatter.Format(prefix));
            result.Builder.Append(StringTable5.Lookup(-843720900));
        }

        if (FlagTests.IsItalic((int)ValueConverter2.GetDouble(value, StringTable5.Lookup(-844747323), 69051697, true)))
        {
            result.Builder.Append('<');
            result.Builder.Append(ObjectFormatter.Format(prefix));
            result.Builder.Append(StringTable5.Lookup(-843720766));
        }

        if (FlagTests.IsUnderline((int)ValueConverter2.GetDouble(value, StringTable5.Lookup(-844747323), 69051697, true)))
        {
            result.Builder.Append('<');
            result.Builder.Append(ObjectFormatter.Format(prefix));
            result.Builder.Append(StringTable5.Lookup(-843720760));
        }

        result.Builder.Append(StringTable5.Lookup(-843720738));
        // The number read here goes through DoubleComparer.FormatOneDecimal before it is appended.
        string size = DoubleComparer.FormatOneDecimal(ValueConverter2.GetDouble(value, StringTable5.Lookup(-844729154), 1280549057, true));
        result.Builder.Append(ObjectFormatter.Format(size));
        result.Builder.Append(StringTable5.Lookup(-843720722));
        result.Builder.Append(StringTable5.Lookup(-843720716));
        result.Builder.Append(ObjectFormatter.Format(ValueConverter2.ToText(ValueConverter2.GetValue(value, StringTable5.Lookup(-844868247), 1266519994, true))));
        result.Builder.Append(StringTable5.Lookup(-843720722));

        // When both boolean values are true, only the first element is appended.
        if (ValueConverter2.ToBoolean(ValueConverter2.GetValue(node.EnsureValue(), StringTable5.Lookup(-843736053), 706732572, true)))
        {
            result.Builder.Append(StringTable5.Lookup(-843720831));
        }
        else if (ValueConverter2.ToBoolean(ValueConverter2.GetValue(node.EnsureValue(), StringTable5.Lookup(-843736025), 741163617, true)))
        {
            result.Builder.Append(StringTable5.Lookup(-843720788));
        }

        result.Builder.Append(StringTable5.Lookup(-844701949));
        result.Builder.Append(ObjectFormatter.Format(prefix));
        result.Builder.Append(StringTable5.Lookup(-843720905));

        // A marker character in the text selects the first element even without addBreak, but the
        // extra <lxre  /> is appended only when addBreak is set.
        if (addBreak || TextScriptClassifier.HasMarkerChar(node.GetText()))
        {
            result.Builder.Append('<');
            result.Builder.Append(ObjectFormatter.Format(prefix));
            result.Builder.Append(StringTable5.Lookup(-843722679));
            if (addBreak)
            {
                result.Builder.Append("<lxre  />");
            }
        }
        else
        {
            result.Builder.Append('<');
            result.Builder.Append(ObjectFormatter.Format(prefix));
            result.Builder.Append(StringTable5.Lookup(-843722645));
        }

        // Unlike the Text and Json branches, this branch passes the text through
        // StringChecker.ToXmlString.
        string escaped = StringChecker.ToXmlString(node.GetText());
        result.Builder.Append(ObjectFormatter.Format(escaped));
        result.Builder.Append(StringTable5.Lookup(-844701949));
        result.Builder.Append(ObjectFormatter.Format(prefix));
        result.Builder.Append(StringTable5.Lookup(-843722638));
        result.Builder.Append(ObjectFormatter.Format(prefix));
        result.Builder.Append(StringTable5.Lookup(-843722745));
        return result;
    }
}
