/*
 * Holds several independent adapters: a byte sink over a memory buffer with member access keyed by
 * numeric id, a parameter set that pushes image-conversion settings into layout state, inline
 * layout rules that emit alternating quotation marks and decide whitespace between siblings, and a
 * reader that turns an absorbed PDF table into a cell grid of styled text runs. The reader has the
 * longest path: BuildCellGrid first caches marked regions per page, then fills each cell through
 * FillCell, which splits fragments into visual lines with SplitIntoLines. The rest are small
 * descriptors for colours, resources, attribute matching and value formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;

/// <summary>
/// Writes bytes into the MemoryBuffer held in Sink and exposes Sink and a few members to a dynamic
/// member protocol keyed by integer ids.
/// </summary>
internal sealed class StreamBridge : OutputStreamBase {
    /// <summary>
    /// Public and replaceable through SetMember, so writes always go to whatever buffer is current
    /// at call time.
    /// </summary>
    public MemoryBuffer Sink;

    public StreamBridge() {
        // Sink is created here, before any write, so WriteByte and Write never see a null Sink
        // unless SetMember later stores one.
        InitializeBuffer(this);
    }

    protected static void InitializeBuffer(StreamBridge target) {
        target.Sink = new MemoryBuffer();
    }

    public override void WriteByte(int value) {
        // Only the low 8 bits of value are kept by the cast; for example 0x1FF is written as 0xFF.
        Sink.Stream.WriteByte((byte)value);
    }

    public override int Write(Axis buffer, int offset, int count) {
        MemoryBuffer sink = Sink;
        // Rejects ranges that fall outside buffer; with a 10-element buffer, offset 4 and count 6
        // pass, while offset 4 and count 7 throw.
        if (offset < 0 || count < 0 || offset + count > buffer.Length) {
            throw (Exception)ErrorFactory.CreateException(ErrorMessages.OutOfRange);
        }
        sink.Stream.Write(buffer.Data, offset, count);
        // Reports the full count as written, since the stream write either copies the whole range
        // or throws.
        return count;
    }

    public Axis GetBuffer() {
        return Sink.GetBuffer();
    }

    public override object SetMember(string name, int id, object value, bool strict) {
        // This id is the same one GetMember returns Sink for, so the pair reads and replaces the
        // buffer field; other ids fall through to the base class.
        if (id == 98) {
            Sink = (MemoryBuffer)value;
            return value;
        }
        return base.SetMember(name, id, value, strict);
    }

    public override object GetMember(string name, int id, bool isStatic, bool throwIfMissing, bool strict) {
        switch (id) {
        case 98:
            return Sink;
        // The next three ids return a MemberProxy that binds this instance, the looked-up member
        // name and the id, so a later call can route back through InvokeMember.
        case 493819893:
            return new MemberProxy(this, StringTable.GetString(-1694972520), 493819893);
        case 1238832007:
            return new MemberProxy(this, StringTable.GetString(-1694973608), 1238832007);
        case 1381630732:
            return new MemberProxy(this, StringTable.GetString(-1694972420), 1381630732);
        default:
            return base.GetMember(name, id, isStatic, throwIfMissing, strict);
        }
    }

    public override object InvokeMember(string name, int id, object[] args) {
        // The first proxied id is answered directly with GetBuffer; the other two are dispatched
        // by name through RuntimeHelper.
        if (id == 493819893) {
            return GetBuffer();
        }
        if (id == 1238832007 || id == 1381630732) {
            return RuntimeHelper.InvokeByName(this, name, args);
        }
        return base.InvokeMember(name, id, args);
    }

    public override void CollectMemberNames(ItemList<string> names) {
        // Adds this class's own name entry before the base names, so it comes first in the
        // collected list.
        names.Add(StringTable.GetString(-1695776446));
        base.CollectMemberNames(names);
    }
}

/// <summary>
/// Collects five printer-command parameters and, once all are present, applies them to the current
/// document model and page settings.
/// </summary>
internal sealed class ImageConversionSettings : CommandParameterSet {
    private CommandParameter colorMapping;
    private CommandParameter colorDepth;
    private CommandParameter sourceWidth;
    private CommandParameter sourceHeight;
    private CommandParameter destinationSize;

    public override void ApplyParameters(ILayoutState state) {
        // Nothing is applied unless every one of the five parameters has been assigned; a partial
        // set leaves state untouched.
        if (colorMapping != null && colorDepth != null && sourceWidth != null && sourceHeight != null && destinationSize != null) {
            IDocumentModel model = ((IScanner)state).GetCurrent();
            int mapping = CommandParameterSet.ReadInt(colorMapping);
            model.SetGradient(ColorMappingConverter.FromValue(mapping));
            int depth = CommandParameterSet.ReadInt(colorDepth);
            // Only depths 0, 1 and 2 are cast to ColorDepthMode; for example 3 or -1 is silently
            // skipped while the other settings are still applied.
            if (depth >= 0) {
                if (depth <= 2) {
                    model.SetPattern((ColorDepthMode)depth);
                }
            }
            int width = CommandParameterSet.ReadInt(sourceWidth);
            state.GetPageSettings().SetSourceWidth(width);
            int height = CommandParameterSet.ReadInt(sourceHeight);
            state.GetPageSettings().SetSourceHeight(height);
            // The destination size is read as a float array whose first element becomes the width
            // and second the height, so it needs at least two values.
            float[] size = CommandParameterSet.ReadFloats(destinationSize);
            state.GetPageSettings().SetDestinationWidth(size[0]);
            state.GetPageSettings().SetDestinationHeight(size[1]);
            state.SetMaxLength(0);
        }
    }

    public override string FilterName() {
        return CommandParameterSet.GetFilterName(176);
    }

    /// <summary>
    /// Writes the five parameters in a fixed order and then the command code that FilterName also
    /// looks up; a null parameter is passed through to WriteParameter as is.
    /// </summary>
    public override void SaveParameters(CommandWriter writer) {
        CommandParameterSet.WriteParameter(colorMapping, writer);
        CommandParameterSet.WriteParameter(colorDepth, writer);
        CommandParameterSet.WriteParameter(sourceWidth, writer);
        CommandParameterSet.WriteParameter(sourceHeight, writer);
        CommandParameterSet.WriteParameter(destinationSize, writer);
        writer.WriteCommand(176);
    }

    /// <summary>
    /// Routes a parameter to its field by its command; a parameter with any other command is
    /// ignored, and a repeated command replaces the earlier one.
    /// </summary>
    protected internal override void AssignParameter(CommandParameter parameter) {
        if (parameter.GetCommand() == PrinterCommand.ColorMapping) {
            colorMapping = parameter;
            return;
        }
        if (parameter.GetCommand() == PrinterCommand.ColorDepth) {
            colorDepth = parameter;
            return;
        }
        if (parameter.GetCommand() == PrinterCommand.SourceWidth) {
            sourceWidth = parameter;
            return;
        }
        if (parameter.GetCommand() == PrinterCommand.SourceHeight) {
            sourceHeight = parameter;
            return;
        }
        if (parameter.GetCommand() == PrinterCommand.DestinationSize) {
            destinationSize = parameter;
        }
    }

    public CommandParameter GetColorMapping() {
        return colorMapping;
    }

    public void SetColorMapping(CommandParameter value) {
        colorMapping = value;
    }

    public CommandParameter GetColorDepth() {
        return colorDepth;
    }

    public void SetColorDepth(CommandParameter value) {
        colorDepth = value;
    }

    public CommandParameter GetSourceWidth() {
        return sourceWidth;
    }

    public void SetSourceWidth(CommandParameter value) {
        sourceWidth = value;
    }

    public CommandParameter GetSourceHeight() {
        return sourceHeight;
    }

    public void SetSourceHeight(CommandParameter value) {
        sourceHeight = value;
    }

    public CommandParameter GetDestinationSize() {
        return destinationSize;
    }

    public void SetDestinationSize(CommandParameter value) {
        destinationSize = value;
    }
}

/// <summary>
/// Derives the gradient's start and end colours from the first and last colour stop.
/// </summary>
internal sealed class GradientFillBrush : GradientBrushBase {
    protected override System.Drawing.Color GetStartColor() {
        // Needs at least one stop; with a single stop the start and end colours are the same.
        return GetStops()[0].GetColor();
    }

    protected override System.Drawing.Color GetEndColor() {
        List<IColorStyle> stops = GetStops();
        return stops[stops.Count - 1].GetColor();
    }

    protected override void SetStartOffset(float offset) {
        ApplyStartOffset(offset);
    }

    protected override void SetEndOffset(float offset) {
        ApplyEndOffset(offset);
    }
}

/// <summary>
/// Inline container rules that write an opening and closing quotation mark around a node and decide
/// how whitespace next to it is kept or collapsed.
/// </summary>
internal sealed class LineBreakRules : LayoutRules {
    public override bool IsContainer() {
        return true;
    }

    public override NodeKind GetNodeKind() {
        return NodeKind.Inline;
    }

    public override NodeFlags GetNodeFlags() {
        return NodeFlags.Quotation;
    }

    public override bool OpenNode(IElement element, LayoutContext context) {
        // In Preserve mode a parent flagged AlternatesQuotes sets this node's alternate to the
        // opposite of the inherited one; otherwise a nested node (depth above 0) flips the current
        // alternate, so levels switch between the two marks.
        if (context.GetStyle().GetWhiteSpace() == WhiteSpaceMode.Preserve && context.GetParent() != null && (context.GetParent().GetRules().GetNodeFlags() & NodeFlags.AlternatesQuotes) == NodeFlags.AlternatesQuotes) {
            context.SetAlternate(!context.GetInheritedAlternate());
        } else if (context.GetStyle().GetWhiteSpace() == WhiteSpaceMode.Preserve && context.GetDepth() > 0) {
            context.SetAlternate(!context.GetAlternate());
        }
        // Depth is raised after the alternate is chosen, so the outermost node sees depth 0 and
        // keeps its starting mark; CloseNode lowers it again.
        context.SetDepth(context.GetDepth() + 1);
        context.SetState(NodeState.Open);
        TextWriterBase writer = context.GetWriter();
        // The alternate flag picks one of two mark strings; CloseNode uses the same test, so a
        // node closes with the mark it opened with.
        string mark = context.GetAlternate() ? StringTable.GetString(-1695776700) : StringTable.GetString(-1695771669);
        writer.WriteText(context, mark);
        return false;
    }

    public override bool CloseNode(IElement element, LayoutContext context) {
        // The closing mark is written inside a pushed StyleScope that is popped right after, so
        // the style change covers only that mark.
        context.GetWriter().PushStyle(new StyleScope(1));
        context.GetWriter().WriteText(context, context.GetAlternate() ? StringTable.GetString(-1695776700) : StringTable.GetString(-1695771669));
        context.GetWriter().PopStyle();
        context.Finish();
        context.SetDepth(context.GetDepth() - 1);
        return false;
    }

    /// <summary>
    /// Checks the previous sibling in order: a space-sensitive previous node in Preserve mode
    /// collapses only if this node's text starts with a space; a NoLeadingSpace previous node
    /// always collapses; a container previous node collapses unless this is Preserve mode and it is
    /// not block level.
    /// </summary>
    public override SpaceAction ResolveLeadingSpace(LayoutContext context) {
        if (context.GetPrevious() != null && (context.GetPrevious().GetRules().GetNodeFlags() & NodeFlags.SpaceSensitive) == NodeFlags.SpaceSensitive && context.GetStyle().GetWhiteSpace() == WhiteSpaceMode.Preserve) {
            string text = context.GetNode().TextContent;
            // Empty text cannot start with a space, so the check moves on to the later rules
            // instead of collapsing.
            if (text.Length != 0) {
                if (CharClassifier.IsSpace(text[0])) {
                    return SpaceAction.Collapse;
                }
            }
        }
        if (context.GetPrevious() != null && (context.GetPrevious().GetRules().GetNodeFlags() & NodeFlags.NoLeadingSpace) == NodeFlags.NoLeadingSpace) {
            return SpaceAction.Collapse;
        }
        if (context.GetPrevious() != null && context.GetPrevious().GetRules().IsContainer()) {
            if (context.GetStyle().GetWhiteSpace() != WhiteSpaceMode.Preserve || (context.GetPrevious().GetRules().GetNodeFlags() & NodeFlags.BlockLevel) == NodeFlags.BlockLevel) {
                return SpaceAction.Collapse;
            }
        }
        return SpaceAction.Keep;
    }

    public override SpaceAction ResolveTrailingSpace(LayoutContext context, LayoutContext sibling) {
        // When this node is space sensitive and preserving, the space is kept unless the sibling's
        // text ends in a space; empty sibling text also keeps it.
        if ((context.GetRules().GetNodeFlags() & NodeFlags.SpaceSensitive) == NodeFlags.SpaceSensitive && context.GetStyle().GetWhiteSpace() == WhiteSpaceMode.Preserve) {
            string text = sibling.GetNode().TextContent;
            if (text.Length == 0 || !CharClassifier.IsSpace(text[text.Length - 1])) {
                return SpaceAction.Keep;
            }
        }
        // Reached when the first rule did not return; as this class reports itself as a container,
        // its own rules always collapse here.
        if (context.GetRules().IsContainer()) {
            return SpaceAction.Collapse;
        }
        return SpaceAction.Keep;
    }

    public override SpaceAction ResolveBeforeSpace(LayoutContext context, LayoutContext sibling) {
        // Space before or after this node survives only when the sibling is space sensitive and
        // this node's style preserves whitespace; every other case collapses.
        if ((sibling.GetRules().GetNodeFlags() & NodeFlags.SpaceSensitive) == NodeFlags.SpaceSensitive && context.GetStyle().GetWhiteSpace() == WhiteSpaceMode.Preserve) {
            return SpaceAction.Keep;
        }
        return SpaceAction.Collapse;
    }

    public override SpaceAction ResolveAfterSpace(LayoutContext context, LayoutContext sibling) {
        if ((sibling.GetRules().GetNodeFlags() & NodeFlags.SpaceSensitive) == NodeFlags.SpaceSensitive && context.GetStyle().GetWhiteSpace() == WhiteSpaceMode.Preserve) {
            return SpaceAction.Keep;
        }
        return SpaceAction.Collapse;
    }
}

/// <summary>
/// Matches element nodes whose named attribute equals a fixed value.
/// </summary>
internal sealed class AttributeValueFilter : NodeFilter<LayoutContext> {
    private readonly string attributeName;
    private readonly string attributeValue;

    public AttributeValueFilter(string name, string value) {
        attributeName = name;
        attributeValue = value;
    }

    public override bool Matches(LayoutContext context) {
        // Node type 1 is the DOM element type; text and other node kinds never match.
        if (context.GetNode().NodeType == 1) {
            string value = ((IElement)context.GetNode()).GetAttribute(attributeName);
            if (value == null) {
                return false;
            }
            // The comparison is ordinal and case sensitive; a missing attribute returns false
            // before reaching it.
            return string.Equals(value, attributeValue);
        }
        return false;
    }
}

/// <summary>
/// Shared stateless instance that hands normalization straight to TextUtils.Normalize.
/// </summary>
internal sealed class TextNormalizer : ITextNormalizer {
    public static readonly ITextNormalizer Instance = new TextNormalizer();

    public string Normalize(string text) {
        return TextUtils.Normalize(text);
    }
}

internal sealed class AnimatedValueReader : TransformBase<AnimatedUInt16> {
    /// <summary>
    /// Formats either the animated or the base value of an animated unsigned 16-bit value,
    /// depending on the filter context.
    /// </summary>
    public override string ReadValue(AnimatedUInt16 value, FilterContext context) {
        ushort result;
        if (!context.UseAnimatedValue()) {
            result = value.BaseVal;
        } else {
            result = value.AnimVal;
        }
        return ValueFormatter.Format<ushort>(result);
    }
}

/// <summary>
/// Rebuilds one absorbed PDF table as a CellGrid whose cells hold text runs grouped by style and by
/// marked region.
/// </summary>
internal sealed class PdfTableReader {
    private readonly DraneZo.Rectangle pageRect;
    private bool built;
    private readonly AbsorbedTable table;
    private readonly DraneZo.Document document;
    private readonly RegionCollector regionCollector;
    private Dictionary<int, List<MarkedRegion>> pageRegions;
    private TableLocator.TableEntry tableEntry;

    internal PdfTableReader(TableLocator.TableEntry entry, DraneZo.Document sourceDocument) {
        tableEntry = entry;
        table = entry.GetTable();
        // The table's page rectangle is taken from the entry's per-page rectangles using the
        // table's own page number.
        pageRect = entry.GetPageRects()[table.PageNum];
        document = sourceDocument;
        regionCollector = new RegionCollector();
    }

    public DraneZo.Rectangle GetPageRect() {
        return pageRect;
    }

    public bool IsBuilt() {
        return built;
    }

    private void SetBuilt(bool value) {
        built = value;
    }

    internal CellGrid BuildCellGrid() {
        // Regions are collected for every page first, because FillCell looks up pageRegions by
        // page number for each fragment.
        pageRegions = CollectPageRegions();
        CellGrid grid = new CellGrid();
        IList<AbsorbedRow> rows = table.RowList;
        for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++) {
            AbsorbedRow row = rows[rowIndex];
            CellGrid.Row gridRow = grid.AddRow();
            for (int cellIndex = 0; cellIndex < row.CellList.Count; cellIndex++) {
                AbsorbedCell cell = row.CellList[cellIndex];
                // Any cell wider than one column marks the whole grid as having spans; each cell
                // is added with its column span and a row span of 1.
                if (cell.ColSpan > 1) {
                    grid.SetHasSpans(true);
                }
                CellGrid.Cell gridCell = gridRow.AddCell(cell.ColSpan, 1);
                int pageNumber = -1;
                // The page for a cell comes from its row index; a row with no recorded page stops
                // the build with an exception, leaving the reader unbuilt.
                if (tableEntry.TryGetPageNumber(rowIndex, out pageNumber)) {
                    FillCell(gridCell, cell, pageNumber);
                } else {
                    throw new DraneZo.PdfException(StringTable.GetString(-1696591984));
                }
            }
        }
        // The built flag is set only after every row has been filled without error.
        SetBuilt(true);
        return grid;
    }

    private Dictionary<int, List<MarkedRegion>> CollectPageRegions() {
        Dictionary<int, List<MarkedRegion>> result = new Dictionary<int, List<MarkedRegion>>();
        foreach (KeyValuePair<int, DraneZo.Rectangle> entry in tableEntry.GetPageRects()) {
            // Each page's regions are gathered within that page's table rectangle, keyed by page
            // number.
            result[entry.Key] = regionCollector.Collect(document.Pages[entry.Key], entry.Value);
        }
        return result;
    }

    private void FillCell(CellGrid.Cell gridCell, AbsorbedCell cell, int pageNumber) {
        // Searches only inside the cell's rectangle and extracts text in pure formatting mode.
        TextFragmentAbsorber absorber = new TextFragmentAbsorber() {
            TextSearchOptions = new TextSearchOptions(cell.Rectangle),
            ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure)
        };
        absorber.Visit(document.Pages[pageNumber]);
        TextFragmentCollection fragments = absorber.TextFragments;
        // A cell with no text still gets one TextRun with an empty subtitle and a fresh owner, so
        // no grid cell is left without children.
        if (fragments.Count == 0) {
            TextRun emptyRun = new TextRun();
            emptyRun.Subtitle(string.Empty);
            emptyRun.Owner(new NodeOwner());
            gridCell.GetChildren().Add((ITreeNode)emptyRun);
            return;
        }
        List<List<TextFragment>> lines = SplitIntoLines(fragments);
        StringBuilder text = new StringBuilder();
        NodeOwner owner = null;
        IRenderable current = null;
        for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++) {
            List<TextFragment> line = lines[lineIndex];
            for (int fragmentIndex = 0; fragmentIndex < line.Count; fragmentIndex++) {
                TextFragment fragment = line[fragmentIndex];
                MarkedRegion region;
                bool inRegion = false;
                if (TextLayoutHelper.TryFindRegion(fragment, pageRegions[pageNumber], out region)) {
                    inRegion = true;
                }
                // The first fragment of a line opens a new run: a titled element when the fragment
                // falls in a marked region, otherwise a plain text run, with its owner taken from
                // the fragment's text state.
                if (current == null) {
                    if (inRegion) {
                        current = new TitledElement(region.GetTitle());
                    } else {
                        current = new TextRun();
                    }
                    gridCell.AddChild(current);
                    owner = NodeOwner.FromTextState(fragment.TextState);
                    current.Owner(owner);
                    text.Append(fragment.Text);
                    TextLayoutHelper.AppendSpacing(line, fragmentIndex, text);
                } else {
                    TitledElement titled = current as TitledElement;
                    // A fragment joins the current run only if its style matches the run's owner
                    // and both are plain text or both are titled with the same region title; for
                    // example a bold fragment after a regular one starts a new run.
                    if (TextLayoutHelper.HasSameStyle(owner, fragment.TextState)) {
                        if (current is TextRun && !inRegion || current is TitledElement && inRegion && titled.GetTitle() == region.GetTitle()) {
                            text.Append(fragment.Text);
                            TextLayoutHelper.AppendSpacing(line, fragmentIndex, text);
                            continue;
                        }
                    }
                    // A break in style or region closes the current run with the text gathered so
                    // far and starts the new run with this fragment's text.
                    current.Subtitle(text.ToString());
                    text = new StringBuilder();
                    text.Append(fragment.Text);
                    TextLayoutHelper.AppendSpacing(line, fragmentIndex, text);
                    if (inRegion) {
                        current = new TitledElement(region.GetTitle());
                    } else {
                        current = new TextRun();
                    }
                    gridCell.AddChild(current);
                    owner = NodeOwner.FromTextState(fragment.TextState);
                    current.Owner(owner);
                }
            }
            // Runs never cross lines; each line's last run is closed here and the builder, owner
            // and current run are reset.
            if (current != null) {
                current.Subtitle(text.ToString());
                current = null;
                owner = null;
                text = new StringBuilder();
            }
            // A line-break element goes between lines but not after the last, so two lines give
            // run, break, run.
            if (lineIndex != lines.Count - 1) {
                LineBreakElement lineBreak = new LineBreakElement();
                lineBreak.SetText(StringTable.GetString(-1696591919));
                gridCell.AddChild(lineBreak);
            }
        }
    }

    private List<List<TextFragment>> SplitIntoLines(TextFragmentCollection fragments) {
        List<List<TextFragment>> lines = new List<List<TextFragment>>();
        if (fragments.Count == 0) {
            return lines;
        }
        lines.Add(new List<TextFragment>());
        double lineTop = fragments[1].Rectangle.URY - 0.001;
        int lineIndex = 0;
        foreach (TextFragment fragment in fragments) {
            if (fragment.Rectangle.URY < lineTop) {
                lineIndex++;
                lineTop = fragment.Rectangle.URY;
                lines.Add(new List<TextFragment>());
            }
            lines[lineIndex].Add(fragment);
        }
        return lines;
    }
}

internal sealed class ServiceResolver {
    /// <summary>
    /// Asks the resolver for ServiceMetadata and casts the result, so a null result is returned as
    /// null and an object of another type throws.
    /// </summary>
    public static ServiceMetadata ResolveService(IMetadataResolver resolver) {
        return (ServiceMetadata)resolver.GetMetadata(typeof(ServiceMetadata));
    }
}

/// <summary>
/// Describes the colour-interpolation property with four named keywords and Auto as its default.
/// </summary>
internal sealed class ColorSpaceFormat : PropertyFormat {
    private static NamedValueMap<ColorValue> valueMap;

    static ColorSpaceFormat() {
        // The map is built once in the static constructor and the same instance is returned by
        // every GetValueMap call.
        valueMap = new NamedValueMap<ColorValue>();
        valueMap.Add(StringTable.GetString(-1695755073), ColorValues.Keywords.Auto);
        valueMap.Add(StringTable.GetString(-1696010465), ColorValues.Keywords.SRgb);
        valueMap.Add(StringTable.GetString(-1695802252), ColorValues.Keywords.Inherit);
        valueMap.Add(StringTable.GetString(-1696010477), ColorValues.Keywords.LinearRgb);
    }

    public override string GetName() {
        return StringTable.GetString(-1696045975);
    }

    public override PropertyId GetFormatId() {
        return PropertyId.ColorInterpolation;
    }

    public override bool IsColorSpace() {
        return true;
    }

    public override ColorValue GetDefaultValue() {
        return ColorValues.Keywords.Auto;
    }

    public override NamedValueMap<ColorValue> GetValueMap() {
        return valueMap;
    }
}

/// <summary>
/// Resource set with no brushes and one named pen entry that points at its owner.
/// </summary>
internal sealed class OwnerReferenceNode : IResourceSet2 {
    private ResourceOwner owner;

    public ResourceOwner GetOwner() {
        return owner;
    }

    public void SetOwner(ResourceOwner value) {
        owner = value;
    }

    public BrushResource[] GetBrushes() {
        return new BrushResource[0];
    }

    public NamedResource[] GetPens() {
        NamedResource[] pens = new NamedResource[1];
        // The owner is cast to IResourceSet2 at each call, so the returned entry reflects the
        // owner set at that moment, including null.
        pens[0] = new NamedResource(StringTable.GetString(-1695748505), (IResourceSet2)owner);
        return pens;
    }
}

/// <summary>
/// Resource set whose pens are its start node, end node, elements and annotations.
/// </summary>
internal sealed class ContainerNode : IResourceSet2 {
    private NodeResource startNode;
    private NodeResource endNode;
    /// <summary>
    /// Both lists start empty; SetAnnotations replaces the annotation list instance, while elements
    /// can only be changed through the list GetElements returns.
    /// </summary>
    private List<ElementResource> elements = new List<ElementResource>();
    private List<AnnotationResource> annotations = new List<AnnotationResource>();

    public ContainerNode() {
    }

    public NodeResource GetStartNode() {
        return startNode;
    }

    public void SetStartNode(NodeResource value) {
        startNode = value;
    }

    public List<ElementResource> GetElements() {
        return elements;
    }

    public List<AnnotationResource> GetAnnotations() {
        return annotations;
    }

    public void SetAnnotations(List<AnnotationResource> value) {
        annotations = value;
    }

    public NodeResource GetEndNode() {
        return endNode;
    }

    public void SetEndNode(NodeResource value) {
        endNode = value;
    }

    public BrushResource[] GetBrushes() {
        return new BrushResource[0];
    }

    public NamedResource[] GetPens() {
        // Pens come out in a fixed order: start, end, then each element, then each annotation, so
        // the count is 2 plus the two list sizes; start and end are added even when null.
        List<NamedResource> pens = new List<NamedResource>();
        pens.Add(new NamedResource(StringTable.GetString(-1695750777), (IResourceSet2)startNode));
        pens.Add(new NamedResource(StringTable.GetString(-1695750669), (IResourceSet2)endNode));
        foreach (ElementResource element in elements) {
            pens.Add(new NamedResource(StringTable.GetString(-1695750694), (IResourceSet2)element));
        }
        foreach (AnnotationResource annotation in annotations) {
            pens.Add(new NamedResource(StringTable.GetString(-1695750712), (IResourceSet2)annotation));
        }
        return pens.ToArray();
    }
}

/// <summary>
/// Wraps a non-generic IEnumerator and forwards moving, resetting and reading the current item.
/// </summary>
internal class EnumeratorWrapper {
    private readonly IEnumerator inner;

    public EnumeratorWrapper(IEnumerator enumerator) {
        inner = enumerator;
    }

    public bool Advance() {
        return inner.MoveNext();
    }

    public void Rewind() {
        // Reset is forwarded as is, so rewinding works only as far as the inner enumerator
        // supports it.
        inner.Reset();
    }

    public object GetCurrent() {
        // As with IEnumerator, read the current item only after Advance has returned true.
        return inner.Current;
    }

    protected IEnumerator GetInnerEnumerator() {
        return inner;
    }
}
