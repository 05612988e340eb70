internal sealed partial class ArabicShaper : IRunFactory {
    /// <summary>
    /// Supplies the font whose encoding maps characters to glyph ids in Shape, and the current item
    /// whose glyph bits IsFeatureEnabled reads.
    /// </summary>
    private readonly FontContext2 context;
    /// <summary>
    /// Mode and script take no part in shaping itself; Shape passes both unchanged into the
    /// ItemCollection2 it returns.
    /// </summary>
    private ContentMode mode;
    private string script;
    /// <summary>
    /// The joining state machine, indexed as [state, column]: seven rows for the states 0 to 6 and
    /// six columns from GetColumn. Each entry gives a new form for the previous joining character,
    /// the form of the current one, and the next state.
    /// </summary>
    private static readonly JoiningEntry[,] stateTable;
    public ArabicShaper(FontContext2 context, string script, ContentMode mode) {
        this.context = context;
        this.script = script;
        this.mode = mode;
    }
    static ArabicShaper() {
        // Column order is NonJoining, LeftJoining, RightJoining, DualJoining, Alaph, DalathRish.
        // Column 0 always gives None, None and state 0, so it ends any join. Column 1 always gives
        // Isolated and state 2. Rows 0, 1 and 6 never change the previous character.
        stateTable = new JoiningEntry[,] {
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 6)
            },
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.None, JoiningForm.Final2, 5),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 6)
            },
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 1),
                new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 3),
                new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 4),
                new JoiningEntry(JoiningForm.Initial, JoiningForm.Final, 6)
            },
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 1),
                new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 3),
                new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 4),
                new JoiningEntry(JoiningForm.Medial, JoiningForm.Final, 6)
            },
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.Medial2, JoiningForm.Isolated, 1),
                new JoiningEntry(JoiningForm.Medial2, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.Medial2, JoiningForm.Final2, 5),
                new JoiningEntry(JoiningForm.Medial2, JoiningForm.Isolated, 6)
            },
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.Isolated, JoiningForm.Isolated, 1),
                new JoiningEntry(JoiningForm.Isolated, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.Isolated, JoiningForm.Final2, 5),
                new JoiningEntry(JoiningForm.Isolated, JoiningForm.Isolated, 6)
            },
            {
                new JoiningEntry(JoiningForm.None, JoiningForm.None, 0),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 1),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 2),
                new JoiningEntry(JoiningForm.None, JoiningForm.Final3, 5),
                new JoiningEntry(JoiningForm.None, JoiningForm.Isolated, 6)
            }
        };
    }
    /// <summary>
    /// Gives each character a joining form in one left-to-right pass over the UTF-16 units, then
    /// emits one glyph per unit, so glyph i always matches text[i]. For example, with dual, dual,
    /// right: state 0 column 3 gives Isolated and state 2. State 2 column 3 makes the first
    /// Initial, gives Final and moves to state 3. State 3 column 2 makes the second Medial and
    /// gives Final. The result is Initial, Medial, Final.
    /// </summary>
    public ItemCollection2 Shape(string text, FontDescriptor2 descriptor) {
        int length = text.Length;
        JoiningForm[] forms = new JoiningForm[length];
        // Every slot starts as None; only characters that are not transparent are given a form
        // later.
        for (int i = 0; i < length; i++) {
            forms[i] = JoiningForm.None;
        }
        // state picks the stateTable row. previous holds the index of the last non-transparent
        // character and stays -1 until one is seen, so the first character never changes a
        // predecessor.
        int state = 0;
        int previous = -1;
        for (int i = 0; i < length; i++) {
            JoiningType type = GetJoiningType(GetChar(text, i));
            // Transparent characters keep None and leave state and previous untouched, so the join
            // carries across them: dual, transparent, dual comes out Initial, None, Final.
            if (type == JoiningType.Transparent) {
                forms[i] = JoiningForm.None;
            } else {
                JoiningEntry entry = stateTable[state, GetColumn(type)];
                // The previous form is overwritten only when the entry asks for a change; a None
                // entry keeps the form that character already has.
                if (entry.PreviousJoin != JoiningForm.None && previous != -1) {
                    forms[previous] = entry.PreviousJoin;
                }
                forms[i] = entry.CurrentJoin;
                // A non-joining character also becomes previous. Because state then returns to 0
                // and row 0 never changes previous, it keeps None.
                previous = i;
                state = entry.NextState;
            }
        }
        System.Collections.Generic.List<GlyphInfo> glyphs = new System.Collections.Generic.List<GlyphInfo>();
        for (int i = 0; i < length; i++) {
            // Each form becomes one feature bit from GetFeatureMask, stored with the glyph id so
            // IsFeatureEnabled can test it later; None gives 0.
            glyphs.Add(new GlyphInfo(context.GetFont().Encoding.DecodeToGid(GetChar(text, i)), (ulong)GetFeatureMask(forms[i])));
        }
        return new ItemCollection2(glyphs, descriptor, script, mode, this);
    }
    /// <summary>
    /// Gates only GSUB lookups: other tables, and tags without a bit in GetFeatureMask, always
    /// pass. For a mapped tag, the glyph at index in the context's current item passes only if its
    /// stored bits include the tag's bit. For example, a glyph shaped Final (bit 2) passes only for
    /// the tag that maps to 2.
    /// </summary>
    public bool IsFeatureEnabled(int index, string featureTag, CMapTable table) {
        if (table != CMapTable.GSUB) {
            return true;
        }
        uint mask = GetFeatureMask(featureTag);
        if (mask == 0u) {
            return true;
        }
        return (context.GetCurrentItem()[index].CacheKey() & mask) != 0ul;
    }
    private char GetChar(string text, int index) {
        return text[index];
    }
    /// <summary>
    /// Maps a joining type to its stateTable column. Transparent and any unlisted type throw, which
    /// Shape avoids by handling Transparent before the lookup.
    /// </summary>
    private static int GetColumn(JoiningType type) {
        switch (type) {
        case JoiningType.NonJoining:
            return 0;
        case JoiningType.LeftJoining:
            return 1;
        case JoiningType.RightJoining:
            return 2;
        case JoiningType.DualJoining:
            return 3;
        case JoiningType.Alaph:
            return 4;
        case JoiningType.DalathRish:
            return 5;
        default:
            throw new System.InvalidOperationException(StringDecoder.GetString(1905192181));
        }
    }
    /// <summary>
    /// Sorts a UTF-16 unit, compared by its decimal value, into Transparent, RightJoining,
    /// DualJoining or NonJoining; this method returns no other type.
    /// </summary>
    private JoiningType GetJoiningType(char c) {
        int code = c;
        switch (code) {
        case 1611:
        case 1612:
        case 1613:
        case 1614:
        case 1615:
        case 1616:
        case 1617:
        case 1618:
        case 1648:
            return JoiningType.Transparent;
        case 1570:
        case 1571:
        case 1572:
        case 1573:
        case 1575:
        case 1577:
        case 1583:
        case 1584:
        case 1585:
        case 1586:
        case 1608:
            return JoiningType.RightJoining;
        case 1574:
        case 1576:
        case 1578:
        case 1579:
        case 1580:
        case 1581:
        case 1582:
        case 1587:
        case 1588:
        case 1589:
        case 1590:
        case 1591:
        case 1592:
        case 1593:
        case 1594:
        case 1601:
        case 1602:
        case 1603:
        case 1604:
        case 1605:
        case 1606:
        case 1607:
        case 1609:
        case 1610:
            return JoiningType.DualJoining;
        // These values fall through to the default and get NonJoining, like every unlisted value.
        case 1595:
        case 1596:
        case 1597:
        case 1598:
        case 1599:
        case 1600:
        case 1619:
        case 1620:
        case 1621:
        case 1622:
        case 1623:
        case 1624:
        case 1625:
        case 1626:
        case 1627:
        case 1628:
        case 1629:
        case 1630:
        case 1631:
        case 1632:
        case 1633:
        case 1634:
        case 1635:
        case 1636:
        case 1637:
        case 1638:
        case 1639:
        case 1640:
        case 1641:
        case 1642:
        case 1643:
        case 1644:
        case 1645:
        case 1646:
        case 1647:
        default:
            return JoiningType.NonJoining;
        }
    }
    /// <summary>
    /// Gives each joining form its own bit, from 1 up to 64. None, and any other form, gives 0, so
    /// such a glyph matches no tag.
    /// </summary>
    private static uint GetFeatureMask(JoiningForm form) {
        switch (form) {
        case JoiningForm.Isolated:
            return 1u;
        case JoiningForm.Final:
            return 2u;
        case JoiningForm.Final2:
            return 4u;
        case JoiningForm.Final3:
            return 8u;
        case JoiningForm.Medial:
            return 16u;
        case JoiningForm.Medial2:
            return 32u;
        case JoiningForm.Initial:
            return 64u;
        default:
            return 0u;
        }
    }
    /// <summary>
    /// Maps a feature tag to the same bit as the matching form in the JoiningForm overload, so the
    /// two must change together. IsFeatureEnabled compares this bit with the bits stored from
    /// forms; an unknown tag gives 0.
    /// </summary>
    private static uint GetFeatureMask(string featureTag) {
        if (featureTag == StringDecoder.GetString(1905189049)) {
            return 1u;
        }
        if (featureTag == StringDecoder.GetString(1905189060)) {
            return 2u;
        }
        if (featureTag == StringDecoder.GetString(1905192229)) {
            return 4u;
        }
        if (featureTag == StringDecoder.GetString(1905192255)) {
            return 8u;
        }
        if (featureTag == StringDecoder.GetString(1905189075)) {
            return 16u;
        }
        if (featureTag == StringDecoder.GetString(1905192240)) {
            return 32u;
        }
        if (featureTag == StringDecoder.GetString(1905189086)) {
            return 64u;
        }
        return 0u;
    }
    /// <summary>
    /// One stateTable cell. PreviousJoin, when it is not None, replaces the form of the last
    /// non-transparent character. CurrentJoin is the form of the character being read, and
    /// NextState is the row used for the next character.
    /// </summary>
    private struct JoiningEntry {
        public JoiningForm PreviousJoin;
        public JoiningForm CurrentJoin;
        public int NextState;
        public JoiningEntry(JoiningForm previousJoin, JoiningForm currentJoin, int nextState) {
            PreviousJoin = previousJoin;
            CurrentJoin = currentJoin;
            NextState = nextState;
        }
    }
}
