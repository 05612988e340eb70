/*
 * Turns the current XML element into an element node by dispatching on its local name. Build
 * stores the reader in a field that the private Read methods use, so those helpers work only
 * during a Build call. Four names produce a title, list, empty or range node. Thirteen other known
 * names, and every unknown or null name, are skipped and yield null. List children are parsed
 * through a lazily created style resolver, which callers can replace with SetBuilder.
 */
using System.Collections.Generic;

internal sealed class ElementBuilder : ElementBuilderBase
{
    private IStyleResolver builder;

    private XmlReaderWrapper reader;

    public ElementNode2 Build(XmlReaderWrapper source)
    {
        reader = source;
        string name = source.GetLocalName();
        if (name != null)
        {
            // The name-to-case dictionary is built once on first use and kept in a static table
            // shared by all builders.
            if (CharMapTables.CharMapTable07 == null)
            {
                CharMapTables.CharMapTable07 = new Dictionary<string, int>(17)
                {
                    { StringTable5.Lookup(-844397243), 0 },
                    { StringTable5.Lookup(-844397225), 1 },
                    { StringTable5.Lookup(-844397209), 2 },
                    { StringTable5.Lookup(-844397468), 3 },
                    { StringTable5.Lookup(-844397207), 4 },
                    { StringTable5.Lookup(-844397306), 5 },
                    { StringTable5.Lookup(-844397293), 6 },
                    { StringTable5.Lookup(-844397278), 7 },
                    { StringTable5.Lookup(-844399670), 8 },
                    { StringTable5.Lookup(-844397261), 9 },
                    { StringTable5.Lookup(-844397119), 10 },
                    { StringTable5.Lookup(-845014731), 11 },
                    { StringTable5.Lookup(-844397103), 12 },
                    { StringTable5.Lookup(-844397085), 13 },
                    { StringTable5.Lookup(-844397067), 14 },
                    { StringTable5.Lookup(-844953440), 15 },
                    { StringTable5.Lookup(-844397508), 16 }
                };
            }
            int value;
            if (CharMapTables.CharMapTable07.TryGetValue(name, out value))
            {
                // Example: a name mapping to 3 produces a RangeNode4, while a name mapping to 9 is
                // skipped exactly like an unknown name.
                switch (value)
                {
                case 0:
                    return ReadTitle();
                case 1:
                    return ReadList();
                case 2:
                    return CreateEmpty();
                case 3:
                    return ReadRange();
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    reader.SkipCurrentElement();
                    return null;
                }
            }
        }
        reader.SkipCurrentElement();
        return null;
    }

    private TitleNode2 ReadTitle()
    {
        TitleNode2 title = new TitleNode2();
        // Width defaults to 0.0 when the attribute is absent.
        title.SetWidth(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844397181), 0.0)));
        return title;
    }

    private ListNode3 ReadList()
    {
        ListNode3 list = new ListNode3();
        // The flag defaults to true when the attribute is absent.
        list.SetFlag(reader.GetBoolAttribute(StringTable5.Lookup(-844397162), true));
        string text = reader.GetLocalName();
        // Loops over child elements until the end of the list element. A repeated primary or
        // secondary child overwrites the earlier one, and any other child is skipped.
        while (reader.AdvanceToEnd(text))
        {
            string name = reader.GetLocalName();
            if (name != null && name == StringTable5.Lookup(-844397157))
            {
                list.SetPrimary(GetBuilder().ParseRoot(reader));
            }
            else if (name != null && name == StringTable5.Lookup(-844397139))
            {
                list.SetSecondary(GetBuilder().ParseRoot(reader));
            }
            else
            {
                reader.SkipCurrentElement();
            }
        }
        return list;
    }

    private static EmptyNode CreateEmpty()
    {
        return new EmptyNode();
    }

    private RangeNode4 ReadRange()
    {
        RangeNode4 range = new RangeNode4();
        // Start and end each default to 0.0 when absent; no ordering between them is enforced.
        range.SetStart(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844397135), 0.0)));
        range.SetEnd(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844396988), 0.0)));
        return range;
    }

    public IStyleResolver GetBuilder()
    {
        // The resolver is created on first request, so after SetBuilder(null) the next call
        // creates a fresh ElementParser2.
        if (builder == null)
        {
            builder = new ElementParser2();
        }
        return builder;
    }

    public void SetBuilder(IStyleResolver value)
    {
        builder = value;
    }
}
