/*
 * Gathers several separate pieces of a document and graphics engine. An SVG path element exposes
 * its segment list through a lazily created binding and offers factory methods for standalone path
 * segments. A walker scans every record in a document's object table, picks records whose
 * dictionary holds a chosen key, and rewrites the streams they reach with decoded data. The
 * remaining types are a text fragment record with parent and child links, a rotation validator
 * that accepts only quarter turns, and a stack operator that truncates toward zero.
 */
using System;
using System.IO;

[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("SVGPathElement")]
[ScopeAttribute(ElementKind.Shape)]
internal sealed class SvgPathElement : SvgPathElement2, ISvgPathData
{
    /// <summary>
    /// Shared by all three path list accessors and created on first use by whichever runs first, so
    /// the element keeps a single binding however it is reached.
    /// </summary>
    private NodeBuilder3 pathSegListBinding;

    #region Visible Instance Properties
    public SvgPathSegList PathSegList
    {
        get
        {
            if (pathSegListBinding == null)
            {
                pathSegListBinding = new NodeBuilder3(this, StringDecoder2.GetString(1580565523), AttributeKind.Animatable);
            }
            // The base value is the one the setter writes; AnimatedPathSegList reads the animated
            // value from the same binding.
            return pathSegListBinding.GetTypedValue().BaseVal;
        }
        set
        {
            if (pathSegListBinding == null)
            {
                pathSegListBinding = new NodeBuilder3(this, StringDecoder2.GetString(1580565523), AttributeKind.Animatable);
            }
            pathSegListBinding.GetTypedValue().BaseVal = value;
        }
    }
    public SvgPathSegList AnimatedPathSegList
    {
        get
        {
            if (pathSegListBinding == null)
            {
                pathSegListBinding = new NodeBuilder3(this, StringDecoder2.GetString(1580565523), AttributeKind.Animatable);
            }
            return pathSegListBinding.GetTypedValue().AnimVal;
        }
    }
    #endregion
    #region Other Instance Methods
    /// <summary>
    /// Each factory builds a new segment from its arguments alone and never adds it to PathSegList;
    /// a caller must insert it into a list itself.
    /// </summary>
    [TagAttribute("createSVGPathSegClosePath")]
    public ClosePathSegment CreateSvgPathSegClosePath()
    {
        return new ClosePathSegment();
    }
    [TagAttribute("createSVGPathSegMovetoAbs")]
    public MoveToAbsSegment CreateSvgPathSegMovetoAbs(float x, float y)
    {
        return new MoveToAbsSegment(x, y);
    }
    [TagAttribute("createSVGPathSegMovetoRel")]
    public RelativeMoveToSegment CreateSvgPathSegMovetoRel(float x, float y)
    {
        return new RelativeMoveToSegment(x, y);
    }
    [TagAttribute("createSVGPathSegLinetoAbs")]
    public FloatPoint3 CreateSvgPathSegLinetoAbs(float x, float y)
    {
        return new FloatPoint3(x, y);
    }
    [TagAttribute("createSVGPathSegLinetoRel")]
    public Angle CreateSvgPathSegLinetoRel(float x, float y)
    {
        return new Angle(x, y);
    }
    [TagAttribute("createSVGPathSegCurvetoCubicAbs")]
    public PathSegCurvetoCubicAbs CreateSvgPathSegCurvetoCubicAbs(float x, float y, float x1, float y1, float x2, float y2)
    {
        return new PathSegCurvetoCubicAbs(x, y, x1, y1, x2, y2);
    }
    [TagAttribute("createSVGPathSegCurvetoCubicRel")]
    public CurvetoCubicRelSegment CreateSvgPathSegCurvetoCubicRel(float x, float y, float x1, float y1, float x2, float y2)
    {
        return new CurvetoCubicRelSegment(x, y, x1, y1, x2, y2);
    }
    [TagAttribute("createSVGPathSegCurvetoQuadraticAbs")]
    public CurvetoQuadraticAbsSegment CreateSvgPathSegCurvetoQuadraticAbs(float x, float y, float x1, float y1)
    {
        return new CurvetoQuadraticAbsSegment(x, y, x1, y1);
    }
    [TagAttribute("createSVGPathSegCurvetoQuadraticRel")]
    public QuadraticRelSegment CreateSvgPathSegCurvetoQuadraticRel(float x, float y, float x1, float y1)
    {
        return new QuadraticRelSegment(x, y, x1, y1);
    }
    [TagAttribute("createSVGPathSegArcAbs")]
    public ArcAbsPathSegment CreateSvgPathSegArcAbs(float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag)
    {
        return new ArcAbsPathSegment(x, y, r1, r2, angle, largeArcFlag, sweepFlag);
    }
    [TagAttribute("createSVGPathSegArcRel")]
    public SvgPathSegArcRel CreateSvgPathSegArcRel(float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag)
    {
        return new SvgPathSegArcRel(x, y, r1, r2, angle, largeArcFlag, sweepFlag);
    }
    [TagAttribute("createSVGPathSegLinetoHorizontalAbs")]
    public SVGPathSegLinetoHorizontalAbs CreateSvgPathSegLinetoHorizontalAbs(float x)
    {
        return new SVGPathSegLinetoHorizontalAbs(x);
    }
    [TagAttribute("createSVGPathSegLinetoHorizontalRel")]
    public SvgPathSegLinetoHorizontalRel CreateSvgPathSegLinetoHorizontalRel(float x)
    {
        return new SvgPathSegLinetoHorizontalRel(x);
    }
    [TagAttribute("createSVGPathSegLinetoVerticalAbs")]
    public VerticalLinetoSegment CreateSvgPathSegLinetoVerticalAbs(float y)
    {
        return new VerticalLinetoSegment(y);
    }
    [TagAttribute("createSVGPathSegLinetoVerticalRel")]
    public VerticalLineToRel CreateSvgPathSegLinetoVerticalRel(float y)
    {
        return new VerticalLineToRel(y);
    }
    [TagAttribute("createSVGPathSegCurvetoCubicSmoothAbs")]
    public PathSegCubicSmoothAbs CreateSvgPathSegCurvetoCubicSmoothAbs(float x, float y, float x2, float y2)
    {
        return new PathSegCubicSmoothAbs(x, y, x2, y2);
    }
    [TagAttribute("createSVGPathSegCurvetoCubicSmoothRel")]
    public CubicSmoothRelSegment CreateSvgPathSegCurvetoCubicSmoothRel(float x, float y, float x2, float y2)
    {
        return new CubicSmoothRelSegment(x, y, x2, y2);
    }
    [TagAttribute("createSVGPathSegCurvetoQuadraticSmoothAbs")]
    public PathSegCurvetoQuadraticSmoothAbs CreateSvgPathSegCurvetoQuadraticSmoothAbs(float x, float y)
    {
        return new PathSegCurvetoQuadraticSmoothAbs(x, y);
    }
    [TagAttribute("createSVGPathSegCurvetoQuadraticSmoothRel")]
    public CurvetoQuadraticSmoothRelSegment CreateSvgPathSegCurvetoQuadraticSmoothRel(float x, float y)
    {
        return new CurvetoQuadraticSmoothRelSegment(x, y);
    }
    #endregion
}
/// <summary>
/// Runs once per document; records that fail any check are skipped quietly rather than raising an
/// error.
/// </summary>
internal sealed class DocumentAnnotationWalker
{
    #region 内部方法成员
    internal void ProcessAnnotations(DraneZo.Document document)
    {
        IDocumentCursor cursor = document.rawDocument.GetObjectTable().GetCursor();
        // Null headers, null slices, entries with no dictionary and dictionaries without the
        // selector key are all passed over, so sparse or unusual tables never stop the walk.
        foreach (RecordHeader6 header in cursor.GetRange())
        {
            if (header == null)
                continue;
            IChannelState entry = cursor.Slice(header);
            if (entry == null)
                continue;
            INamedValueMap annotation = entry.GetDictionary();
            if (annotation == null || !annotation.ContainsKey(StringDecoder2.GetString(1580725613)))
                continue;
            // The selector's text is compared by ordinary string equality against four fixed
            // values in turn; any other value matches no branch and the record is left untouched.
            string subtype = annotation[StringDecoder2.GetString(1580725613)].GetYuv().GetText();
            if (subtype == StringDecoder2.GetString(1580483708))
                ProcessReferencedStreams(annotation);
            else if (subtype == StringDecoder2.GetString(1580250535))
                ProcessOwnStream(annotation);
            else if (subtype == StringDecoder2.GetString(1580292658))
                ProcessFlaggedStream(annotation);
            else if (subtype == StringDecoder2.GetString(1580727635))
                ProcessNamedStreams(annotation);
        }
    }
    #endregion

    #region 私有静态方法成员
    /// <summary>
    /// Resolves the referenced value to its owner or itself. A target that has its own stream is
    /// rewritten directly; otherwise each item in its Sdl collection is rewritten, and a target
    /// with neither is ignored.
    /// </summary>
    private static void ProcessReferencedStreams(INamedValueMap annotation)
    {
        if (!annotation.ContainsKey(StringDecoder2.GetString(1580249440)))
            return;
        IStreamObject target = NodeTraversal2.GetOwnerOrSelf(annotation[StringDecoder2.GetString(1580249440)]);
        if (target.HasAbma())
        {
            ReencodeStream(target.GetAbma());
        }
        else
        {
            if (!target.HasSdl())
                return;
            foreach (IStreamObject item in target.GetSdl())
                ReencodeStream(item.GetAbma());
        }
    }
    /// <summary>
    /// Runs no checks: the annotation's own stream is rewritten whenever the selector matches.
    /// </summary>
    private static void ProcessOwnStream(INamedValueMap annotation)
    {
        ReencodeStream(annotation.GetPdfValue().GetAbma());
    }
    private static void ProcessFlaggedStream(INamedValueMap annotation)
    {
        // The rewrite happens only when the key is present and its integer value is exactly 1; 0,
        // 2 or a missing key all leave the stream alone.
        if (!annotation.ContainsKey(StringDecoder2.GetString(1580231879)) || annotation[StringDecoder2.GetString(1580231879)].GetSm().GetInt32() != 1)
            return;
        ReencodeStream(annotation.GetPdfValue().GetAbma());
    }
    private static void ProcessNamedStreams(INamedValueMap annotation)
    {
        // All three conditions must hold: the first key present, its text equal to a fixed value,
        // and the second key present. Failing any of them returns before that second key is read.
        if (!annotation.ContainsKey(StringDecoder2.GetString(1580230355)) || annotation[StringDecoder2.GetString(1580230355)].GetYuv().GetText() != StringDecoder2.GetString(1580665675) || !annotation.ContainsKey(StringDecoder2.GetString(1580228809)))
            return;
        INamedValueMap entries = annotation[StringDecoder2.GetString(1580228809)].GetDictionary();
        if (entries == null)
            return;
        // Every value in the nested dictionary is treated as a stream object and rewritten in
        // turn.
        foreach (IStreamObject entry in entries.GetValues())
        {
            PdfStream resources = entry.GetAbma();
            ReencodeStream(resources);
        }
    }
    /// <summary>
    /// The data is read out and decoded before SetData is called, because SetData replaces the
    /// stream contents and its parameters are read back from the same stream.
    /// </summary>
    private static void ReencodeStream(PdfStream resources)
    {
        // A stream whose dictionary has this key pointing to a null object is left unchanged; a
        // stream without the key at all goes on to be rewritten.
        if (((INamedValueMap)resources).ContainsKey(StringDecoder2.GetString(1580232699)) && ((INamedValueMap)resources)[StringDecoder2.GetString(1580232699)].GetObject() == null)
            return;
        IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Standard);
        ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Standard);
        // The buffer is sized from the raw stream's Length, and one Read call fills it starting at
        // offset 0.
        byte[] buffer = new byte[resources.GetStreamData().GetRawStream().Length];
        resources.GetStreamData().GetRawStream().Read(buffer, 0, buffer.Length);
        byte[] array = codec.Decode(buffer, Array.Empty<object>());
        // The decoded bytes are stored with a freshly created standard filter while the stream's
        // existing parameters are kept.
        resources.GetStreamData().SetData(filter, resources.GetStreamData().GetParameters(), new MemoryStream(array));
    }
    #endregion
}
internal abstract partial class TextFragmentBase : Fragment
{
    #region Fields & Constants
    private ContentRegion owner;
    private DraneZo.Text.TextFragment fragment;
    private int lineIndex;
    private int columnIndex;
    private DraneZo.Rectangle bounds;
    /// <summary>
    /// Parent and child link fragments into a chain, one step each way; the class only stores the
    /// links and checks nothing about them.
    /// </summary>
    private Fragment parent;
    private Fragment child;

    #endregion
    #region Constructors
    /// <summary>
    /// Owner starts as the default ContentRegion, and the text fragment, parent and child stay null
    /// until their setters are called.
    /// </summary>
    internal TextFragmentBase(DraneZo.Rectangle rectangle, int lineIndex, int columnIndex)
    {
        SetBounds(rectangle);
        SetLineIndex(lineIndex);
        SetColumnIndex(columnIndex);
        SetOwner(default(ContentRegion));
    }
    #endregion
    #region Methods
    internal ContentRegion GetOwner()
    {
        return owner;
    }
    internal void SetOwner(ContentRegion type)
    {
        owner = type;
    }
    internal DraneZo.Text.TextFragment GetFragment()
    {
        return fragment;
    }
    internal void SetFragment(DraneZo.Text.TextFragment fragment)
    {
        this.fragment = fragment;
    }
    internal int GetLineIndex()
    {
        return lineIndex;
    }
    internal void SetLineIndex(int lineIndex)
    {
        this.lineIndex = lineIndex;
    }
    internal int GetColumnIndex()
    {
        return columnIndex;
    }
    internal void SetColumnIndex(int columnIndex)
    {
        this.columnIndex = columnIndex;
    }
    internal DraneZo.Rectangle GetBounds()
    {
        return bounds;
    }
    internal void SetBounds(DraneZo.Rectangle rectangle)
    {
        bounds = rectangle;
    }
    public Fragment GetParent()
    {
        return parent;
    }
    public void SetParent(Fragment value)
    {
        parent = value;
    }
    public Fragment GetChild()
    {
        return child;
    }
    public void SetChild(Fragment value)
    {
        child = value;
    }
    /// <summary>
    /// Each concrete fragment type decides how it dispatches to the visitor.
    /// </summary>
    public abstract void Accept(IVisitor2 visitor);
    #endregion
}
internal sealed class RotationChecker : NumberFactory.GraphicsStateBase
{
    #region Other Instance Methods
    /// <summary>
    /// The index argument is ignored, and the base evaluation always uses index 0.
    /// </summary>
    public override Value2 Evaluate(int index, ParseContext context, bool resolve, bool inherit)
    {
        Value2 value = base.Evaluate(0, context, resolve, inherit);
        int rotation = 0;
        // A missing value counts as a rotation of 0, which passes the check, so null is returned
        // unchanged.
        if (value != null)
            rotation = value.AsValue().GetSlot();
        // Accepts only whole quarter turns up to three in either direction: 0, ±90, ±180 and ±270.
        // For example, 360 gives 360/90 = 4, which is greater than 3, so it is rejected, and 45
        // leaves a remainder of 45, so it is rejected too.
        if (System.Math.Abs(rotation) % 90 == 0 && System.Math.Abs(rotation) / 90 <= 3)
            return value;
        // The error message includes the rejected rotation and the name of the operator being
        // parsed, so the offending instruction can be found.
        throw new LabelledItem(StringDecoder2.GetString(1579546425) + rotation.ToString() + StringDecoder2.GetString(1579546599) + context.GetCurrentOperator().GetName());
    }
    #endregion
}
internal sealed class TruncateOperator : ValidatedArgumentBase
{
    #region Other Instance Methods
    public override void Execute(OperandStack stack)
    {
        // Pops one operand, converts it to double and truncates toward zero before pushing the
        // result, so 2.7 becomes 2 and -2.7 becomes -2, unlike a floor.
        stack.Push((StackValue)Math.Truncate((double)stack.Pop()));
    }
    #endregion
}
