/*
 * Holds frame-level settings and exposes them as tables through IGlyphTables. Only the footer, the
 * two ChoiceMode values and the bounds style can be read or changed from outside. GetTablesB packs
 * all eleven fields into named ConfigNode2 entries, casting the object fields to IGlyphTables and
 * turning the two modes into token names.
 */
using System.Collections.Generic;
internal sealed class FrameSettings : IGlyphTables {
    /// <summary>
    /// Five choices; TokenKindConverter.ToTokenName turns the selected one into the token written
    /// to the table.
    /// </summary>
    internal enum ChoiceMode {
        Auto,
        Start,
        Center,
        End,
        Stretch
    }
    private BorderStyle5 borderStyle;
    private CounterHolder footer;
    /// <summary>
    /// Both modes default to Center, so a fresh instance still emits a defined mode in GetTablesB.
    /// </summary>
    private ChoiceMode firstMode = ChoiceMode.Center;
    private ChoiceMode secondMode = ChoiceMode.Center;
    private ReportHeaderFooter headerFooter;
    private BindingHolder binding;
    private BooleanFlag2 firstFlag;
    private ActionTargetSet actionTargets;
    private ContentSourceProvider boundsStyle;
    private BooleanFlag2 secondFlag;
    private ExtraStyle extraStyle;
    internal CounterHolder GetFooter() {
        return footer;
    }
    internal void SetFooter(CounterHolder value) {
        footer = value;
    }
    internal ChoiceMode GetFirstMode() {
        return firstMode;
    }
    internal void SetFirstMode(ChoiceMode value) {
        firstMode = value;
    }
    internal ChoiceMode GetSecondMode() {
        return secondMode;
    }
    internal void SetSecondMode(ChoiceMode value) {
        secondMode = value;
    }
    internal ContentSourceProvider GetBoundsStyle() {
        return boundsStyle;
    }
    internal void SetBoundsStyle(ContentSourceProvider value) {
        boundsStyle = value;
    }
    /// <summary>
    /// This class contributes nothing to the first table; the array is empty, not null.
    /// </summary>
    public PropertyEntry2[] GetTablesA() {
        return new PropertyEntry2[0];
    }
    public ConfigNode2[] GetTablesB() {
        // Entries are added in a fixed order of eleven. A field that is still null goes into its
        // entry as null, because casting null to an interface succeeds.
        List<ConfigNode2> list = new List<ConfigNode2>();
        list.Add(new ConfigNode2("LineAlignment", (IGlyphTables)borderStyle));
        list.Add(new ConfigNode2("Orientation", (IGlyphTables)footer));
        list.Add(new ConfigNode2("FontAlign", TokenKindConverter.ToTokenName(firstMode)));
        list.Add(new ConfigNode2("DefaultBlockAlign", TokenKindConverter.ToTokenName(secondMode)));
        list.Add(new ConfigNode2("Comment", (IGlyphTables)headerFooter));
        list.Add(new ConfigNode2("Graphic", (IGlyphTables)binding));
        list.Add(new ConfigNode2("AAField", (IGlyphTables)firstFlag));
        list.Add(new ConfigNode2("Page", (IGlyphTables)actionTargets));
        list.Add(new ConfigNode2("ColorStyle", (IGlyphTables)boundsStyle));
        list.Add(new ConfigNode2("Extension", (IGlyphTables)secondFlag));
        list.Add(new ConfigNode2("UndocumentedParams", (IGlyphTables)extraStyle));
        return list.ToArray();
    }
}
