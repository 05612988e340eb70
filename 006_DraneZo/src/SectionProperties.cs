/*
 * Holds the properties of one document section. ReadSections fills it from a collection of sprm
 * entries, and BuildLinkEntries exposes it as a fixed list of named descriptor entries.
 * ReadSections creates eight grouped property objects and lets each try to claim every sprm in
 * turn. It handles five remaining sprm codes itself, storing them as flags, vertical alignment and
 * the section mark, and finally drops any group that ended up with no named entries. The getters
 * and setters reach only some of the fields, while BuildLinkEntries reads all of them, so it
 * reflects whatever ReadSections or the setters last stored.
 */
using System.Collections;

internal sealed class SectionProperties : IResources
{
    private ValueSelector primaryFrame;
    private ValueSelector secondaryFrame;
    private NoteProperties noteProperties;
    private NoteProperties secondaryNoteProperties;
    private ColumnLayoutBase columnLayout;
    private PageMarginProperties borderSet;
    private BinTableRecord binTable;
    private PageBorderProperties tabStops;
    private LineNumberSettings lineNumbering;
    private SectionPageNumbering pageNumbering;
    private ColumnProperties listDefs;
    private BoolFlagValue auxiliaryFlag;
    private VerticalJustificationProperty verticalAlign;
    private BoolFlagValue secondaryFlag;
    private BoolFlagValue titlePageFlag;
    private TextDirectionHolder textDirection;
    private BoolFlagValue bidiFlag;
    private BoolFlagValue rtlGutterFlag;
    private DocGridSettings docGrid;
    /// <summary>
    /// Starts as NullValue and keeps it unless an sprmSBkc entry with an operand byte from 0 to 4
    /// is read; BuildLinkEntries emits an entry for it in every case, and the field itself is never
    /// null.
    /// </summary>
    private SectionProperties.WsectionMarkValue sectionMark = SectionProperties.WsectionMarkValue.NullValue;

    public SectionProperties() {
    }

    public ValueSelector GetPrimaryFrame() {
        return this.primaryFrame;
    }

    public void SetPrimaryFrame(ValueSelector value) {
        this.primaryFrame = value;
    }

    public ValueSelector GetSecondaryFrame() {
        return this.secondaryFrame;
    }

    public void SetSecondaryFrame(ValueSelector value) {
        this.secondaryFrame = value;
    }

    public ColumnLayoutBase GetColumnLayout() {
        return this.columnLayout;
    }

    public void SetColumnLayout(ColumnLayoutBase value) {
        this.columnLayout = value;
    }

    public PageMarginProperties GetBorderSet() {
        return this.borderSet;
    }

    public void SetBorderSet(PageMarginProperties value) {
        this.borderSet = value;
    }

    public PageBorderProperties GetTabStops() {
        return this.tabStops;
    }

    public void SetTabStops(PageBorderProperties value) {
        this.tabStops = value;
    }

    public ColumnProperties GetListDefs() {
        return this.listDefs;
    }

    public void SetListDefs(ColumnProperties value) {
        this.listDefs = value;
    }

    public VerticalJustificationProperty GetVerticalAlign() {
        return this.verticalAlign;
    }

    public void SetVerticalAlign(VerticalJustificationProperty value) {
        this.verticalAlign = value;
    }

    public BoolFlagValue GetTitlePageFlag() {
        return this.titlePageFlag;
    }

    public void SetTitlePageFlag(BoolFlagValue value) {
        this.titlePageFlag = value;
    }

    /// <summary>
    /// Must run before BuildLinkEntries for the groups to be populated. Each call replaces the
    /// eight group objects with fresh ones, while bidiFlag, rtlGutterFlag, verticalAlign,
    /// titlePageFlag and sectionMark keep earlier values unless a matching sprm appears again.
    /// Every item from records.GetRecords() is cast to SprmEntry without a check.
    /// </summary>
    internal void ReadSections(DocumentSession session, RecordCollection2 records) {
        this.tabStops = new PageBorderProperties();
        this.listDefs = new ColumnProperties();
        this.borderSet = new PageMarginProperties();
        this.columnLayout = new ColumnLayoutBase();
        this.docGrid = new DocGridSettings();
        this.noteProperties = new NoteProperties();
        this.binTable = new BinTableRecord();
        this.pageNumbering = new SectionPageNumbering();
        // Iterates non-generically, so each Current is an object that is cast to SprmEntry below.
        IEnumerator enumerator = records.GetRecords().GetEnumerator();
        while (enumerator.MoveNext()) {
            SprmEntry entry = (SprmEntry)enumerator.Current;
            // Each handler returns true when it consumed the entry, and || stops at the first
            // true. An sprm claimed by several groups therefore lands only in the earliest one in
            // this order, and neither the later handlers nor the switch see it.
            if (this.borderSet.TryParseSprm(entry) ||
                this.listDefs.ApplyProperty(entry) ||
                this.tabStops.ApplyBorderSprm(entry) ||
                this.docGrid.TryReadGridSetting(entry) ||
                this.pageNumbering.TryApplySprm(entry) ||
                this.noteProperties.ApplySprm(entry) ||
                this.columnLayout.ApplyColumnSprm(entry) ||
                this.binTable.ApplyProperty(entry)) {
                continue;
            }
            // Reached only for entries that no group claimed; each case reads just the first
            // operand byte, and codes not listed fall to default and are ignored.
            switch ((SprmOperation)entry.GetSprm().GetCode()) {
            case SprmOperation.sprmSFBiDi:
                // The byte is widened to int, so its value reaches BoolFlagValue unchanged; for
                // example, operand byte 1 becomes BoolFlagValue(1).
                this.bidiFlag = new BoolFlagValue((int)entry.ToBytes()[0]);
                break;
            case SprmOperation.sprmSFRTLGutter:
                this.rtlGutterFlag = new BoolFlagValue((int)entry.ToBytes()[0]);
                break;
            case SprmOperation.sprmSVjc:
                // The operand byte is cast straight to the vertical justification enum, so that
                // enum's numeric values must match the stored codes.
                this.verticalAlign = new VerticalJustificationProperty((VerticalJustificationProperty.WverticalJustificationValue)entry.ToBytes()[0]);
                break;
            case SprmOperation.sprmSFTitlePage:
                this.titlePageFlag = new BoolFlagValue((int)entry.ToBytes()[0]);
                break;
            case SprmOperation.sprmSBkc:
                // The byte codes do not match this class's enum ordinals (Next_page is 0 in the
                // enum but code 2 here), so an explicit mapping is used instead of a cast; for
                // example, byte 3 yields Even_page. Bytes above 4 leave sectionMark as it was.
                switch (entry.ToBytes()[0]) {
                case 0: this.sectionMark = SectionProperties.WsectionMarkValue.Continuous; break;
                case 1: this.sectionMark = SectionProperties.WsectionMarkValue.Next_column; break;
                case 2: this.sectionMark = SectionProperties.WsectionMarkValue.Next_page; break;
                case 3: this.sectionMark = SectionProperties.WsectionMarkValue.Even_page; break;
                case 4: this.sectionMark = SectionProperties.WsectionMarkValue.Odd_page; break;
                }
                break;
            default:
                break;
            }
        }
        // Groups that collected no named entries become null, so BuildLinkEntries and getter
        // callers see absence rather than an empty object; each count is taken while the object is
        // still non-null.
        if (ItemDescriptor4.CountNamedEntries(this.tabStops) == 0) {
            this.tabStops = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.listDefs) == 0) {
            this.listDefs = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.borderSet) == 0) {
            this.borderSet = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.columnLayout) == 0) {
            this.columnLayout = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.docGrid) == 0) {
            this.docGrid = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.noteProperties) == 0) {
            this.noteProperties = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.binTable) == 0) {
            this.binTable = null;
        }
        if (ItemDescriptor4.CountNamedEntries(this.pageNumbering) == 0) {
            this.pageNumbering = null;
        }
    }

    public ItemDescriptor2[] BuildEntries() {
        // Returns a new empty array on each call; the section's data is exposed only through
        // BuildLinkEntries.
        ItemDescriptor2[] entries = new ItemDescriptor2[0];
        return entries;
    }

    public ItemDescriptor4[] BuildLinkEntries() {
        // Builds exactly twenty entries in a fixed order, one per field, whether or not that field
        // is null, so consumers can rely on every name being present even for absent values.
        System.Collections.Generic.List<ItemDescriptor4> entries = new System.Collections.Generic.List<ItemDescriptor4>();
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674255), this.primaryFrame));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674241), this.secondaryFrame));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674267), this.noteProperties));

        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674282), this.secondaryNoteProperties));
        // Unlike the other entries, this one carries what ItemDescriptor2.GetDescriptionText
        // returns for sectionMark rather than the field itself; for a mark that was never read,
        // that is computed from NullValue.
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580698809), ItemDescriptor2.GetDescriptionText(this.sectionMark)));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674298), this.columnLayout));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674191), this.borderSet));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674179), this.binTable));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674192), this.tabStops));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674208), this.lineNumbering));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674224), this.pageNumbering));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674880), this.listDefs));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674901), this.auxiliaryFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674922), this.verticalAlign));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674937), this.secondaryFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674825), this.titlePageFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672751), this.textDirection));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718255), this.bidiFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674847), this.rtlGutterFlag));
        entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580674863), this.docGrid));

        return entries.ToArray();
    }

    /// <summary>
    /// Represents a Section Mark value.
    /// </summary>
    internal enum WsectionMarkValue
    {
        /// <summary>
        /// Next page
        /// </summary>
        [System.ComponentModel.Description( "nextPage")]
        Next_page = 0,
        /// <summary>
        /// Next column
        /// </summary>
        [System.ComponentModel.Description("nextColumn")]
        Next_column,
        /// <summary>
        /// Continuous
        /// </summary>
        [System.ComponentModel.Description("continuous")]
        Continuous,
        /// <summary>
        /// Even page
        /// </summary>
        [System.ComponentModel.Description( "evenPage")]
        Even_page,
        /// <summary>
        /// Odd page
        /// </summary>
        [System.ComponentModel.Description("oddPage")]
        Odd_page,
        /// <summary>
        /// null value
        /// </summary>
        [System.ComponentModel.Description("null value")]
        NullValue
    }
}
