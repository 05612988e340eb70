/*
 * Builds a GDI+ path from a text path expression and scales it into a target frame. GetGeometry
 * parses lazily on its first call. ParseSegments first records which constants the named formulas
 * reach, then splits the expression at command letters into symbol groups of cached operands and
 * hands them to PathRenderer. BuildPath walks the resulting geometry, pen point by pen point, into
 * figures and then flips, scales and offsets the whole path. Operand tokens resolve through
 * ResolveValue, ResolveKind and EvaluateReference: "$n" reads the constants list, "?name" reads
 * the named formulas, plain numbers are parsed, and anything else becomes an expression.
 * ShapeStateFactory hands out one shared flags object whose IsLocked depends on the node name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

/// <summary>
/// Represents a shape node whose outline is described by path commands.
/// </summary>
/// <remarks>
/// The shape node is just for generating shape path.
/// </remarks>
internal sealed class PathShape5 : ShapeGeometry5
{
    /// <summary>
    /// The named formulas dict.
    /// </summary>
    private Hashtable _definitions = new Hashtable();
    /// <summary>
    /// The constants.
    /// </summary>
    internal List<float> _constants = new List<float>();
    /// <summary>
    /// The created operands dict.
    /// </summary>
    private Hashtable _operandCache;
    /// <summary>
    /// Whether a constant is referenced by a scaled formula.
    /// </summary>
    private Hashtable _constantScaled = new Hashtable();
    /// <summary>
    /// The value kind dict.
    /// </summary>
    private Hashtable _kindCache = new Hashtable();
    /// <summary>
    /// The calculated value dict.
    /// </summary>
    private Hashtable _valueCache = new Hashtable();
    internal string Title2;
    /// <summary>
    /// Coordinate system width.
    /// </summary>
    internal int _coordinateWidth;
    /// <summary>
    /// Coordinate system height.
    /// </summary>
    internal int _coordinateHeight;
    /// <summary>
    /// Connection site
    /// </summary>
    internal string _connectionSite;
    /// <summary>
    /// The coordinate sets.
    /// </summary>
    internal List<CoordinateSet> children = new List<CoordinateSet>();
    /// <summary>
    /// The segments.
    /// </summary>
    private List<SymbolGroup> _segments;
    /// <summary>
    /// The style state.
    /// </summary>
    private RenderSettings _styleState;
    /// <summary>
    /// Constructs a shape node.
    /// </summary>
    public PathShape5()
    {
    }

    /// <summary>
    /// Gets whether the user defines coordinate system.
    /// </summary>
    internal bool HasFixedSize()
    {
        // A nonzero width or height is enough to count as a user coordinate system. When both are
        // zero, BuildPath keeps Bounds as the source box and ResolveValue does not rescale
        // constants.
        return _coordinateWidth != 0 || _coordinateHeight != 0;
    }
    /// <summary>
    /// Gets the named formulas.
    /// </summary>
    internal Hashtable GetDefinitions()
    {
        // Returns the live table rather than a copy, so later AddDefinition calls are visible to
        // anyone holding it.
        return this._definitions;
    }

    /// <summary>
    /// Generates shape path as the specified rectangle frame.
    /// </summary>
    /// <param name="frame">Specified rectangle frame.</param>
    /// <param name="fill">Whether it requests fill the path.</param>
    /// <param name="stroke">Whether it requests stroke the path.</param>
    /// <returns>Shape path.</returns>
    public override GraphicsPath BuildPath(RectangleF frame, bool fill, bool stroke)
    {
        PointF ptCurrent;
        GraphicsPath result = new GraphicsPath();

        // GetGeometry parses only when no geometry is cached, so repeated BuildPath calls reuse
        // the same segments.
        foreach (PolygonBuilder pathSegment in GetGeometry())
        {
            // When both fill and stroke are requested, a segment must pass both checks to be
            // drawn.
            if (fill && !pathSegment.IsVisible())
                continue;
            if (stroke && !pathSegment.IsLocked())
                continue;

            // ptCurrent is the pen position. Every branch below draws from it and must leave it at
            // the segment's end point so the next segment connects.
            PointF initPoint = pathSegment.GetOrigin();
            ptCurrent = new PointF(initPoint.X, initPoint.Y);
            result.StartFigure();
            foreach (SegmentItem segmentLayer in pathSegment.GetBuilder())
            {
                if (segmentLayer is PointLabel)
                {
                    PointF pt = ((PointLabel)segmentLayer).GetLocation();
                    result.AddLine(ptCurrent, pt);
                    ptCurrent = pt;
                }
                else if (segmentLayer is ArcSegment)
                {
                    ArcSegment arcSeg = (ArcSegment)segmentLayer;
                    PointF rectStart = arcSeg.cbav();
                    SizeF rectSize = arcSeg.cbax();
                    // A degenerate arc rectangle adds nothing, and the pen is not moved to the
                    // arc's end point.
                    if (rectSize.Width <= 0 || rectSize.Height <= 0)
                        continue;
                    result.AddArc(new RectangleF(rectStart, rectSize), arcSeg.cbay(), arcSeg.cbaz());
                    ptCurrent = arcSeg.cbaw();
                }
                else if (segmentLayer is PointTriplet)
                {
                    PointTriplet segBezier = (PointTriplet)segmentLayer;
                    PointF start = segBezier.FirstPoint();
                    PointF last = segBezier.SecondPoint();
                    // The start point is captured before ptCurrent is overwritten with the curve's
                    // end point. Swapping these two lines would draw the curve from its own end.
                    PointF startPoint = ptCurrent;
                    ptCurrent = segBezier.ThirdPoint();
                    result.AddBezier(startPoint, start, last, ptCurrent);
                }
                else if (segmentLayer is PolyLineSegment)
                {
                    foreach (PointF pt in ((PolyLineSegment)segmentLayer).bevg())
                    {
                        result.AddLine(ptCurrent, pt);
                        ptCurrent = pt;
                    }
                }
                else if (segmentLayer is CurveSegment)
                {
                    CurveSegment segPoly = (CurveSegment)segmentLayer;
                    // AddBeziers needs a start point followed by three points per curve, so the
                    // pen is prepended. For example, six points from snq give seven, which makes
                    // two cubic curves, and the pen ends on the last point.
                    PointF[] arrPointsNew = new PointF[segPoly.snq().Length + 1];
                    arrPointsNew[0] = ptCurrent;
                    for (int i = 0; i < segPoly.snq().Length; i++)
                    {
                        ptCurrent = segPoly.snq()[i];
                        arrPointsNew[i + 1] = ptCurrent;
                    }
                    result.AddBeziers(arrPointsNew);
                }
                else if (segmentLayer is MoveSegment)
                    ptCurrent = ((MoveSegment)segmentLayer).avqb();
                else if (segmentLayer is PolygonGeometry)
                {
                    // Nothing is added for this segment type; only its last point becomes the new
                    // pen position.
                    PointF[] pts = ((PolygonGeometry)segmentLayer).GetPoints();
                    ptCurrent = pts[pts.Length - 1];
                }
            }
            // Closing is decided per figure, so open and closed figures can share one path.
            if (pathSegment.IsClosed())
                result.CloseFigure();
        }

        // The transform is built once and applied to the whole accumulated path after all
        // figures have been added.
        RectangleF rect = new RectangleF(Bounds.Location, Bounds.Size);
        if (HasFixedSize())
        {
            rect.Width = frame.Width;
            rect.Height = frame.Height;
        }
        RectangleHelper.vca(result);
        Matrix matrix1 = new Matrix();
        // Matrix calls prepend by default, so each later call acts on points before the earlier
        // ones. Translating by the center, flipping, and translating back mirrors about the source
        // box center.
        float tw = rect.X + rect.Width / 2;
        float th = rect.Y + rect.Height / 2;
        matrix1.Translate(tw, th);
        matrix1.Scale(FlipHorizontal ? -1 : 1, FlipVertical ? -1 : 1);
        matrix1.Translate(-tw, -th);

        float ratiow = 1, ratioh = 1;
        // For a frame 200 wide and a box 100 wide, ratiow is 2. A box with no positive area keeps
        // both ratios at 1, which also keeps the divisions further down finite.
        if (rect.Width > 0 && rect.Height > 0)
        {
            ratiow = frame.Width / rect.Width;
            ratioh = frame.Height / rect.Height;
            matrix1.Scale(ratiow, ratioh);
        }

        // With a Transform set, it is multiplied in and the frame's X and Y are not added.
        if (Transform != null)
        {
            matrix1.Multiply(Transform);
            result.Transform(matrix1);
        }
        else
        {
            // The prepended translation is applied before the scale, so it is divided by the
            // ratio. For frame.X 30 and ratiow 2, points move 15 and then scale to 30.
            matrix1.Translate(frame.X / ratiow, frame.Y / ratioh);
            result.Transform(matrix1);
        }
        return result;
    }

    /// <summary>
    /// Gets bounds rectangle from the client rectangle.
    /// </summary>
    /// <param name="rect">The client rectangle.</param>
    /// <returns>Bounds rectangle.</returns>
    public override RectangleF AdjustBounds(RectangleF rect)
    {
        // The connection site holds left, top, right and bottom tokens, each resolved by
        // ResolveValue. For "0 0 100 50" the result is (0, 0, 100, 50). Extra tokens are ignored,
        // and an empty token from a doubled space resolves to 0.
        if (string.IsNullOrEmpty(this._connectionSite))
            return rect;
        int len = 4;

        string[] splits = this._connectionSite.Trim().Split(' ');
        if (splits.Length < len)
            return rect;
        float[] pts = new float[len];
        for (int i = 0; i < len; i++)
            pts[i] = this.ResolveValue(splits[i].Trim());

        float width = pts[2] - pts[0];
        float height = pts[3] - pts[1];

        if (width <= 0 || height <= 0)
            return rect;
        return new RectangleF(pts[0], pts[1], width, height);
    }

    /// <summary>
    /// Segments to create the shape path.
    /// </summary>
    ///<return>The path segments. </return>
    public override ShapeGroup GetGeometry()
    {
        // An empty expression replaces any cached geometry with an empty group on every call.
        if (string.IsNullOrEmpty(this.GetExpression()))
        {
            BuiltGeometry = new ShapeGroup();
            return BuiltGeometry;
        }
        if (BuiltGeometry == null)
        {
            // The operand and value caches are recreated before parsing, so operands and values
            // from an earlier parse are not reused.
            this._segments = new List<SymbolGroup>();
            this._operandCache = new Hashtable();
            this.BuiltGeometry = new ShapeGroup();
            this._valueCache = new Hashtable();
            this.ParseSegments(this.GetExpression());
            if (this.GetPathBuilder().auyk() != null)
                BuiltGeometry.rqn(this.GetPathBuilder().auyk());
        }
        return BuiltGeometry;
    }

    /// <summary>
    /// Gets the point changed by adjustvalue
    /// </summary>
    /// <param name="shapStr"></param>
    /// <returns></returns>
    private ArrayList ExtractTokens(string shapStr)
    {
        ArrayList pointList = new ArrayList();
        // The first alternative takes word tokens with an optional minus sign; the second takes
        // "?name" and drops the question mark. For "?f1 * -2" the list is "f1" and "-2". Because
        // "$" is not a word character, "$3" yields only "3".
        Regex pointValuePattern = new Regex(@"(-?\w+)|(\?\w+)");
        foreach (Match m in pointValuePattern.Matches(shapStr))
        {
            string pointVal = m.Value;
            if (pointVal.StartsWith("?"))
                pointList.Add(pointVal.Substring(1));
            else
                pointList.Add(pointVal);
        }
        return pointList;
    }
    /// <summary>
    /// Maps each named formula's name to the tokens its expression mentions. CollectReachable later
    /// reads this map through anzz.
    /// </summary>
    private BidirectionalMap BuildReferenceMap(Hashtable shapeHash)
    {
        BidirectionalMap pointList = new BidirectionalMap();
        foreach (string pointval in shapeHash.Keys)
        {
            FormulaEvaluator shapeone = (FormulaEvaluator)shapeHash[pointval];
            ArrayList pList = this.ExtractTokens(shapeone.Expression());
            pointList.AddMapping(pointval, pList);
        }
        return pointList;
    }
    private Hashtable CollectReferences(string fileStr)
    {
        Hashtable tempht = new Hashtable();
        // Used as a set: each name that follows a "?" is stored once with the value true.
        Regex tempRegex = new Regex(@"\?\w+");
        foreach (Match m in tempRegex.Matches(fileStr))
        {
            string tVal = m.Value.Substring(1);
            if (!(tempht.ContainsKey(tVal)))
                tempht[tVal] = true;
        }
        return tempht;
    }
    /// <summary>
    /// Breadth-first walk from node over the anzz adjacency. The visited table stops cyclic
    /// references from looping, and the start node itself is always in the result.
    /// </summary>
    private Hashtable CollectReachable(string node, BidirectionalMap funchash)
    {
        Hashtable n_dict = new Hashtable();
        ArrayList queue = new ArrayList();
        queue.Add(node);
        while (queue.Count > 0)
        {
            object curNode = queue[0];
            queue.RemoveAt(0);
            if (!n_dict.ContainsKey(curNode))
            {
                n_dict.Add(curNode, true);
                if (funchash.anzz.ContainsKey(curNode))
                {
                    foreach (string onenode in ((Hashtable)funchash.anzz[curNode]).Keys)
                        queue.Add(onenode);
                }
            }
        }
        return n_dict;
    }

    /// <summary>
    /// Judge the const node who has special node;
    /// </summary>
    /// <param name="newnode"></param>
    /// <param name="constnode"></param>
    /// <param name="funchash"></param>
    /// <returns></returns>
    private bool ReferencesConstant(string newnode, PathShape5 constnode, BidirectionalMap funchash)
    {
        // Keeps only reachable names that this expression also references as "?name". It returns
        // true on the first one whose EvaluateReference against newnode reports ajme, and false
        // when none do.
        Hashtable shapehash = CollectReachable(newnode, funchash);
        List<string> commonnode = new List<string>();
        Hashtable tempht = this.CollectReferences(constnode.GetExpression());
        foreach (string node in shapehash.Keys)
            if (tempht.ContainsKey(node))
                commonnode.Add(node);
        foreach (string onenode in commonnode)
        {
            if (this.EvaluateReference("?" + onenode, newnode).ajme)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Judge every const node has special node
    /// </summary>
    private void MarkConstantReferences()
    {
        // Each constant is checked under the key "$i" matching its list index. ResolveValue reads
        // these flags, which is why ParseSegments runs this before creating any segment.
        BidirectionalMap funchash = BuildReferenceMap(GetDefinitions());
        for (int i = 0; i < this._constants.Count; i++)
        {
            string noden = "$" + i.ToString();
            bool hashnext = ReferencesConstant(noden, this, funchash);
            this._constantScaled[noden] = hashnext;
        }
    }
    /// <summary>
    /// Split the path string to many simple segments.
    /// </summary>
    /// <param name="fileStr"></param>
    private void ParseSegments(string fileStr)
    {
        if (string.IsNullOrEmpty(fileStr))
            return;
        this.MarkConstantReferences();
        // i0 is the start of the current segment, and bspace starts true so the first character
        // can open one. A command letter opens a segment only at the start or after whitespace.
        // For example, "M 0 0 L 10 10" splits into "M 0 0 " and "L 10 10".
        int i0 = -1;
        bool bspace = true;
        for (int i = 0; i < fileStr.Length; i++)
        {
            char c = fileStr[i];
            if (bspace)
            {
                if (c == 'M' || c == 'L' || c == 'C' || c == 'Z' || c == 'N' || c == 'F' || c == 'S' || c == 'T' || c == 'U' || c == 'A' || c == 'B' || c == 'W' || c == 'V' || c == 'X' || c == 'Y' || c == 'Q' || c == 'G')
                {
                    if (i0 != -1)
                        this.AddSegment(fileStr.Substring(i0, i - i0));
                    i0 = i;
                }
            }
            bspace = Char.IsWhiteSpace(c);
        }
        // i0 is -1 when no command letter was found, and then no last segment is added.
        if (i0 != -1 && i0 < fileStr.Length)
            this.AddSegment(fileStr.Substring(i0));

        // Segments are only collected here; turning them into geometry is left to PathRenderer
        // once the whole string is split.
        PathRenderer pathWorker = new PathRenderer(this, _segments);
        pathWorker.bpdj();
    }

    /// <summary>
    /// Store the shape keyvalue 
    /// </summary>
    /// <param name="key"></param>
    /// <param name="strpathshape"></param>
    internal void AddDefinition(string key, string strpathshape)
    {
        if (string.IsNullOrEmpty(key))
            return;
        // Hashtable.Add throws on a duplicate key, so each formula name can be defined once. A
        // null or empty key is ignored.
        this._definitions.Add(key, new FormulaEvaluator(this, strpathshape));
    }
    /// <summary>
    /// Store constants
    /// </summary>
    internal void ParseConstants(string constantShape)
    {
        if (string.IsNullOrEmpty(constantShape))
            return;
        // Empty pieces from repeated spaces are skipped, so a piece's position gives its "$n"
        // index. For "10  20", $0 is 10 and $1 is 20.
        string[] constants = constantShape.Trim().Split(' ');
        foreach (string constant in constants)
        {
            if (!string.IsNullOrEmpty(constant))
            {
                this._constants.Add((float)NumberFormatter.aped(constant));
            }
        }
    }

    /// <summary>
    /// Get pointValue
    /// </summary>
    /// <param name="pointValue"></param>
    /// <returns></returns>
    internal float ResolveValue(string pointValue)
    {
        if (string.IsNullOrEmpty(pointValue))
            return 0;
        float pvalue = 0;

        char first = pointValue[0];
        switch (first)
        {
            case '$':
                // The digits after "$" index the constants list. A flagged constant in a
                // fixed-size shape is scaled by the smaller ratio. For example, BottomRow 200 over
                // width 100 gives 2 and RightColumn 150 over height 100 gives 1.5, so 10 becomes
                // 15.
                int num = NumberFormatter.apee(pointValue.Substring(1));
                pvalue = (float)ValueConverter.ObjectToSingle(this._constants[num]);
                if (this.HasFixedSize() && ((bool)this._constantScaled[pointValue]))
                {
                    float x = this.BottomRow / this.Bounds.Width;
                    float y = this.RightColumn / this.Bounds.Height;
                    pvalue *= Math.Min(x, y);
                }
                break;
            case '?':
                string value = pointValue.Substring(1);
                // A formula's value is computed once and cached. An unknown name yields 0 and is
                // not cached.
                if (this._valueCache.ContainsKey(value))
                    pvalue = (float)this._valueCache[value];
                else if (this._definitions.ContainsKey(value))
                {
                    pvalue = ((FormulaEvaluator)(this._definitions[value])).EvaluateNumber();
                    this._valueCache.Add(value, pvalue);
                }
                break;
            default:
                // Anything that is neither numeric nor prefixed is evaluated through a new
                // Expression2 on every call, without caching.
                if (DoubleFormatter.stv(pointValue))
                {
                    pvalue = (float)NumberFormatter.aped(pointValue);
                }
                else
                {
                    Expression2 onenode = new Expression2(this, pointValue);
                    pvalue = onenode.MeasureWidth();
                }
                break;
        }
        return pvalue;
    }

    /// <summary>
    /// Get the point changelength
    /// </summary>
    /// <param name="pointValue"></param>
    /// <returns></returns>
    internal EvalValue ResolveKind(string pointValue)
    {
        // Constants, literals, empty input and unknown names are all Const. Only "height" gives
        // LengthX and "r" gives LengthY, and kinds of "?name" formulas are cached in _kindCache.
        if (string.IsNullOrEmpty(pointValue))
            return EvalValue.Const;
        EvalValue pType = EvalValue.Const;
        char first = pointValue[0];
        switch (first)
        {
            case '$':
                pType = EvalValue.Const;
                break;
            case '?':
                string value = pointValue.Substring(1);
                if (this._kindCache.ContainsKey(value))
                    pType = (EvalValue)this._kindCache[value];
                else if (this._definitions.ContainsKey(value))
                {
                    pType = ((FormulaEvaluator)(this._definitions[value])).EvaluateValue();
                    this._kindCache.Add(value, pType);
                }
                break;
            default:
                if (DoubleFormatter.stv(pointValue))
                    pType = EvalValue.Const;
                else
                {
                    if (pointValue == "width" || pointValue == "#width")
                        pType = EvalValue.Const;
                    if (pointValue == "height")
                        pType = EvalValue.LengthX;
                    if (pointValue == "r")
                        pType = EvalValue.LengthY;
                }
                break;
        }
        return pType;
    }

    /// <summary>
    /// Get the point ischanged.
    /// </summary>
    /// <param name="pointValue"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    internal TaggedValue EvaluateReference(string pointValue, string key)
    {
        // Empty input returns a default TaggedValue. A "$" token marks IsDirty and ajme only when
        // it equals key. A "?name" token delegates to that formula's EvaluateDetailed with the
        // same key. A numeric literal sets IsVisible and carries its value in Payload.
        TaggedValue pType = new TaggedValue();
        if (string.IsNullOrEmpty(pointValue))
            return pType;
        char first = pointValue[0];
        switch (first)
        {
            case '$':
                if (pointValue == key)
                {
                    pType.IsDirty = true;
                    pType.ajme = true;
                }
                return pType;
            case '?':
                string value = pointValue.Substring(1);
                if (this._definitions.ContainsKey(value))
                    return ((FormulaEvaluator)(this._definitions[value])).EvaluateDetailed(key);
                return pType;
            default:
                if (DoubleFormatter.stv(pointValue))
                {
                    float va = (float)NumberFormatter.aped(pointValue);
                    pType.IsVisible = true;
                    pType.Payload = va;
                }
                return pType;
        }
    }
    /// <summary>
    /// Create shape path segment .
    /// </summary>
    /// <param name="pathSegment">The shape path segment.</param>
    private void AddSegment(string pathSegment)
    {
        // After trimming, the first character is the command letter. The rest is split on single
        // spaces, skipping empty pieces, into operands in order.
        pathSegment = pathSegment.Trim();
        if (pathSegment.Length == 0)
            return;
        SymbolGroup segment = new SymbolGroup(pathSegment[0]);
        pathSegment = pathSegment.Substring(1).Trim();
        if (!string.IsNullOrEmpty(pathSegment))
        {
            string[] strpoints = pathSegment.Split(' ');
            foreach (string s in strpoints)
            {
                if (!string.IsNullOrEmpty(s))
                    segment.AddItem(this.CreateOperand(s));
            }
        }
        this._segments.Add(segment);
    }

    /// <summary>
    /// Creates the segment point node.
    /// </summary>
    /// <param name="pointval"></param>
    /// <returns></returns>
    private Operand CreateOperand(string pointval)
    {
        pointval = pointval.Trim();
        // Operands are shared by token text within one parse, and the cache is reset by
        // GetGeometry. A null result is not cached, so an unrecognized token is examined again
        // each time it appears.
        if (this._operandCache.ContainsKey(pointval))
            return (Operand)this._operandCache[pointval];
        Operand pointNode = null;

        char first = pointval[0];
        if (first == '$' || first == '?')
            pointNode = new NamedFontMetric(this, pointval);
        else if (DoubleFormatter.stv(pointval))
        {
            float val = (float)NumberFormatter.aped(pointval);
            pointNode = new ConstantOperand(this, val);
        }
        else
        {
            // An Expression2 is created only when abnm reports a nonzero kind; otherwise the
            // operand stays null.
            OperandKind oecTotal = Expression2.abnm(pointval);
            if (oecTotal != 0)
            {
                pointNode = new Expression2(this, oecTotal);
            }
        }

        if (pointNode != null)
            this._operandCache.Add(pointval, pointNode);
        return pointNode;
    }

    internal void SetSkipFill(bool value)
    {
        // Writes the given value through IsClosed.
        this.IsClosed = value;
    }

    internal RenderSettings GetStyleState()
    {
        return this._styleState;
    }
    /// <summary>
    /// GetStyleState returns null until this has been called once; after that, both return the same
    /// instance.
    /// </summary>
    internal RenderSettings EnsureStyleState()
    {
        if (this._styleState == null)
            this._styleState = new RenderSettings(this);
        return this._styleState;
    }
    internal override bool IsFillDisabled()
    {
        // Without a style state, fill is never reported as disabled.
        return this._styleState != null && this._styleState.atsh;
    }
}

/// <summary>
/// One SheetFlags instance is reused, so each Resolve call changes the object that earlier calls
/// returned. IsLocked is true only when bcpg is exactly "FillEffects".
/// </summary>
internal sealed class ShapeStateFactory : NodeFilter
{
    private SheetFlags _state;
    #region Ctor
    public ShapeStateFactory()
    {
        _state = new SheetFlags();
    }
    #endregion

    /// <summary>
    /// Gets the state for the specified node.
    /// </summary>
    ///<return>The node state. </return>
    public SheetFlags Resolve(Node node)
    {
        if (node.bcpg == "FillEffects")
        {
            _state.IsLocked = true;
        }
        else
        {
            _state.IsLocked = false;
        }
        return _state;
    }
}
