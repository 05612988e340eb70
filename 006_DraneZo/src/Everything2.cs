/*
 * Turns a stream of document tokens into output written through a ServiceHost, and defines the
 * property, context and keyword types that conversion uses. DocumentProcessor2 opens a scope when
 * a comment token or font element ends and closes it when the next block begins or when the
 * document ends. Items that name aliases are bound to handlers already registered in a
 * ModuleRegistry, or are parked there as listeners until handlers arrive. ParagraphListProperties
 * and TableProperties2 read binary property codes into fields, list those fields as named rules,
 * and render them as attributes on output elements. DocumentContext5 carries shared parts, options
 * and counters for one conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

/// <summary>
/// Visitor whose handlers share the fields below, so they must arrive in document order: Begin*
/// calls close the scope that the preceding End* call opened. Only one scope is referenced at a
/// time, through activeScope.
/// </summary>
internal sealed class DocumentProcessor2 : NodeVisitor3
{
    /// <summary>
    /// Taken from the source options in the constructor; a DefaultIrBuilder is used when the
    /// options return null.
    /// </summary>
    private IIrBuilder irBuilder;
    protected ServiceHost innerWriter;
    private ModuleRegistry resources;
    private TagToken currentToken;
    /// <summary>
    /// Scope opened by EndCommentToken or EndFontElement; null means none is open. While it is
    /// non-null, BeginBlock skips emitting labels.
    /// </summary>
    private ScopeContext activeScope;
    /// <summary>
    /// Incremented before use, so the first id produced by NextId ends in 1.
    /// </summary>
    private int idCounter;
    /// <summary>
    /// The initializer is overwritten in the constructor by source.IsEnabled().
    /// </summary>
    private bool enabled = true;
    private ParentContext parentContext = new ParentContext();

    /// <summary>
    /// The writer is created first so innerWriter exists before anything else runs; the builder,
    /// registry and enabled flag are then taken from the source.
    /// </summary>
    public DocumentProcessor2(ColorValue4 source, string name, Stream output) : base(source)
    {
        CreateWriter(source, name, output);
        irBuilder = source.GetOptions().GetIrBuilder();
        if (irBuilder == null)
        {
            irBuilder = new DefaultIrBuilder();
        }
        resources = new ModuleRegistry();
        enabled = source.IsEnabled();
    }

    protected void CreateWriter(ColorValue4 source, string name, Stream output)
    {
        // Passes the inherited Listeners collection to the writer together with the output stream.
        innerWriter = new StreamServiceHost(source, name, Listeners, output);
    }

    public ServiceHost GetInnerWriter()
    {
        return innerWriter;
    }

    public IIrBuilder GetSettings()
    {
        return irBuilder;
    }

    public ModuleRegistry GetResources()
    {
        return resources;
    }

    public override ParentContext GetParentContext()
    {
        return parentContext;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public override void BeginDocument()
    {
    }

    public override void BeginTagToken(TagToken token)
    {
        // A token without a culture leaves the writer's current culture in place.
        System.Globalization.CultureInfo culture = token.GetCulture();
        if (culture != null)
        {
            innerWriter.SetCulture(culture);
        }
    }

    /// <summary>
    /// Applies the value to the open scope, ends it and clears the field, so a second call does
    /// nothing. EndDocument passes null here.
    /// </summary>
    private void CloseScope(INumericValue2 value)
    {
        if (activeScope != null)
        {
            activeScope.ApplyParitySwitch(value);
            activeScope.EndScope();
            activeScope = null;
        }
    }

    public override void BeginCommentToken(FixedPageNode node)
    {
        BeginBlock(node);
    }

    /// <summary>
    /// The label check must come before CloseScope, because CloseScope clears activeScope. Labels
    /// of the token and its parent are emitted only when no scope is open. The scope is then closed
    /// with this block's numeric value, and the block is completed last.
    /// </summary>
    private void BeginBlock(BlockNode block)
    {
        currentToken = block.GetTagToken();
        if (activeScope == null)
        {
            AddLabels(currentToken.GetLabels());
            if (currentToken.GetParent() != null)
            {
                AddLabels(currentToken.GetParent().GetLabels());
            }
        }
        CloseScope(block.GetNumericValue());
        block.Complete();
    }

    /// <summary>
    /// Each label is wrapped and sent through Emit, so labels that name aliases go through the same
    /// handler binding as any other item.
    /// </summary>
    private void AddLabels(List<ILabeled> labels)
    {
        foreach (ILabeled label in labels)
        {
            Emit(new WrappedItem(label));
        }
    }

    public override void EndCommentToken(FixedPageNode node)
    {
        // Without body flow no scope opens, so the next BeginBlock emits its token's labels.
        if (node.HasBodyFlow())
        {
            Context6 context = GetSettings().Compile(this, node);
            context.BeginScope();
            activeScope = context;
        }
    }

    public override void BeginFontElement(FontElement element)
    {
        BeginBlock(element);
    }

    public override void EndFontElement(FontElement element)
    {
        // Unlike comment tokens, a font element opens a scope with no condition; the resolved
        // scope begins at once and replaces the activeScope reference.
        FontScope scope = GetSettings().Resolve(this, element);
        scope.BeginScope();
        activeScope = scope;
    }

    public void AddAt(BlockNode block, int index)
    {
        parentContext.Insert(block, index);
    }

    public override void EndDocument()
    {
        // Any scope still open is ended with a null value before the last token's leftovers are
        // flushed.
        CloseScope(null);
        if (currentToken != null)
        {
            List<PendingReference> pending = currentToken.GetPendingReferences();
            CollectedChildren children;
            ChildCollector collector;
            if (pending != null)
            {
                // Pending references are removed from the front until the list is empty, so they
                // are emitted in order and the token's list ends up empty.
                while (pending.Count > 0)
                {
                    PendingReference reference = pending[0];
                    pending.RemoveAt(0);
                    ResourceRef resourceRef = new ResourceRef(reference);
                    Emit(resourceRef);
                }
            }
            collector = currentToken.GetChildCollector();
            if (collector != null)
            {
                children = new CollectedChildren(collector);
                Emit(children);
                // An incomplete collection, one that Emit did not write, is written here directly.
                if (!children.IsComplete())
                {
                    innerWriter.Write(children);
                }
            }
            // Resolves the last token's name in the registry before the writer finishes the
            // document.
            resources.ResolveName(currentToken.GetName());
        }
        innerWriter.EndDocument();
    }

    /// <summary>
    /// Items that are not resource targets are written at once. For a target, every alias either
    /// gets its registered handlers bound or, when none exist, is logged and the target is
    /// registered as a listener for that alias. The target is written here only if it reports
    /// complete after binding. Otherwise it waits, for example for RegisterEntry to notify
    /// listeners.
    /// </summary>
    private void Emit(ISizedText item)
    {
        IResourceTarget target = item as IResourceTarget;
        if (target != null)
        {
            List<Handler3> handlers;
            string[] aliases = target.GetAliases();
            foreach (string alias in aliases)
            {
                handlers = resources.GetHandlers(alias);
                if (handlers != null && handlers.Count != 0)
                {
                    target.Bind(alias, handlers);
                }
                else
                {
                    ILogger logger = LoggerFactory.GetLogger(GetDocument().GetLogContext());
                    logger.LogInfo(this, item.ToText(), alias);
                    resources.AddListener(alias, target);
                }
            }
            if (target.IsComplete())
            {
                innerWriter.Write(item);
                return;
            }
        }
        else
        {
            innerWriter.Write(item);
        }
    }

    public string NextId()
    {
        // Pre-increment: the first call returns the looked-up prefix followed by 1, the second the
        // prefix followed by 2.
        idCounter++;
        return string.Concat(StringTable5.Lookup(-844735391), idCounter);
    }

    public void AddResource(string name, Handler3 handler)
    {
        resources.Register(name, handler);
    }

    /// <summary>
    /// Delegates to MarkPending on the registry and does not remove the name.
    /// </summary>
    public void RemoveResource(string name)
    {
        resources.MarkPending(name);
    }

    public void ClearResources(string name)
    {
        resources.ResolveName(name);
    }

    /// <summary>
    /// Reports whether the registry has resolved the name.
    /// </summary>
    public bool HasResource(string name)
    {
        return resources.IsResolved(name);
    }

    public void RegisterEntry(Handler3 handler)
    {
        // Hands the handler to the registry, which notifies the listeners Emit parked earlier.
        resources.NotifyListeners(handler);
    }

    public List<Handler3> GetResourceEntries(string name)
    {
        return resources.GetHandlers(name);
    }

    public void StoreResource(string name, IResourceTarget target)
    {
        // Registers the target as a listener for the name, the same call Emit makes for aliases
        // that have no handlers yet.
        resources.AddListener(name, target);
    }
}

internal static class SequenceHelper
{
    /// <summary>
    /// Returns the first cell, or null for an empty list; the using block disposes the enumerator
    /// on both paths.
    /// </summary>
    public static Element6 FirstOrDefaultItem(CellList cells)
    {
        using (IEnumerator<Element6> enumerator = cells.GetEnumerator())
        {
            if (enumerator.MoveNext())
            {
                return enumerator.Current;
            }
            return null;
        }
    }
}

/// <summary>
/// Plain holder for code arrays, offsets and the count, shift and mask values; the constructor
/// stores the array references it is given without copying them.
/// </summary>
internal sealed class CodeTable3
{
    internal static short[] PrimaryShortTable;
    internal static short[] SecondaryShortTable;
    internal static CodeTable3 FirstEntry;
    internal static CodeTable3 SecondEntry;
    internal static CodeTable3 ThirdEntry;
    internal short[] codes;
    internal int[] offsets;
    internal int count;
    internal int shift;
    internal int mask;

    internal CodeTable3(short[] codes, int[] offsets, int count, int shift, int mask)
    {
        this.codes = codes;
        this.offsets = offsets;
        this.count = count;
        this.shift = shift;
        this.mask = mask;
    }
}

internal sealed class NumberParser2
{
    /// <summary>
    /// A NaN from the invariant parse is treated as failure, and the text is then handed to
    /// scope.Evaluate. That includes text that itself parses to NaN.
    /// </summary>
    public static double ParseNumber(string text, EvalScope scope)
    {
        double value = Conversions.ParseInvariantDouble(text);
        if (!double.IsNaN(value))
        {
            return value;
        }
        return scope.Evaluate(text);
    }
}

/// <summary>
/// Holds list numbering values for a paragraph. ReadProperty fills only level and listOverrideId;
/// the other three fields are set through their setters.
/// </summary>
internal sealed class ParagraphListProperties : IStyleCatalog
{
    private ExtensionList level;
    private ExtensionList listOverrideId;
    private ExtensionList startLevel;
    private ExtensionList parentId;
    private ExtensionList marker;

    public ExtensionList GetLevel()
    {
        return level;
    }

    public void SetLevel(ExtensionList value)
    {
        level = value;
    }

    public ExtensionList GetListOverrideId()
    {
        return listOverrideId;
    }

    public void SetListOverrideId(ExtensionList value)
    {
        listOverrideId = value;
    }

    public ExtensionList GetStartLevel()
    {
        return startLevel;
    }

    public void SetStartLevel(ExtensionList value)
    {
        startLevel = value;
    }

    public ExtensionList GetParentId()
    {
        return parentId;
    }

    public void SetParentId(ExtensionList value)
    {
        parentId = value;
    }

    public ExtensionList GetMarker()
    {
        return marker;
    }

    public void SetMarker(ExtensionList value)
    {
        marker = value;
    }

    /// <summary>
    /// Returns false for any code other than the two handled here, so a caller can offer the
    /// property elsewhere.
    /// </summary>
    internal bool ReadProperty(BlockItem property)
    {
        bool handled = true;
        SprmCode code = (SprmCode)property.GetOperation().GetCode();
        if (code == SprmCode.sprmPIlvl)
        {
            // The level is the first operand byte.
            level = new ExtensionList(property.GetOperand()[0]);
        }
        else if (code == SprmCode.sprmPIlfo)
        {
            // The override id is the first two operand bytes read as an unsigned 16-bit value in
            // platform byte order; operand bytes 0x03, 0x00 give 3 on a little-endian machine.
            listOverrideId = new ExtensionList(BitConverter.ToUInt16(property.GetOperand(), 0));
        }
        else
        {
            handled = false;
        }
        return handled;
    }

    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    /// <summary>
    /// Five rules in a fixed order; null fields are passed through as null catalogs.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        List<ChildNode2> rules = new List<ChildNode2>();
        rules.Add(new ChildNode2(StringTable5.Lookup(-844727588), (IStyleCatalog)level));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844727683), (IStyleCatalog)listOverrideId));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844730346), StringTable5.Lookup(-844727583), (IStyleCatalog)startLevel));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844730346), StringTable5.Lookup(-844748956), (IStyleCatalog)parentId));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844727575), StringTable5.Lookup(-844727553), (IStyleCatalog)marker));
        return rules.ToArray();
    }

    internal void WriteCellStyle(ContentWriter parent, DocumentContext3 context, NumberingProperties numbering)
    {
        ListLevel listLevel;
        // The element is attached to the parent before it is filled, so all later attributes and
        // children land in the tree.
        ContentWriter element = new ContentWriter(StringTable5.Lookup(-844727666));
        parent.AppendChild((IXmlNodeChild)element);
        ExportItem item = null;
        if (numbering.GetStyleId() != null)
        {
            if (context.GetObjects().ContainsKey(numbering.GetStyleId().GetText()))
            {
                item = (ExportItem)context.GetObjects()[numbering.GetStyleId().GetText()];
            }
            // Style formatting is copied only when the looked-up item has kind 0 and non-null
            // properties.
            if (item != null && (int)item.GetKind() == 0 && item.GetProperties() != null)
            {
                if (item.GetProperties().GetFont() != null)
                {
                    item.GetProperties().GetFont().Render(element, context);
                }
                if (item.GetProperties().GetSize() != null)
                {
                    // The stored size is halved before formatting, so 24 is written as 12.
                    element.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844736787), NumberFormatting.FormatFloat((float)item.GetProperties().GetSize().GetValue() / 2f)));
                }
            }
        }
        if (numbering.GetParagraphProperties() != null)
        {
            numbering.GetParagraphProperties().Render(element, context);
        }
        string text;
        float indent;
        // An explicit override id plus level takes precedence; otherwise the level is found
        // through the paragraph style's resolved list label.
        if (listOverrideId != null && level != null)
        {
            NumberingInstance instance = (NumberingInstance)context.GetObjects()[listOverrideId.GetValue()];
            instance.WriteLevel(element, context, level.GetValue());
        }
        else if (numbering.GetStyleId() != null)
        {
            string[] labelInfo = ParagraphNumbering.ResolveListLabel(context.GetExportItems()[numbering.GetStyleId().GetText()], numbering, context);
            NumberingInstance instance = (NumberingInstance)context.GetObjects()[labelInfo[0]];
            int levelIndex = -1;
            List<ListLevel> levels = context.GetAbstractNumberings()[instance.GetAbstractId().GetValue()].GetLevels();
            // The loop does not break, so the last level whose font text matches labelInfo[1]
            // wins. levelIndex stays -1 when none matches.
            foreach (ListLevel candidate in levels)
            {
                if (candidate.GetFont().GetText() == labelInfo[1])
                {
                    levelIndex = candidate.GetIndex().GetValue();
                }
            }
            instance.WriteLevel(element, context, levelIndex);
        }
        element.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844727958), StringTable5.Lookup(-844746791)));
        text = string.Empty;
        // 36 is the fallback indent. A list-justified tab stop wins first, then the level's left
        // indentation.
        indent = 36f;
        // Without both an override id and a level, the level list is empty and the label text
        // stays empty. This is also why GetLevel() is non-null inside the loop below.
        NumberingInstance overrideInstance = GetListOverrideId() != null && GetLevel() != null ? (NumberingInstance)context.GetObjects()[GetListOverrideId().GetValue()] : null;
        listLevel = null;
        AbstractNumbering abstractNumbering = overrideInstance != null ? context.GetAbstractNumberings()[overrideInstance.GetAbstractId().GetValue()] : null;
        List<ListLevel> abstractLevels = abstractNumbering != null ? abstractNumbering.GetLevels() : new List<ListLevel>();
        foreach (ListLevel candidate in abstractLevels)
        {
            if (candidate.GetIndex().GetValue() == GetLevel().GetValue())
            {
                listLevel = candidate;
                break;
            }
        }
        text = listLevel != null ? listLevel.GetText().GetValue() : string.Empty;
        bool found = false;
        if (listLevel != null && listLevel.GetPicture() != null && listLevel.GetPicture().GetTabStops() != null && listLevel.GetPicture().GetTabStops().Length > 0)
        {
            foreach (TabStopProperties tab in listLevel.GetPicture().GetTabStops())
            {
                if (tab.GetJustification() == TabStopProperties.WtabJCValue.List)
                {
                    indent = tab.GetTarget().ToPoints();
                    found = true;
                    break;
                }
            }
        }
        if (!found && listLevel != null && listLevel.GetPicture() != null && listLevel.GetPicture().GetIndentation() != null && listLevel.GetPicture().GetIndentation().GetLeft() != null)
        {
            indent = listLevel.GetPicture().GetIndentation().GetLeft().ToPoints();
        }
        // The attribute holds the indent minus 18; with the default 36 it becomes 18.
        XmlAttribute2 indentAttribute = new XmlAttribute2(StringTable5.Lookup(-844727986), NumberFormatting.FormatWithSpace(indent - 18f));
        element.AddAttribute(indentAttribute);
        ContentWriter label = new ContentWriter(StringTable5.Lookup(-844750416));
        // Only the first matching name and value pair among the element's attributes triggers the
        // transform of the label text.
        foreach (NameValuePair2 attribute in element.GetSheets())
        {
            if (attribute.GetName() == StringTable5.Lookup(-844736801) && attribute.GetValue() == StringTable5.Lookup(-844727656))
            {
                text = XslFoParser.ApplyTransform(text, StringTable5.Lookup(-844727637));
                break;
            }
        }
        ((IXmlNodeChild)label).SetText(text);
        element.AppendChild((IXmlNodeChild)label);
    }
}

/// <summary>
/// Extends the base table properties with position, overlap, banding and bidirectional settings,
/// which are read from the same property list the base class reads.
/// </summary>
internal sealed class TableProperties2 : TableProperties, IStyleCatalog
{
    private bool suppressLayout;
    private TextValue style;
    private TablePositionProperties positionProperties;
    private BoolSetting extraSetting;
    private BoolSetting bidiVisual;
    private ExtensionList rowBandSize;
    private ExtensionList columnBandSize;
    /// <summary>
    /// Stays NullValue unless a no-overlap code arrives with operand byte 1.
    /// </summary>
    private TableProperties2.WtableOverlapType overlap = TableProperties2.WtableOverlapType.NullValue;

    internal TableProperties2()
    {
    }

    /// <summary>
    /// When true, GetRules leaves out the layout-type rule.
    /// </summary>
    internal TableProperties2(bool suppressLayout)
    {
        this.suppressLayout = suppressLayout;
    }

    public TextValue GetStyle()
    {
        return style;
    }

    public void SetStyle(TextValue value)
    {
        style = value;
    }

    internal void ReadTableProperties(Document8 document, List<BlockItem> properties)
    {
        // The base class reads the list first. Each property is then offered to the position
        // properties, and only those it rejects are checked here; unknown codes are ignored.
        base.ReadProperties(document, properties);
        positionProperties = new TablePositionProperties();
        foreach (BlockItem property in properties)
        {
            if (!positionProperties.ApplySprm(property))
            {
                SprmCode code = (SprmCode)property.GetOperation().GetCode();
                switch (code)
                {
                    case SprmCode.sprmTFNoAllowOverlap:
                        if (property.GetOperand()[0] == 1)
                        {
                            overlap = TableProperties2.WtableOverlapType.Never;
                        }
                        break;
                    case SprmCode.sprmTCHorzBands:
                        rowBandSize = new ExtensionList(property.GetOperand()[0]);
                        break;
                    case SprmCode.sprmTCVertBands:
                        columnBandSize = new ExtensionList(property.GetOperand()[0]);
                        break;
                    case SprmCode.sprmTFBiDi:
                    // Both bidirectional codes are handled the same way, with the first two
                    // operand bytes read as an unsigned 16-bit value.
                    case SprmCode.sprmTFBiDi90:
                        bidiVisual = new BoolSetting(BitConverter.ToUInt16(property.GetOperand(), 0));
                        break;
                }
            }
        }
        // Position properties that produced no rules are dropped, so GetRules and WriteTableStyle
        // see null.
        if (ChildNode2.CountRules(positionProperties) == 0)
        {
            positionProperties = null;
        }
    }

    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    /// <summary>
    /// The rules come in a fixed order; the layout rule sits between shading and cell margins only
    /// when suppressLayout is false.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        List<ChildNode2> rules = new List<ChildNode2>();
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717807), (IStyleCatalog)style));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717790), (IStyleCatalog)positionProperties));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717771), NameValuePair2.FromEnum<TableProperties2.WtableOverlapType>(overlap)));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717628), (IStyleCatalog)extraSetting));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717609), (IStyleCatalog)bidiVisual));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717594), (IStyleCatalog)rowBandSize));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717572), (IStyleCatalog)columnBandSize));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717678), (IStyleCatalog)GetTableWidth()));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844725213), (IStyleCatalog)GetCellSpacing()));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717657), (IStyleCatalog)GetTableIndent()));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717646), (IStyleCatalog)GetWidthIndent()));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717499), (IStyleCatalog)GetCellDefaults()));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844724543), (IStyleCatalog)GetTableShading()));
        if (!suppressLayout)
        {
            rules.Add(new ChildNode2(StringTable5.Lookup(-844717484), NameValuePair2.FromEnum<TableProperties.WtableLayoutTypeType>(GetLayoutType())));
        }
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717468), (IStyleCatalog)GetCellMargins()));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844717453), (IStyleCatalog)GetTableLook()));
        return rules.ToArray();
    }

    internal static string FormatWidth(TableWidthProperty.WtableWidthPropertyType type, int width)
    {
        // Nil and Dxa widths are divided by 20, so 1440 gives 72. Pct widths are divided by 50 and
        // suffixed, so 5000 gives 100 plus the suffix. Other types give a fixed looked-up text.
        switch (type)
        {
            case TableWidthProperty.WtableWidthPropertyType.Nil:
            case TableWidthProperty.WtableWidthPropertyType.Dxa:
                return NumberFormatting.FormatWithSpace(width / 20f);
            case TableWidthProperty.WtableWidthPropertyType.Pct:
                // Invariant culture keeps a period as the decimal separator whatever the current
                // culture.
                return string.Concat((width / 50f).ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable5.Lookup(-844751658));
            default:
                return StringTable5.Lookup(-844740210);
        }
    }

    internal void WriteTableStyle(ContentWriter element, DocumentContext3 context, string styleName)
    {
        // A non-empty style name stops all output here; attributes are written only for a null or
        // empty name.
        if (styleName != null && styleName.Length > 0)
        {
            return;
        }
        if (positionProperties != null)
        {
            positionProperties.Render(element, context);
        }
        if (GetWidthIndent() != null)
        {
            element.AddAttribute(new XmlAttribute2(StringTable5.Lookup(-844727986), FormatWidth(GetWidthIndent().GetWidthType(), GetWidthIndent().GetWidth().GetValue())));
        }
        if (GetCellSpacing() != null)
        {
            GetCellSpacing().Render(element);
        }
        if (GetTableShading() != null)
        {
            GetTableShading().Render(element);
        }
    }

    /// <summary>
    /// NullValue is the unset default; Never is the only value ReadTableProperties assigns.
    /// </summary>
    internal enum WtableOverlapType : int
    {
        [Description("never")]
        Never = 0,
        [Description("null value")]
        NullValue = 1,
    }
}

/// <summary>
/// Shared state for one conversion. Styles, numbering, font table and footnotes have private
/// setters, so only the constructor sets them, while the name stays settable.
/// </summary>
internal sealed class DocumentContext5
{
    private string name;
    private IGraphicsContext2 styles;
    private IGraphicsFactory2 numbering;
    private ICompressionFactory fontTable;
    private IFieldCatalog footnotes;
    private int counter;
    private readonly DocumentPackage package;
    private readonly ImageHandle options;
    private DocumentSettings settings;
    private readonly Dictionary<string, NamedEntry> nameMap = new Dictionary<string, NamedEntry>();

    public DocumentContext5(DocumentPackage package, ImageHandle options, DocumentSettings settings, IGraphicsContext2 styles, IGraphicsFactory2 numbering, ICompressionFactory fontTable, IFieldCatalog footnotes)
    {
        this.package = package;
        this.settings = settings;
        this.options = options;
        SetStyles(styles);
        SetNumbering(numbering);
        SetFontTable(fontTable);
        SetFootnotes(footnotes);
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal IGraphicsContext2 GetStyles()
    {
        return styles;
    }

    private void SetStyles(IGraphicsContext2 value)
    {
        styles = value;
    }

    internal IGraphicsFactory2 GetNumbering()
    {
        return numbering;
    }

    private void SetNumbering(IGraphicsFactory2 value)
    {
        numbering = value;
    }

    internal ICompressionFactory GetFontTable()
    {
        return fontTable;
    }

    private void SetFontTable(ICompressionFactory value)
    {
        fontTable = value;
    }

    internal IFieldCatalog GetFootnotes()
    {
        return footnotes;
    }

    private void SetFootnotes(IFieldCatalog value)
    {
        footnotes = value;
    }

    /// <summary>
    /// Pre-increment, so the first call returns 1.
    /// </summary>
    internal int NextCounter()
    {
        return ++counter;
    }

    internal ImageHandle GetOptions()
    {
        return options;
    }

    /// <summary>
    /// The part accessors below ask the package on each call rather than caching the result.
    /// </summary>
    internal BrushData GetContentPart()
    {
        return package.GetContentPart();
    }

    internal StylesPart GetStylesPart()
    {
        return package.GetStylesPart();
    }

    internal NumberingPart GetNumberingPart()
    {
        return package.GetNumberingPart();
    }

    internal WebPart GetWebPart()
    {
        return package.GetWebPart();
    }

    internal HeaderPart GetHeaderPart()
    {
        return package.GetHeaderPart();
    }

    internal FooterPart GetFooterPart()
    {
        return package.GetFooterPart();
    }

    internal TextBuilder2 GetFontPart()
    {
        return package.GetFontPart();
    }

    internal DocumentSettings.DocumentState GetDocumentState()
    {
        return (DocumentSettings.DocumentState)settings.GetState();
    }

    internal bool IsTrackingEnabled()
    {
        return options.IsTrackingEnabled();
    }

    internal DocumentPackage GetPackage()
    {
        return package;
    }

    /// <summary>
    /// Returns the map itself, so entries callers add are shared by everyone holding this context.
    /// </summary>
    internal Dictionary<string, NamedEntry> GetNameMap()
    {
        return nameMap;
    }
}

/// <summary>
/// Keyword table for the color scheme value. Two looked-up keywords map to the Initial and Auto
/// defaults, and Auto is also the default value.
/// </summary>
internal sealed class ColorSchemeMap : ColorKeywordBase
{
    private static Registry2<CssValue> colorMap;

    /// <summary>
    /// The static constructor builds the map once, and every instance shares it.
    /// </summary>
    static ColorSchemeMap()
    {
        colorMap = new Registry2<CssValue>();
        colorMap.Add(StringTable5.Lookup(-844988638), Registry6.Defaults.Initial);
        colorMap.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Auto);
    }

    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844676715);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.ColorScheme;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.Auto;
    }

    public override Registry2<CssValue> GetColorMap()
    {
        return colorMap;
    }

    /// <summary>
    /// Returns the value unchanged; index and context are not used.
    /// </summary>
    public override CssValue Resolve(CssValue value, int index, ParseContext context)
    {
        return value;
    }
}

/// <summary>
/// Declares no members, so instances carry no state.
/// </summary>
internal sealed class RangeFactory
{
}
