/*
 * Holds several pieces of a document rendering and serialization pipeline. A word-spacing operator
 * reads its value from parsed operands, writes it back out, and applies it to the canvas text
 * state. Small value holders expose their contents as property tables. Graphics objects collect
 * attribute bindings one at a time through ApplyAttribute, write them followed by a one-byte tag,
 * and apply them to the table model in Accept. A visitor resolves binding values to anchors and
 * routes wrapped bindings to an editor. A writer numbers named entries, records their offsets, and
 * then emits a table, a trailer and a start position, which must be written in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Holds one word-spacing value that arrives from parsed operands or the constructor and is then
/// written out, printed, or applied during rendering.
/// </summary>
internal sealed class WordSpacingOperator : OperatorBase
{
    private double value;

    public WordSpacingOperator(double a)
    {
        SetValue(a);
    }

    public double GetValue()
    {
        return value;
    }

    private void SetValue(double newValue) => value = newValue;

    /// <summary>
    /// Any operand list without exactly one item is ignored, so the previous value is kept. For
    /// example, an empty list leaves the constructor's value in place.
    /// </summary>
    public override void SetOperators(IList<PdfValue> operands)
    {
        if (operands.Count != 1)
            return;
        PdfValue operand = operands[0];
        SetValue(operand.GetDouble());
    }

    protected override void WriteOperands(IByteWriter writer) => WriteReal(writer, GetValue());

    /// <summary>
    /// The renderer must already have a canvas whose text state accepts the value.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        ITextState textState = renderer.GetCanvas().GetTextState();
        // This instance sets the word spacing to the operand.
        textState.SetWordSpacing(GetValue());
    }

    /// <summary>
    /// Wraps this instance together with the caller's index; the wrapper shares this object rather
    /// than taking a copy of the value.
    /// </summary>
    public override Operator GetOperator(int index) => new SetWordSpacing(index, this);

    /// <summary>
    /// Appends the formatted number, a space, and then the operator name. A value of 2 gives the
    /// number's text, one space, and the name.
    /// </summary>
    public override void AppendTo(StringBuilder builder)
    {
        builder.Append(OperatorBase.FormatReal(GetValue())).Append(' ');
        builder.Append(GetName());
    }
}

/// <summary>
/// Immutable holder for five values fixed by the constructor. Each constructor argument lands in
/// the field at the same position, whatever the parameter and field names suggest.
/// </summary>
internal sealed class StreamData
{
    private readonly byte[] data;
    private readonly byte[] key;
    private readonly bool compressed;
    private readonly PixelCategory filter;
    private readonly int index;

    public StreamData(byte[] imageBytes, byte[] maskBytes, bool hasAlpha, PixelCategory colorSpace, int bitsPerComponent)
    {
        this.data = imageBytes;
        this.key = maskBytes;
        this.compressed = hasAlpha;
        this.filter = colorSpace;
        this.index = bitsPerComponent;
    }

    /// <summary>
    /// Returns the same array reference that was passed in, so changes made by a caller are visible
    /// through this holder.
    /// </summary>
    public byte[] GetData()
    {
        return this.data;
    }

    public byte[] GetKey()
    {
        return this.key;
    }

    public bool IsCompressed()
    {
        return this.compressed;
    }

    internal PixelCategory GetFilter()
    {
        return this.filter;
    }

    internal int GetIndex()
    {
        return this.index;
    }
}

/// <summary>
/// Wraps a mutable unsigned number and exposes it through a formatted text and a one-entry property
/// table.
/// </summary>
internal sealed class ObjectReference2 : IGlyphTables, INameProvider
{
    private uint objectNumber;

    internal ObjectReference2(uint value) => this.objectNumber = value;

    internal uint GetObjectNumber()
    {
        return this.objectNumber;
    }

    internal void SetObjectNumber(uint value) => this.objectNumber = value;

    /// <summary>
    /// The decoded string acts as a composite format with the number as its only argument.
    /// </summary>
    public string GetText()
    {
        string format = StringDecoder2.GetString(1580718808);
        return string.Format(format, this.objectNumber);
    }

    /// <summary>
    /// Returns exactly one entry whose value is the text from GetText, so it reflects the current
    /// number.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        string key = StringDecoder2.GetString(1580719538);
        entries[0] = new PropertyEntry2(key, GetText());
        return entries;
    }

    /// <summary>
    /// This type has no second-kind entries, so the result is always an empty array.
    /// </summary>
    public ConfigNode2[] GetTablesB() => new ConfigNode2[0];
}

/// <summary>
/// Integer holder whose table layout mirrors ObjectReference2: its first table is empty and its
/// second holds the value.
/// </summary>
internal class IntegerValue7 : IGlyphTables, INameProvider
{
    private int value;

    public IntegerValue7(int value) => this.value = value;

    internal int GetValue()
    {
        return this.value;
    }

    internal void SetValue(int i) => this.value = i;

    /// <summary>
    /// Divides by 20 in floating point, so 30 gives 1.5 and -5 gives -0.25.
    /// </summary>
    public float GetRatio()
    {
        return this.value / 20f;
    }

    /// <summary>
    /// Virtual so that derived types can supply entries; here the result is empty.
    /// </summary>
    public virtual PropertyEntry2[] GetTablesA() => new PropertyEntry2[0];

    /// <summary>
    /// Returns a single node that uses the same decoded key as ObjectReference2 and the value's
    /// decimal text, for example "42".
    /// </summary>
    public virtual ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] nodes = new ConfigNode2[1];
        string key = StringDecoder2.GetString(1580719538);
        nodes[0] = new ConfigNode2(key, this.value.ToString());
        return nodes;
    }

    public string GetText()
    {
        return this.value.ToString();
    }
}

internal sealed partial class LineStyle6 : IGlyphTables
{
    /// <summary>
    /// Stays null until SetIntValue is called, because no constructor assigns it.
    /// </summary>
    private IntegerValue7 intValue;
    /// <summary>
    /// These defaults apply when the parameterless constructor is used, or when a constructor byte
    /// falls outside 0 to 5.
    /// </summary>
    private LineStyle6.CapStyle capStyle = LineStyle6.CapStyle.pixHBitsPerComponent1;
    private LineStyle6.JoinStyle joinStyle = LineStyle6.JoinStyle.unspecified;

    internal LineStyle6()
      : base()
    {
    }

    /// <summary>
    /// Maps two bytes onto the two styles. For example, (3, 9) gives rgbaPremultiplied and keeps
    /// the unspecified join style.
    /// </summary>
    internal LineStyle6(byte alphaPresence, byte colorSpace)
      : this()
    {
        switch (alphaPresence)
        {
            case 0:
                this.capStyle = LineStyle6.CapStyle.alphaNone;
                break;
            case 1:
                this.capStyle = LineStyle6.CapStyle.alphaPremuliplied;
                break;
            case 2:
                this.capStyle = LineStyle6.CapStyle.alphaUnmuliplied;
                break;
            case 3:
                this.capStyle = LineStyle6.CapStyle.rgbaPremultiplied;
                break;
            case 4:
                this.capStyle = LineStyle6.CapStyle.rgbaUnmultiplied;
                break;
            case 5:
                this.capStyle = LineStyle6.CapStyle.alphaOnly;
                break;
        }
        // The second byte is mapped on its own, so a valid colorSpace still applies when
        // alphaPresence is out of range.
        switch (colorSpace)
        {
            case 0:
                this.joinStyle = LineStyle6.JoinStyle.cmyk;
                break;
            case 1:
                this.joinStyle = LineStyle6.JoinStyle.gray;
                break;
            case 2:
                this.joinStyle = LineStyle6.JoinStyle.lab;
                break;
            case 3:
                this.joinStyle = LineStyle6.JoinStyle.rgb;
                break;
            case 4:
                this.joinStyle = LineStyle6.JoinStyle.srgb;
                break;
            case 5:
                this.joinStyle = LineStyle6.JoinStyle.indexed;
                break;
        }
    }

    internal LineStyle6.CapStyle GetCapStyle()
    {
        return this.capStyle;
    }

    internal void SetCapStyle(LineStyle6.CapStyle value) => this.capStyle = value;

    internal IntegerValue7 GetIntValue()
    {
        return this.intValue;
    }

    internal void SetIntValue(IntegerValue7 value) => this.intValue = value;

    /// <summary>
    /// Builds three entries in a fixed order: the cap style, the join style, and the integer
    /// holder.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719538), EnumTextConverter.ToDisplayName(this.capStyle)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719473), TunNameConverter.ToName(this.joinStyle)));
        // The holder is passed as a name provider rather than as text, so the entry reflects
        // whatever object is set at this moment.
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580672397), (INameProvider)this.intValue));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB() => new ConfigNode2[0];
}

/// <summary>
/// Calling this has no effect.
/// </summary>
internal sealed class EmptyHelper
{
    internal static void DoNothing()
    {
    }
}

/// <summary>
/// Collects seven image and pattern attribute bindings and applies them together. The effect
/// happens only once every binding is present.
/// </summary>
internal sealed class ImageOperator : GraphicsObjectBase
{
    private NodeBinding2 colorMapping;
    private NodeBinding2 colorDepth;
    private NodeBinding2 sourceWidth;
    private NodeBinding2 sourceHeight;
    private NodeBinding2 destinationSize;
    private NodeBinding2 patternDefineId;
    private NodeBinding2 patternPersistence;

    public override void Accept(IGraphicsContext3 ops)
    {
        // This cast throws if the context does not also implement ITableModel, and it runs before
        // the completeness check.
        ITableModel model = (ITableModel) ops;
        // If any binding is missing, nothing on the model or shadow changes, even for the bindings
        // that are present.
        if (this.colorMapping == null || this.colorDepth == null || this.sourceWidth == null || this.sourceHeight == null || this.destinationSize == null || this.patternDefineId == null || this.patternPersistence == null)
            return;
        IStyleSheet style = model.CurrentRow();
        int mapping = GraphicsObjectBase.GetIntScalar(this.colorMapping);
        style.SetNodeKind(KindConverter10.ToNodeKind(mapping));
        int depth = GraphicsObjectBase.GetIntScalar(this.colorDepth);
        // Depths outside 0 to 2 are skipped without failing, and the remaining steps still run.
        // For example, 3 leaves the effect unchanged.
        if (depth >= 0 && depth <= 2)
            style.SetEffect((ColorMode3) depth);
        int width = GraphicsObjectBase.GetIntScalar(this.sourceWidth);
        ops.GetShadow().SetSourceWidth(width);
        int height = GraphicsObjectBase.GetIntScalar(this.sourceHeight);
        ops.GetShadow().SetSourceHeight(height);
        // The point value must hold at least two floats: index 0 is used as the width and index 1
        // as the height.
        float[] size = GraphicsObjectBase.GetPointValues(this.destinationSize);
        ops.GetShadow().SetDestinationWidth(size[0]);
        ops.GetShadow().SetDestinationHeight(size[1]);
        int patternId = GraphicsObjectBase.GetIntScalar(this.patternDefineId);
        // The integer is cast to the enum without a range check.
        LayerScope persistence = (LayerScope) GraphicsObjectBase.GetIntScalar(this.patternPersistence);
        model.SetCell(patternId, persistence);
    }

    /// <summary>
    /// Uses the same byte that WriteTo appends after the attributes, so the key and the serialized
    /// tag match.
    /// </summary>
    [SpecialName]
    public override string GetKey() => GraphicsObjectBase.ToHexString(179);

    /// <summary>
    /// Writes the attributes in a fixed order and then the tag byte; this order is the layout of
    /// the output.
    /// </summary>
    public override void WriteTo(CompactBinaryWriter b)
    {
        GraphicsObjectBase.WriteAttribute(this.colorMapping, b);
        GraphicsObjectBase.WriteAttribute(this.colorDepth, b);
        GraphicsObjectBase.WriteAttribute(this.sourceWidth, b);
        GraphicsObjectBase.WriteAttribute(this.sourceHeight, b);
        GraphicsObjectBase.WriteAttribute(this.destinationSize, b);
        GraphicsObjectBase.WriteAttribute(this.patternDefineId, b);
        GraphicsObjectBase.WriteAttribute(this.patternPersistence, b);
        b.WriteByte(179);
    }

    /// <summary>
    /// Sorts an operand into a field by its link. A later operand with the same link replaces the
    /// earlier one, and an operand with any other link is ignored.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 operand)
    {
        if (operand.GetLink() == PclParameter.ColorMapping)
        {
            this.colorMapping = operand;
            return;
        }
        if (operand.GetLink() == PclParameter.ColorDepth)
        {
            this.colorDepth = operand;
            return;
        }
        if (operand.GetLink() == PclParameter.SourceWidth)
        {
            this.sourceWidth = operand;
            return;
        }
        if (operand.GetLink() == PclParameter.SourceHeight)
        {
            this.sourceHeight = operand;
            return;
        }
        if (operand.GetLink() == PclParameter.DestinationSize)
        {
            this.destinationSize = operand;
            return;
        }
        if (operand.GetLink() == PclParameter.PatternDefineID)
        {
            this.patternDefineId = operand;
            return;
        }
        if (operand.GetLink() != PclParameter.PatternPersistence)
            return;
        this.patternPersistence = operand;
    }

    public NodeBinding2 GetColorMapping()
    {
        return this.colorMapping;
    }

    public void SetColorMapping(NodeBinding2 value) => this.colorMapping = value;

    public NodeBinding2 GetColorDepth()
    {
        return this.colorDepth;
    }

    public void SetColorDepth(NodeBinding2 value) => this.colorDepth = value;

    public NodeBinding2 GetSourceWidth()
    {
        return this.sourceWidth;
    }

    public void SetSourceWidth(NodeBinding2 value) => this.sourceWidth = value;

    public NodeBinding2 GetSourceHeight()
    {
        return this.sourceHeight;
    }

    public void SetSourceHeight(NodeBinding2 value) => this.sourceHeight = value;

    public NodeBinding2 GetDestinationSize()
    {
        return this.destinationSize;
    }

    public void SetDestinationSize(NodeBinding2 value) => this.destinationSize = value;

    public NodeBinding2 GetPatternDefineId()
    {
        return this.patternDefineId;
    }

    public void SetPatternDefineId(NodeBinding2 value) => this.patternDefineId = value;

    public NodeBinding2 GetPatternPersistence()
    {
        return this.patternPersistence;
    }

    public void SetPatternPersistence(NodeBinding2 value) => this.patternPersistence = value;
}

/// <summary>
/// Moves the current row's layout origin to a point and turns on auto-close in the model.
/// </summary>
internal sealed class PageOriginOperator : GraphicsObjectBase
{
    private NodeBinding2 pageOrigin;

    /// <summary>
    /// Does nothing if no origin binding has been supplied.
    /// </summary>
    public override void Accept(IGraphicsContext3 ops)
    {
        ITableModel model = (ITableModel) ops;
        if (this.pageOrigin == null)
            return;
        float[] numArray = GraphicsObjectBase.GetPointValues(this.pageOrigin);
        float x = numArray[0];
        float y = numArray[1];
        model.CurrentRow().GetLayout().SetOrigin(new PointF(x, y));
        // Auto-close is enabled only after the origin has been set, and only when an origin
        // exists.
        model.SetAutoClose(true);
    }

    /// <summary>
    /// Tag byte 117 is shared with WriteTo.
    /// </summary>
    [SpecialName]
    public override string GetKey() => GraphicsObjectBase.ToHexString(117);

    public override void WriteTo(CompactBinaryWriter b)
    {
        GraphicsObjectBase.WriteAttribute(this.pageOrigin, b);
        b.WriteByte(117);
    }

    /// <summary>
    /// Keeps only operands whose link is the page origin; any other operand is dropped.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 operand)
    {
        if (operand.GetLink() != PclParameter.PageOrigin)
            return;
        this.pageOrigin = operand;
    }

    public NodeBinding2 GetPageOrigin()
    {
        return this.pageOrigin;
    }

    public void SetPageOrigin(NodeBinding2 value) => this.pageOrigin = value;
}

/// <summary>
/// Turns stored integer code arrays into characters and passes them, with optional spacing arrays,
/// to the model for rendering.
/// </summary>
internal sealed class TextDataOperator : GraphicsObjectBase
{
    private NodeBinding2 textData;
    private NodeBinding2 xSpacingData;
    private NodeBinding2 ySpacingData;

    /// <summary>
    /// Text data is required, while either spacing array may be absent and is then passed on as
    /// null.
    /// </summary>
    public override void Accept(IGraphicsContext3 ops)
    {
        if (this.textData == null)
            return;
        int[] destAry = GraphicsObjectBase.GetIntValues(this.textData);
        char[] chArray = new char[destAry.Length];
        // Each integer becomes one char, so 65 becomes 'A'. The character array has the same
        // length as the code array.
        for (int i = 0; i < destAry.Length; i++)
            chArray[i] = (char) destAry[i];
        int[] xSpacing = null;
        if (this.xSpacingData != null)
            xSpacing = GraphicsObjectBase.GetIntValues(this.xSpacingData);
        // The final true argument is fixed for every call made from here.
        int[] ySpacing = null;
        if (this.ySpacingData != null)
            ySpacing = GraphicsObjectBase.GetIntValues(this.ySpacingData);
        ((ITableModel) ops).Render(chArray, xSpacing, ySpacing, true);
    }

    /// <summary>
    /// Tag byte 169 is shared with WriteTo.
    /// </summary>
    [SpecialName]
    public override string GetKey() => GraphicsObjectBase.ToHexString(169);

    public override void WriteTo(CompactBinaryWriter b)
    {
        GraphicsObjectBase.WriteAttribute(this.textData, b);
        GraphicsObjectBase.WriteAttribute(this.xSpacingData, b);
        GraphicsObjectBase.WriteAttribute(this.ySpacingData, b);
        b.WriteByte(169);
    }

    /// <summary>
    /// Text data is stored in the first branch. The else branch handles the two spacing links, and
    /// any other link is ignored.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 operand)
    {
        if (operand.GetLink() == PclParameter.TextData)
        {
            this.textData = operand;
        }
        else
        {
            if (operand.GetLink() == PclParameter.XSpacingData)
            {
                this.xSpacingData = operand;
                return;
            }
            if (operand.GetLink() != PclParameter.YSpacingData)
                return;
            this.ySpacingData = operand;
        }
    }

    public NodeBinding2 GetTextData()
    {
        return this.textData;
    }

    public void SetTextData(NodeBinding2 value) => this.textData = value;

    public NodeBinding2 GetXSpacingData()
    {
        return this.xSpacingData;
    }

    public void SetXSpacingData(NodeBinding2 value) => this.xSpacingData = value;

    public NodeBinding2 GetYSpacingData()
    {
        return this.ySpacingData;
    }

    public void SetYSpacingData(NodeBinding2 value) => this.ySpacingData = value;
}

/// <summary>
/// Sets the object kind for text, vector or raster settings, or for all three at once, on the
/// current row.
/// </summary>
internal sealed class ObjectTypeOperator : GraphicsObjectBase
{
    private NodeBinding2 textObjects;
    private NodeBinding2 vectorObjects;
    private NodeBinding2 rasterObjects;
    private NodeBinding2 allObjectTypes;

    /// <summary>
    /// Only the first binding found, checked in the order text, vector, raster, then all, is
    /// applied. If both text and all are set, only the text settings change.
    /// </summary>
    public override void Accept(IGraphicsContext3 ops)
    {
        ITableModel model = (ITableModel) ops;
        ObjectKind2 result;
        if (this.textObjects != null)
        {
            int kind = GraphicsObjectBase.GetIntScalar(this.textObjects);
            // The integer is cast to ObjectKind2 without validation, so an undefined number is
            // stored as it is.
            model.CurrentRow().GetTextSettings().SetKind((ObjectKind2) kind);
            return;
        }
        if (this.vectorObjects != null)
        {
            int kind = GraphicsObjectBase.GetIntScalar(this.vectorObjects);
            model.CurrentRow().GetVectorSettings().SetKind((ObjectKind2) kind);
            return;
        }
        if (this.rasterObjects != null)
        {
            int kind = GraphicsObjectBase.GetIntScalar(this.rasterObjects);
            model.CurrentRow().GetRasterSettings().SetKind((ObjectKind2) kind);
            return;
        }
        // The combined binding is used only when none of the three specific ones is set.
        if (this.allObjectTypes == null)
            return;
        // The combined value is read once and then assigned to all three settings groups.
        result = (ObjectKind2) GraphicsObjectBase.GetIntScalar(this.allObjectTypes);
        model.CurrentRow().GetTextSettings().SetKind(result);
        model.CurrentRow().GetVectorSettings().SetKind(result);
        model.CurrentRow().GetRasterSettings().SetKind(result);
    }

    /// <summary>
    /// Tag byte 148 is shared with WriteTo.
    /// </summary>
    [SpecialName]
    public override string GetKey() => GraphicsObjectBase.ToHexString(148);

    public override void WriteTo(CompactBinaryWriter b)
    {
        GraphicsObjectBase.WriteAttribute(this.textObjects, b);
        GraphicsObjectBase.WriteAttribute(this.vectorObjects, b);
        GraphicsObjectBase.WriteAttribute(this.rasterObjects, b);
        GraphicsObjectBase.WriteAttribute(this.allObjectTypes, b);
        b.WriteByte(148);
    }

    /// <summary>
    /// Unlike the other operators, every link comparison runs here, with no early return after a
    /// match.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 operand)
    {
        if (operand.GetLink() == PclParameter.TextObjects)
        {
            this.textObjects = operand;
        }
        if (operand.GetLink() == PclParameter.VectorObjects)
        {
            this.vectorObjects = operand;
        }
        if (operand.GetLink() == PclParameter.RasterObjects)
        {
            this.rasterObjects = operand;
        }
        if (operand.GetLink() != PclParameter.AllObjectTypes)
            return;
        this.allObjectTypes = operand;
    }

    public NodeBinding2 GetTextObjects()
    {
        return this.textObjects;
    }

    public void SetTextObjects(NodeBinding2 value) => this.textObjects = value;

    public NodeBinding2 GetVectorObjects()
    {
        return this.vectorObjects;
    }

    public void SetVectorObjects(NodeBinding2 value) => this.vectorObjects = value;

    public NodeBinding2 GetRasterObjects()
    {
        return this.rasterObjects;
    }

    public void SetRasterObjects(NodeBinding2 value) => this.rasterObjects = value;

    public NodeBinding2 GetAllObjectTypes()
    {
        return this.allObjectTypes;
    }

    public void SetAllObjectTypes(NodeBinding2 value) => this.allObjectTypes = value;
}

/// <summary>
/// Resolves each binding's value to an anchor and hands a wrapped binding to the editor. It
/// remembers which anchors it has seen so that repeats can be routed differently.
/// </summary>
internal sealed class ResourceVisitor : ForwardingRule
{
    private readonly IHandler2 editor;
    private readonly IObjectResolver resolver;
    /// <summary>
    /// Nothing in this class removes anchors, so an instance remembers every anchor it has added
    /// for as long as it lives.
    /// </summary>
    private readonly HashSet<AnchorValue> visited = new HashSet<AnchorValue>();

    public ResourceVisitor(IDispatcher<IVisitorHost> edits, IHandler2 editor, IObjectResolver thelper)
      : base(edits)
    {
        this.editor = editor;
        this.resolver = thelper;
    }

    /// <summary>
    /// The first time a non-empty anchor appears, it is recorded and control falls through to the
    /// base rule. Each later time, the editor sees a ConfigBinding instead and its enabled flag
    /// becomes the result.
    /// </summary>
    public override bool Evaluate(IBindingInfo src, IVisitorHost data)
    {
        if (src.GetValue() != null)
        {
            AnchorValue anchor = this.resolver.Resolve(src.GetValue());
            // HashSet.Add returns false when the anchor is already present, so this branch handles
            // repeats only. An empty anchor is neither recorded nor treated as a repeat.
            if (!anchor.IsEmpty() && !this.visited.Add(anchor))
            {
                ConfigBinding o = new ConfigBinding(src, anchor);
                this.editor.Visit(o, data);
                return o.IsEnabled();
            }
        }
        return base.Evaluate(src, data);
    }

    /// <summary>
    /// Resolves the required value, attaches the anchor as the primary context of a FlagWithTarget,
    /// and passes it to the editor. The type arguments are not used here.
    /// </summary>
    public override void BindMember(IBindingInfo src, Type ctype, Type fieldtype, IVisitorHost data)
    {
        AnchorValue dstFieldAccessor = this.resolver.Resolve(ObjectExtensions.RequireValue(src));
        IHandler2 handler = this.editor;
        FlagWithTarget flag = new FlagWithTarget(src);
        flag.SetPrimaryContext(dstFieldAccessor);
        handler.Visit(flag, data);
    }

    /// <summary>
    /// Follows the same steps as BindMember, but wraps the binding in a ToggleStateHolder instead.
    /// </summary>
    public override void Bind(IBindingInfo src, Type ftype, IVisitorHost data)
    {
        AnchorValue dstFieldAccessor = this.resolver.Resolve(ObjectExtensions.RequireValue(src));
        IHandler2 handler = this.editor;
        ToggleStateHolder toggle = new ToggleStateHolder(src);
        toggle.SetPrimaryContext(dstFieldAccessor);
        handler.Visit(toggle, data);
    }

    /// <summary>
    /// The primary context is set only when the binding has a value, so the editor may receive a
    /// state with no context.
    /// </summary>
    public override void Apply(IBindingInfo src, IVisitorHost data)
    {
        FormFieldState state = new FormFieldState(src);
        if (src.GetValue() != null)
            state.SetPrimaryContext(this.resolver.Resolve(src.GetValue()));
        this.editor.Visit(state, data);
    }
}

/// <summary>
/// Assigns index numbers to names, records an offset for each one, and writes a table, a trailer
/// and a start-position line.
/// </summary>
internal class CrossReferenceWriter
{
    private LayeredDictionary factory;
    private int level = 0;
    /// <summary>
    /// Maps each name to its entry so that asking for the same name twice returns the same entry
    /// and index.
    /// </summary>
    private Dictionary<string, NamedRange> namesByKey = new Dictionary<string, NamedRange>();
    private List<NamedRange> names = new List<NamedRange>();
    /// <summary>
    /// Parallel to names: the entry at each index has its offset at the same index, and a null
    /// offset means none has been recorded yet.
    /// </summary>
    private List<int?> offsets = new List<int?>();
    private int startXref = 0;
    protected internal Emitter3 writer;

    internal CrossReferenceWriter(Emitter3 output, LayeredDictionary factory)
    {
        this.writer = output;
        this.factory = factory;
        // Index 0 is reserved by this entry, so names added later are numbered from 1.
        this.names.Add(new NamedRange(StringDecoder2.GetString(1580229857), 0, 0));
        // Filling the reserved slot keeps the offsets list the same length as the names list.
        this.offsets.Add(new int?(999999));
    }

    public virtual Handle CreateName(string refName) => new Handle(refName);

    /// <summary>
    /// Returns null for a null name. Otherwise it returns the existing entry, or creates one whose
    /// index equals the current list count; the third entry added gets index 3.
    /// </summary>
    public virtual NamedRange GetOrAddEntry(string childname)
    {
        if (childname == null)
            return null;
        NamedRange nameInfo = this.namesByKey.ContainsKey(childname) ? this.namesByKey[childname] : null;
        if (nameInfo == null)
        {
            int count = this.names.Count;
            nameInfo = new NamedRange(childname, count, this.level);
            this.namesByKey[childname] = nameInfo;
            this.names.Add(nameInfo);
            // A new entry has no offset until SetOffset is called for its index.
            this.offsets.Add(new int?());
        }
        return nameInfo;
    }

    /// <summary>
    /// Resolves each name in order. Null names produce null slots, and duplicates share one entry.
    /// </summary>
    public virtual NamedRange[] GetOrAddEntry(string[] names)
    {
        NamedRange[] entries = new NamedRange[names.Length];
        int index = 0;
        while (index < names.Length)
        {
            entries[index] = this.GetOrAddEntry(names[index]);
            ++index;
        }
        return entries;
    }

    /// <summary>
    /// Stores the second argument as the offset for the entry at the given index. That index must
    /// already exist in the list.
    /// </summary>
    protected internal virtual void SetOffset(int nameIndex, int parentNameIndex)
    {
        this.offsets[nameIndex] = new int?(parentNameIndex);
    }

    /// <summary>
    /// Writes a header, the fixed first line for entry 0, and then one line for each later entry
    /// that has an offset. Number formats come from a specific culture so the output does not
    /// depend on the machine's settings.
    /// </summary>
    protected internal virtual void WriteCrossReferenceTable()
    {
        NumberFormatInfo numberFormat = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;
        string offsetFormat = StringDecoder2.GetString(1580229877);
        string generationFormat = StringDecoder2.GetString(1580229764);
        // The position before the table is saved so that WriteStartXref can emit it. This method
        // must therefore run before WriteStartXref, or 0 will be written.
        this.startXref = this.writer.GetPosition();
        this.writer.WriteRaw(StringDecoder2.GetString(1580468544));
        this.writer.WriteLineEnd();
        int number = 0;
        string first = number.ToString();
        string separator = StringDecoder2.GetString(1580706615);
        number = this.offsets.Count;
        // The header holds the starting number 0 and the total count, including the reserved
        // entry. With two names added, it reads 0 and 3.
        this.writer.WriteRaw(first + separator + number.ToString());
        this.writer.WriteLineEnd();
        number = 0;
        string freeOffset = number.ToString(offsetFormat, numberFormat);
        number = 65535;
        // Entry 0 is always written with offset 0 and the number 65535, and its terminator differs
        // from the one used for the other lines.
        this.writer.WriteRaw(freeOffset + StringDecoder2.GetString(1580706615) + number.ToString(generationFormat, numberFormat) + StringDecoder2.GetString(1580229784));
        // The loop starts at 1 because entry 0 has just been written.
        for (int i = 1; i < this.offsets.Count; i++)
        {
            int? offset = this.offsets[i];
            if (offset.HasValue)
            {
                number = 0;
                this.writer.WriteRaw(offset.Value.ToString(offsetFormat, numberFormat) + StringDecoder2.GetString(1580706615) + number.ToString(generationFormat, numberFormat) + StringDecoder2.GetString(1580229805));
            }
            else
            {
                // An entry without an offset is reported on standard error by name, and no table
                // line is written for it.
                NamedRange entry = this.names[i];
                Console.Error.WriteLine(StringDecoder2.GetString(1580229798) + entry.GetName() + StringDecoder2.GetString(1580230472));
            }
        }
        this.writer.WriteLineEnd();
    }

    /// <summary>
    /// Writes the trailer token and a section with the entry count, the named entry and, if given,
    /// the parent entry.
    /// </summary>
    protected internal virtual void WriteTrailer(
      string name,
      string parentRef)
    {
        this.writer.WriteToken(StringDecoder2.GetString(1580248164));
        SectionWriter5 section = new SectionWriter5(this, this.writer);
        // The count comes from the offsets list, which includes the reserved entry 0, so it matches
        // the count written in the table header.
        section.Write(StringDecoder2.GetString(1580722842), this.offsets.Count);
        // GetOrAddEntry returns the existing entry for a known name and adds a new one for an
        // unknown name.
        section.Write(StringDecoder2.GetString(1580247978), this.GetOrAddEntry(name));
        // The parent key is written only when a parent reference is supplied.
        if (parentRef != null)
            section.Write(StringDecoder2.GetString(1580230507), this.GetOrAddEntry(parentRef));
        section.Close4();
        this.writer.WriteLineEnd();
    }

    /// <summary>
    /// Writes the position saved by WriteCrossReferenceTable; call this after that method.
    /// </summary>
    protected internal virtual void WriteStartXref()
    {
        this.writer.WriteToken(StringDecoder2.GetString(1580248098));
        this.writer.WriteNumber(this.startXref);
        this.writer.WriteLineEnd();
    }

    /// <summary>
    /// Returns the dictionary given to the constructor.
    /// </summary>
    public LayeredDictionary GetParent()
    {
        return this.factory;
    }
}
