/*
 * Turns a document session's text into a tree of section breaks, tables and paragraphs, then
 * writes page layouts and a page template as nested RtfContainer nodes. BuildContent must run
 * first: it fills rootContainer and its root rule, which BuildLinkEntries, the page-section
 * builders and BuildPageTemplate read. Each item goes either to a ContentSink as it is made or
 * into rootContainer when no sink is given. Page ids are built as prefix + index + suffix, so a
 * header written by BuildSectionHeader and a template from BuildTemplate, both using index 1, name
 * the same sequence id. The smaller types hold a visibility flag, a base whose setters refuse
 * writes, line-numbering entries and a map from predefined actions to names.
 */
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// Builds body content and page-layout output for one document session; rootContainer is replaced
/// on every BuildContent call.
/// </summary>
internal sealed class SectionWriter3 : IResources {
    /// <summary>
    /// Holds the body items (or nothing, in sink mode) plus the root rule read from the last
    /// section records.
    /// </summary>
    private ChildContainer3 rootContainer;
    /// <summary>
    /// When true, BuildLinkEntries hands out the container's own link entries instead of one entry
    /// wrapping it.
    /// </summary>
    private bool forwardChildren;
    /// <summary>
    /// Shared by every instance and every template; starts at 1 and only grows through
    /// NextSequence.
    /// </summary>
    private static int sequence = 1;
    public ChildContainer3 GetRootContainer() {
        return rootContainer;
    }
    public void SetRootContainer(ChildContainer3 value) {
        rootContainer = value;
    }
    public bool GetForwardChildren() {
        return forwardChildren;
    }
    public void SetForwardChildren(bool value) {
        forwardChildren = value;
    }
    /// <summary>
    /// Has no named property entries, so an empty array is returned rather than null.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() {
        return new ItemDescriptor2[0];
    }
    /// <summary>
    /// The forwarding branch dereferences rootContainer, so call this after BuildContent or
    /// SetRootContainer.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() {
        if (forwardChildren) {
            return rootContainer.BuildLinkEntries();
        }
        // Without forwarding, one descriptor points at the whole container, with a fixed label and
        // scope written on it.
        ItemDescriptor4 descriptor = new ItemDescriptor4(StringDecoder2.GetString(1580716306), rootContainer);
        descriptor.WriteLabel(StringDecoder2.GetString(1580716327));
        descriptor.WriteScope(StringDecoder2.GetString(1580716350));
        return new ItemDescriptor4[] { descriptor };
    }
    /// <summary>
    /// Walks character positions from 0 up to the package text length. Each pass handles either one
    /// table, which is consumed whole, or one paragraph; the builder called returns the next
    /// position. Section boundaries are checked before each item. With a sink every item is
    /// streamed; otherwise items are collected in rootContainer.
    /// </summary>
    public void BuildContent(DocumentSession session, ContentSink sink) {
        ParagraphWriter paragraph;
        int position;
        // The run writer and the table builder share the session, and the table builder gets this
        // same run writer for paragraph properties.
        FieldRunWriter runWriter = new FieldRunWriter();
        runWriter.SetStyle(sink);
        runWriter.SetDocument(session);
        long sectionEnd;
        TableLayoutBuilder tableBuilder = new TableLayoutBuilder();
        tableBuilder.SetDocument(session);
        tableBuilder.SetParagraphProps(runWriter);
        // The writer announces itself to the sink before any content, so a consumer sees the owner
        // first.
        if (sink != null) {
            sink.WriteNode(new ItemDescriptor4(StringDecoder2.GetString(1580716514), this));
        }
        // Starts a fresh container, dropping anything from an earlier call.
        rootContainer = new ChildContainer3();
        position = 0;
        // Index 1 makes sectionEnd the start of the second section, which is the end of the first;
        // with starts [0, 120, 300], sectionEnd begins at 120.
        int sectionIndex = 1;
        sectionEnd = session.GetFontWriter().GetSectionStarts()[sectionIndex];
        BreakElement table;
        SectionProperties sectionProperties;
        RecordCollection2 records;
        int itemIndex;
        while (position < session.GetPackage().GetText().Length) {
            // Emits a section-break paragraph once position reaches the current boundary. Only one
            // boundary is handled per pass, and a paragraph or table is still processed in that
            // same pass.
            if (position >= sectionEnd) {
                sectionProperties = new SectionProperties();
                // Section properties come from the record at the last character of the finished
                // section; for sectionEnd 120 that is 119, and a boundary at 0 reads record 0 so
                // the position never goes negative.
                records = session.GetFontWriter().GetSectionRecord(sectionEnd == 0L ? 0L : sectionEnd - 1L);
                sectionProperties.ReadSections(session, records);
                paragraph = new ParagraphWriter();
                paragraph.SetSection(new ParagraphProperties2());
                paragraph.GetSection().SetSectionInfo(new RunProperties2());
                paragraph.GetSection().SetPictureInfo(sectionProperties);
                if (sink != null) {
                    sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716535), paragraph));
                }
                else {
                    rootContainer.AddItem(paragraph);
                }
                // Increments the index and then reads it, so after the first boundary sectionEnd
                // becomes starts[2], or 300 in the example.
                sectionEnd = session.GetFontWriter().GetSectionStarts()[sectionIndex = sectionIndex + 1];
            }
            // Row properties of the paragraph at the current position decide whether a table
            // starts here.
            if (new TableLayoutBuilder.RowProperties(session.GetBodyWriter().GetParagraphAt(position)).IsInTable) {
                table = new BreakElement();
                // The table builder lays out every row of the table and returns the position just
                // after it.
                position = tableBuilder.LayoutTable(table, position, 1u);
                if (sink != null) {
                    sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716431), table));
                }
                else {
                    rootContainer.AddNode(table);
                }
            }
            else {
                paragraph = new ParagraphWriter();
                if (sink != null) {
                    // In sink mode the paragraph is filled before it is sent, so the sink receives
                    // it complete.
                    position = runWriter.ScanSeparators(paragraph, position, false, int.MaxValue);
                    sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716535), paragraph));
                }
                else {
                    // In container mode the paragraph is added before it is filled, so its index
                    // is known if it has to be removed again.
                    itemIndex = rootContainer.AddItem(paragraph);
                    position = runWriter.ScanSeparators(paragraph, position, false, int.MaxValue);
                    // With no parent builder, or with Flow recognition, a paragraph holding just
                    // one run of kind None is dropped. Sink mode never drops paragraphs.
                    if (session.GetParentBuilder() == null || session.GetParentBuilder().GetOptions().GetRecognitionMode() == Aspose.Doc.wordcore.DocRecognitionMode.Flow) {
                        if (paragraph.GetChildren().Count == 1 && paragraph.GetChildren()[0].GetRun() != null && paragraph.GetChildren()[0].GetRun().GetKind() == RunKind.None) {
                            rootContainer.RemoveChildAt(itemIndex);
                        }
                    }
                }
            }
        }
        // After the walk, the root rule is read from the record at the second-to-last section
        // start; with starts [0, 120, 300] that is index 1, giving record 120.
        rootContainer.SetRootRule(new SectionProperties());
        RecordCollection2 lastRecords = session.GetFontWriter().GetSectionRecord(session.GetFontWriter().GetSectionStarts()[session.GetFontWriter().GetSectionStarts().Count - 2]);
        rootContainer.GetRootRule().ReadSections(session, lastRecords);
        // The root rule is the last item sent, and the sink is flushed only after it.
        if (sink != null) {
            sink.WriteContent(new ItemDescriptor4(StringDecoder2.GetString(1580716417), rootContainer.GetRootRule()));
            sink.FlushWriter();
        }
        // A document range is registered only when a parent builder exists and has a range
        // tracker.
        if (session.GetParentBuilder() == null || session.GetParentBuilder().GetRangeTracker() == null) {
            return;
        }
        session.GetParentBuilder().GetRangeTracker().AddRange(new Range(1, 0, Range.RangeKind.Document));
    }
    /// <summary>
    /// Builds three page nodes and one sequence node under parent. All four ids share one prefix
    /// and the index, and each has its own suffix; with index 1 they differ only in that suffix.
    /// </summary>
    private void AddPageSections(RtfContainer parent, StyleCatalog2 catalog, int index) {
        string firstId = StringDecoder2.GetString(1580716436) + index.ToString() + StringDecoder2.GetString(1580716458);
        string secondId = StringDecoder2.GetString(1580716436) + index.ToString() + StringDecoder2.GetString(1580716468);
        string thirdId = StringDecoder2.GetString(1580716436) + index.ToString() + StringDecoder2.GetString(1580716100);
        string sequenceId = StringDecoder2.GetString(1580716436) + index.ToString() + StringDecoder2.GetString(1580716119);
        // Only the first page gets a tab name; the other two pass an empty string. Each page gets
        // two region values, and BuildPageTemplate declares styles under those same names.
        AddPageSection(parent, catalog, firstId, StringDecoder2.GetString(1580726392), StringDecoder2.GetString(1580716262), StringDecoder2.GetString(1580716878));
        AddPageSection(parent, catalog, secondId, string.Empty, StringDecoder2.GetString(1580716918), StringDecoder2.GetString(1580716828));
        AddPageSection(parent, catalog, thirdId, string.Empty, StringDecoder2.GetString(1580716842), StringDecoder2.GetString(1580716851));
        RtfContainer sequenceNode = new RtfContainer(StringDecoder2.GetString(1580717016));
        parent.AddHost(sequenceNode);
        sequenceNode.AddItem(new TextDefaults(StringDecoder2.GetString(1580716034), sequenceId));
        // Reads the root rule that BuildContent set, so this needs BuildContent to have run.
        SectionProperties section = rootContainer.GetRootRule();
        // The first-page reference is added only when the title-page flag exists and is true.
        // Without it the sequence has just the two conditional references.
        if (section.GetTitlePageFlag() != null && section.GetTitlePageFlag().GetValue()) {
            RtfContainer titleReference = new RtfContainer(StringDecoder2.GetString(1580717053));
            titleReference.AddItem(new TextDefaults(StringDecoder2.GetString(1580716958), firstId));
            sequenceNode.AddHost(titleReference);
        }
        RtfContainer references = new RtfContainer(StringDecoder2.GetString(1580716967));
        sequenceNode.AddHost(references);
        // Each reference pairs a fixed condition value with one page id: the second page id first,
        // then the third.
        RtfContainer reference = new RtfContainer(StringDecoder2.GetString(1580716633));
        reference.AddItem(new TextDefaults(StringDecoder2.GetString(1580716657), StringDecoder2.GetString(1580716547)));
        reference.AddItem(new TextDefaults(StringDecoder2.GetString(1580716958), secondId));
        references.AddHost(reference);
        reference = new RtfContainer(StringDecoder2.GetString(1580716633));
        reference.AddItem(new TextDefaults(StringDecoder2.GetString(1580716657), StringDecoder2.GetString(1580716565)));
        reference.AddItem(new TextDefaults(StringDecoder2.GetString(1580716958), thirdId));
        references.AddHost(reference);
    }
    /// <summary>
    /// Writes one page node with its id, then the layout parts that the root rule has. Each part is
    /// skipped when it is null.
    /// </summary>
    private void AddPageSection(RtfContainer parent, StyleCatalog2 catalog, string id, string tabName, string firstValue, string secondValue) {
        SectionProperties section = rootContainer.GetRootRule();
        RtfContainer page = new RtfContainer(StringDecoder2.GetString(1580716155));
        parent.AddHost(page);
        page.AddItem(new TextDefaults(StringDecoder2.GetString(1580716034), id));
        // Column layout is written straight onto the page, before the layout child is created.
        if (section.GetColumnLayout() != null) {
            section.GetColumnLayout().Write(page, catalog);
        }
        // The border set is written up to four times under different names: onto the page, the
        // layout child and both regions.
        if (section.GetBorderSet() != null) {
            section.GetBorderSet().Write(page, catalog, StringDecoder2.GetString(1580716076), section);
        }
        RtfContainer layout = new RtfContainer(StringDecoder2.GetString(1580716094));
        page.AddHost(layout);
        if (section.GetBorderSet() != null) {
            section.GetBorderSet().Write(layout, catalog, StringDecoder2.GetString(1580716094), section);
        }
        if (section.GetTabStops() != null) {
            section.GetTabStops().Write(layout, catalog, tabName);
        }
        if (section.GetListDefs() != null) {
            section.GetListDefs().Write(layout, catalog);
        }
        if (section.GetVerticalAlign() != null) {
            section.GetVerticalAlign().Write(layout, catalog);
        }
        // Both regions share one attribute pair; the second region gets one more attribute.
        RtfContainer firstRegion = new RtfContainer(StringDecoder2.GetString(1580716232));
        page.AddHost(firstRegion);
        firstRegion.AddItem(new TextDefaults(StringDecoder2.GetString(1580716244), firstValue));
        firstRegion.AddItem(new TextDefaults(StringDecoder2.GetString(1580716174), StringDecoder2.GetString(1580716189)));
        if (section.GetBorderSet() != null) {
            section.GetBorderSet().Write(firstRegion, catalog, StringDecoder2.GetString(1580716182), section);
        }
        RtfContainer secondRegion = new RtfContainer(StringDecoder2.GetString(1580716221));
        page.AddHost(secondRegion);
        secondRegion.AddItem(new TextDefaults(StringDecoder2.GetString(1580716244), secondValue));
        secondRegion.AddItem(new TextDefaults(StringDecoder2.GetString(1580716174), StringDecoder2.GetString(1580716189)));
        secondRegion.AddItem(new TextDefaults(StringDecoder2.GetString(1580716886), StringDecoder2.GetString(1580716898)));
        if (section.GetBorderSet() != null) {
            section.GetBorderSet().Write(secondRegion, catalog, StringDecoder2.GetString(1580716182), section);
        }
    }
    /// <summary>
    /// Always uses index 1, which matches BuildTemplate.
    /// </summary>
    private void AddDefaultPageSections(RtfContainer parent, StyleCatalog2 catalog) {
        AddPageSections(parent, catalog, 1);
    }
    /// <summary>
    /// Fixing the index at 1 makes the template's sequence reference equal the id that
    /// BuildSectionHeader writes.
    /// </summary>
    internal void BuildTemplate(RtfContainer parent, StyleCatalog2 catalog, DocumentSource source) {
        BuildPageTemplate(parent, catalog, 1, source);
    }
    /// <summary>
    /// Returns the current value and then increments it; the first call returns 1 and the next
    /// returns 2. The counter is shared by every instance.
    /// </summary>
    internal static int NextSequence() {
        int current = sequence;
        sequence = current + 1;
        return current;
    }
    /// <summary>
    /// Writes one template node: a reference to the sequence id, a unique number from NextSequence,
    /// style entries, a settings group and the body. The body comes from the rootContainer of the
    /// writer returned by source.GetLogger().
    /// </summary>
    private void BuildPageTemplate(RtfContainer parent, StyleCatalog2 catalog, int index, DocumentSource source) {
        string sequenceId = StringDecoder2.GetString(1580716436) + index.ToString() + StringDecoder2.GetString(1580716119);
        RtfContainer template = new RtfContainer(StringDecoder2.GetString(1580716590));
        parent.AddHost(template);
        template.AddItem(new TextDefaults(StringDecoder2.GetString(1580716958), sequenceId));
        string sequenceKey = StringDecoder2.GetString(1580718051);
        // Each template gets a new number, so two templates built in one run never share one.
        int number = NextSequence();
        template.AddItem(new TextDefaults(sequenceKey, number.ToString()));
        template.AddItem(new TextDefaults(StringDecoder2.GetString(1580716602), StringDecoder2.GetString(1580726572)));
        // The first four entries map a region name to a style of the same name.
        AddStyleEntry(template, StringDecoder2.GetString(1580716262), StringDecoder2.GetString(1580716262));
        AddStyleEntry(template, StringDecoder2.GetString(1580716878), StringDecoder2.GetString(1580716878));
        AddStyleEntry(template, StringDecoder2.GetString(1580716918), StringDecoder2.GetString(1580716918));
        AddStyleEntry(template, StringDecoder2.GetString(1580716828), StringDecoder2.GetString(1580716828));
        // The third page's two region names reuse the second page's styles.
        AddStyleEntry(template, StringDecoder2.GetString(1580716842), StringDecoder2.GetString(1580716918));
        AddStyleEntry(template, StringDecoder2.GetString(1580716851), StringDecoder2.GetString(1580716828));
        // This entry uses the same node name as the style entries but carries a settings group
        // instead of a style.
        RtfContainer entry = new RtfContainer(StringDecoder2.GetString(1580716182));
        entry.AddItem(new TextDefaults(StringDecoder2.GetString(1580716745), StringDecoder2.GetString(1580719442)));
        template.AddHost(entry);
        RtfContainer group = new RtfContainer(StringDecoder2.GetString(1580696413));
        entry.AddHost(group);
        RtfContainer settings = new RtfContainer(StringDecoder2.GetString(1580719473));
        group.AddHost(settings);
        settings.AddItem(new TextDefaults(StringDecoder2.GetString(1580719364), StringDecoder2.GetString(1580719379)));
        settings.AddItem(new TextDefaults(StringDecoder2.GetString(1580719396), StringDecoder2.GetString(1580719411)));
        settings.AddItem(new TextDefaults(StringDecoder2.GetString(1580719559), StringDecoder2.GetString(1580719571)));
        settings.AddItem(new TextDefaults(StringDecoder2.GetString(1580719591), StringDecoder2.GetString(1580722376)));
        settings.AddItem(new TextDefaults(StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580719606)));
        // The body node is attached to the template before it is filled by the source's content
        // report.
        RtfContainer body = new RtfContainer(StringDecoder2.GetString(1580719499));
        body.AddItem(new TextDefaults(StringDecoder2.GetString(1580716745), StringDecoder2.GetString(1580719516)));
        template.AddHost(body);
        // Reading the private field through GetLogger() compiles only because that call returns
        // this same class.
        BuildChildReport(body, catalog, source.GetLogger().rootContainer, 0, source);
    }
    /// <summary>
    /// Adds one named entry holding a style node: a style name and two fixed attribute pairs.
    /// </summary>
    private static void AddStyleEntry(RtfContainer template, string name, string styleName) {
        RtfContainer entry = new RtfContainer(StringDecoder2.GetString(1580716182));
        entry.AddItem(new TextDefaults(StringDecoder2.GetString(1580716745), name));
        template.AddHost(entry);
        RtfContainer style = new RtfContainer(StringDecoder2.GetString(1580716761));
        style.AddItem(new TextDefaults(StringDecoder2.GetString(1580716775), styleName));
        style.AddItem(new TextDefaults(StringDecoder2.GetString(1580716681), StringDecoder2.GetString(1580716689)));
        style.AddItem(new TextDefaults(StringDecoder2.GetString(1580716721), StringDecoder2.GetString(1580719449)));
        entry.AddHost(style);
    }
    /// <summary>
    /// The level argument is not read; the container writes its own report into target.
    /// </summary>
    private static void BuildChildReport(RtfContainer target, StyleCatalog2 catalog, ChildContainer3 container, int level, DocumentSource source) {
        container.BuildReport(target, catalog, source);
    }
    /// <summary>
    /// Wraps the default page sections in one header node under parent.
    /// </summary>
    internal void BuildSectionHeader(RtfContainer parent, StyleCatalog2 catalog) {
        RtfContainer header = new RtfContainer(StringDecoder2.GetString(1580719530));
        parent.AddHost(header);
        AddDefaultPageSections(header, catalog);
    }
}
/// <summary>
/// A mutable on/off flag that starts as visible.
/// </summary>
internal sealed class VisibilityFlag {
    private bool visible = true;
    public VisibilityFlag() {
    }
    public bool GetVisible() {
        return visible;
    }
    public void SetVisible(bool value) {
        visible = value;
    }
}
/// <summary>
/// A base with null-returning getters and setters that throw NotSupportedException. A subclass must
/// override a setter before a write can succeed. GetTag has no setter.
/// </summary>
internal class PlaceholderBase {
    internal virtual object GetState() {
        return null;
    }
    internal virtual void SetState(object value) {
        throw new System.NotSupportedException(StringDecoder2.GetString(1580708056));
    }
    internal virtual object GetOwner() {
        return null;
    }
    internal virtual void SetOwner(object value) {
        throw new System.NotSupportedException(StringDecoder2.GetString(1580708056));
    }
    internal virtual object GetKey() {
        return null;
    }
    internal virtual void SetKey(object value) {
        throw new System.NotSupportedException(StringDecoder2.GetString(1580708056));
    }
    internal virtual object GetTag() {
        return null;
    }
}
/// <summary>
/// Line-numbering settings shown as four named entries and no link entries.
/// </summary>
internal sealed class LineNumberSettings : IResources {
    private CounterValue2 countBy;
    private CounterValue2 start;
    private ScoreValue distance;
    /// <summary>
    /// The restart mode starts at NullValue, meaning unset, and not at New_page.
    /// </summary>
    private LineNumberSettings.WlineNumberRestartValue restart = LineNumberSettings.WlineNumberRestartValue.NullValue;
    public LineNumberSettings() {
    }
    /// <summary>
    /// Always returns four entries in a fixed order, even when countBy, start or distance are null.
    /// The restart mode is turned into its Description text, so Continuous becomes "continuous".
    /// </summary>
    public ItemDescriptor2[] BuildEntries() {
        System.Collections.Generic.List<ItemDescriptor2> entries = new System.Collections.Generic.List<ItemDescriptor2>();
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718611), countBy));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718625), start));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718645), distance));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718794), ItemDescriptor2.GetDescriptionText<LineNumberSettings.WlineNumberRestartValue>(restart)));
        return entries.ToArray();
    }
    /// <summary>
    /// Has no linked children, so it returns an empty array.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() {
        return new ItemDescriptor4[0];
    }
    /// <summary>
    /// The Description attributes give the text that BuildEntries emits for each mode.
    /// </summary>
    internal enum WlineNumberRestartValue : int {
        [Description("newPage")]
        New_page = 0,
        [Description("newSection")]
        New_section = 1,
        [Description("continuous")]
        Continuous = 2,
        [Description("null value")]
        NullValue = 3
    }
}
/// <summary>
/// Maps each predefined action to a fixed name string.
/// </summary>
internal sealed class PredefinedActionNames {
    /// <summary>
    /// Some actions share one name: File_Print, PageImages_PrintPages and Print all return the same
    /// string.
    /// </summary>
    public static string GetActionName(DraneZo.Annotations.PredefinedAction action) {
        switch (action) {
            case DraneZo.Annotations.PredefinedAction.Bookmarks_ExpanCurrentBookmark:
                return StringDecoder2.GetString(1581208151);
            case DraneZo.Annotations.PredefinedAction.Bookmarks_HightlightCurrentBookmark:
                return StringDecoder2.GetString(1581208185);
            case DraneZo.Annotations.PredefinedAction.Document_AttachFile:
                return StringDecoder2.GetString(1581208066);
            case DraneZo.Annotations.PredefinedAction.Document_CropPages:
                return StringDecoder2.GetString(1581208106);
            case DraneZo.Annotations.PredefinedAction.Document_DeletePages:
                return StringDecoder2.GetString(1581208122);
            case DraneZo.Annotations.PredefinedAction.Document_ExtractPages:
                return StringDecoder2.GetString(1581208260);
            case DraneZo.Annotations.PredefinedAction.Document_InsertPages:
                return StringDecoder2.GetString(1581208273);
            case DraneZo.Annotations.PredefinedAction.Document_ReplacePages:
                return StringDecoder2.GetString(1581208291);
            case DraneZo.Annotations.PredefinedAction.Document_RotatePages:
                return StringDecoder2.GetString(1581208204);
            case DraneZo.Annotations.PredefinedAction.Edit_CheckSpelling_InComFieldEdit:
                return StringDecoder2.GetString(1581208222);
            case DraneZo.Annotations.PredefinedAction.Edit_Find:
                return StringDecoder2.GetString(1581208254);
            case DraneZo.Annotations.PredefinedAction.Edit_Preferences:
                return StringDecoder2.GetString(1581208243);
            case DraneZo.Annotations.PredefinedAction.Edit_Search:
                return StringDecoder2.GetString(1581210972);
            case DraneZo.Annotations.PredefinedAction.File_AttachToEmail:
                return StringDecoder2.GetString(1581210991);
            case DraneZo.Annotations.PredefinedAction.File_Close:
                return StringDecoder2.GetString(1581210995);
            case DraneZo.Annotations.PredefinedAction.File_CreatePDF_FromScanner:
                return StringDecoder2.GetString(1581210887);
            case DraneZo.Annotations.PredefinedAction.File_CreatePDF_FromWebPage:
                return StringDecoder2.GetString(1581210904);
            case DraneZo.Annotations.PredefinedAction.File_Exit:
                return StringDecoder2.GetString(1581210919);
            case DraneZo.Annotations.PredefinedAction.File_Organizer_OpenOrganizer:
                return StringDecoder2.GetString(1581210936);
            case DraneZo.Annotations.PredefinedAction.File_Print:
                return StringDecoder2.GetString(1581219389);
            case DraneZo.Annotations.PredefinedAction.File_Properties:
                return StringDecoder2.GetString(1581211076);
            case DraneZo.Annotations.PredefinedAction.File_SaveAs:
                return StringDecoder2.GetString(1581211094);
            case DraneZo.Annotations.PredefinedAction.FirstPage:
                return StringDecoder2.GetString(1580290926);
            case DraneZo.Annotations.PredefinedAction.LastPage:
                return StringDecoder2.GetString(1580290942);
            case DraneZo.Annotations.PredefinedAction.Miscellaneous_ZoomIn:
                return StringDecoder2.GetString(1581211109);
            case DraneZo.Annotations.PredefinedAction.Miscellaneous_ZoomOut:
                return StringDecoder2.GetString(1581211124);
            case DraneZo.Annotations.PredefinedAction.NextPage:
                return StringDecoder2.GetString(1580290888);
            case DraneZo.Annotations.PredefinedAction.PageImages_PrintPages:
                return StringDecoder2.GetString(1581219389);
            case DraneZo.Annotations.PredefinedAction.PrevPage:
                return StringDecoder2.GetString(1580290905);
            case DraneZo.Annotations.PredefinedAction.PrintDialog:
                return StringDecoder2.GetString(1581211014);
            case DraneZo.Annotations.PredefinedAction.Print:
                return StringDecoder2.GetString(1581219389);
            case DraneZo.Annotations.PredefinedAction.View_GoTo_NextView:
                return StringDecoder2.GetString(1581211024);
            case DraneZo.Annotations.PredefinedAction.View_GoTo_Page:
                return StringDecoder2.GetString(1581211040);
            case DraneZo.Annotations.PredefinedAction.View_GoTo_PreDocument:
                return StringDecoder2.GetString(1581211057);
            case DraneZo.Annotations.PredefinedAction.View_GoTo_PreView:
                return StringDecoder2.GetString(1580290831);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Articles:
                return StringDecoder2.GetString(1581210689);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Attachments:
                return StringDecoder2.GetString(1581210734);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Boomarks:
                return StringDecoder2.GetString(1581210637);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Comments:
                return StringDecoder2.GetString(1581210645);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Fields:
                return StringDecoder2.GetString(1581210686);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Layers:
                return StringDecoder2.GetString(1581210821);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_ModelTree:
                return StringDecoder2.GetString(1581210835);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Pages:
                return StringDecoder2.GetString(1581210875);
            case DraneZo.Annotations.PredefinedAction.View_NavigationPanels_Signatures:
                return StringDecoder2.GetString(1581210754);
            case DraneZo.Annotations.PredefinedAction.View_PageDisplay_SinglePage:
                return StringDecoder2.GetString(1581210789);
            case DraneZo.Annotations.PredefinedAction.View_PageDisplay_SinglePageContinuous:
                return StringDecoder2.GetString(1581210804);
            case DraneZo.Annotations.PredefinedAction.View_PageDisplay_TwoUp:
                return StringDecoder2.GetString(1581211460);
            case DraneZo.Annotations.PredefinedAction.View_PageDisplay_TwoUpContinuous:
                return StringDecoder2.GetString(1581211477);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_AdvanceEditing:
                return StringDecoder2.GetString(1581211492);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_CommentMarkup:
                return StringDecoder2.GetString(1581211403);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Edit:
                return StringDecoder2.GetString(1581211435);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_File:
                return StringDecoder2.GetString(1581211597);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Find:
                return StringDecoder2.GetString(1581211607);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Forms:
                return StringDecoder2.GetString(1581211641);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Measuring:
                return StringDecoder2.GetString(1581211522);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_ObjectData:
                return StringDecoder2.GetString(1581211555);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_PageDisplay:
                return StringDecoder2.GetString(1581211205);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_PageNavigation:
                return StringDecoder2.GetString(1581211236);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_PrintProduction:
                return StringDecoder2.GetString(1581211140);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_PropertiesBar:
                return StringDecoder2.GetString(1581211171);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Redaction:
                return StringDecoder2.GetString(1581211337);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_SelectZoom:
                return StringDecoder2.GetString(1581211374);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Tasks:
                return StringDecoder2.GetString(1581211278);
            case DraneZo.Annotations.PredefinedAction.View_Toolbars_Typewriter:
                return StringDecoder2.GetString(1581211283);
            case DraneZo.Annotations.PredefinedAction.View_Zoom_ActualSize:
                return StringDecoder2.GetString(1581211315);
            case DraneZo.Annotations.PredefinedAction.View_Zoom_FitHeight:
                return StringDecoder2.GetString(1581209922);
            case DraneZo.Annotations.PredefinedAction.View_Zoom_FitPage:
                return StringDecoder2.GetString(1581209938);
            case DraneZo.Annotations.PredefinedAction.View_Zoom_FitVisible:
                return StringDecoder2.GetString(1581209952);
            case DraneZo.Annotations.PredefinedAction.View_Zoom_FitWidth:
                return StringDecoder2.GetString(1581209971);
            case DraneZo.Annotations.PredefinedAction.View_Zoom_ZoomTo:
                return StringDecoder2.GetString(1581209856);
            case DraneZo.Annotations.PredefinedAction.Window_FullScreenMode:
                return StringDecoder2.GetString(1581209879);
        }
        // Any action value without a case, including an undefined enum value, ends here and throws
        // NotSupportedException.
        throw new System.NotSupportedException(StringDecoder2.GetString(1581209894));
    }
}
