/// <summary>
/// Gathers unrelated spreadsheet helpers in one place. SerialRecord.Read pulls tokens from a
/// RecordReader4 and fills fields by token kind until kind 0 arrives. GeometryHelper computes
/// axis-aligned bounds and grows an accumulated rectangle from transformed corners. DualSlotNode,
/// BottomAlignedTextBox, RemoteCallHelper and HomogeneousVector each stand alone, and
/// RemoteCallHelper sends every call through ResourceLoader2. CellRangeEnumerator2 shares a values
/// array, a cursor position and a lazily loaded default with a CallCounter, so its seek, fill and
/// read methods all act on that one position.
/// </summary>
internal sealed class SerialRecord
{

    /// <summary>
    /// Set only by the constructor, which Read calls with its own context.
    /// </summary>
    [FieldFlag]
    internal ParseContext Source;

    /// <summary>
    /// Written as global:: because the nested CellRef class below hides the top-level name inside
    /// SerialRecord. Read fills it from a kind-1 token through global::CellRef.awwp.
    /// </summary>
    internal global::CellRef Header;

    /// <summary>
    /// Filled from a kind-2 token through reader.bqzd. It stays 0 when the stream has no such
    /// token.
    /// </summary>
    internal uint RowCount;

    /// <summary>
    /// Filled from a kind-3 token through the same bqzd call as RowCount.
    /// </summary>
    internal uint ColumnCount;

    /// <summary>
    /// Filled from a kind-4 token through ChunkHolder.Read.
    /// </summary>
    internal ChunkHolder Theme;

    /// <summary>
    /// Filled from a kind-5 token.
    /// </summary>
    internal BlockList Blocks;

    /// <summary>
    /// Read has no case for this field or for TopAnchor, BottomAnchor, Range, Marker, RangeBinding
    /// and Validation, so they stay null after Read.
    /// </summary>
    internal StyleRef LeftAnchor;

    /// <summary>
    /// Unlike Header and Footer, this is the nested empty CellRef, because the bare name resolves
    /// to the nested class here.
    /// </summary>
    internal CellRef TopAnchor;

    internal CellRef BottomAnchor;

    internal RangeSlot Range;

    internal UnusedMarker Marker;

    /// <summary>
    /// Filled from a kind-11 token.
    /// </summary>
    internal PayloadMessage4 Payload;

    /// <summary>
    /// Filled from a kind-12 token with the same reader call as Header.
    /// </summary>
    internal global::CellRef Footer;

    internal ValueSlot RangeBinding;

    /// <summary>
    /// Filled from a kind-14 token.
    /// </summary>
    internal ComponentReader Comments;

    internal ChartRef Validation;

    internal SerialRecord(ParseContext context)
    {

        Source = context;
    }

    /// <summary>
    /// Builds a record by reading tokens one at a time until a kind-0 token ends the loop. If a
    /// kind repeats, the later token overwrites the earlier value. Which kinds appear, and in what
    /// order, is up to the stream.
    /// </summary>
    internal static SerialRecord Read(ParseContext context, RecordReader4 reader)
    {

        SerialRecord record = new SerialRecord(context);
        while (true)
        {

            // Each pass takes one token, and its Kind decides which field the data that follows
            // fills.
            ParseToken token = reader.bqyr();
            int kind = token.Kind;
            switch (kind)
            {

                // Kind 0 is the only exit, so the record comes back with whatever fields had been
                // seen by then.
                case 0:

                    return record;

                case 1:

                    // A second kind-1 token simply replaces this value.
                    record.Header = global::CellRef.awwp(reader);
                    continue;

                case 2:

                    record.RowCount = reader.bqzd();
                    continue;

                case 3:

                    record.ColumnCount = reader.bqzd();
                    continue;

                case 4:

                    record.Theme = ChunkHolder.Read(reader);
                    continue;

                case 5:

                    // ReadBlocks is called on a fresh instance, and its return value is what gets
                    // stored.
                    BlockList blocks = new BlockList();
                    record.Blocks = blocks.ReadBlocks(reader);
                    continue;

                case 11:

                    record.Payload = PayloadMessage4.Read(reader);
                    continue;

                case 12:

                    record.Footer = global::CellRef.awwp(reader);
                    continue;

                case 14:

                    // Same pattern as Blocks: the value returned by ReadFrom is stored, not the
                    // new reader itself.
                    ComponentReader comments = new ComponentReader();
                    record.Comments = comments.ReadFrom(reader);
                    continue;

            }

            // Reached only for kinds without a case, such as 6 to 10 or 13, because every matching
            // case ends with return or continue. The token's Payload is passed to bqyq before the
            // next token is read.
            reader.bqyq(token.Payload);
        }
    }

    /// <summary>
    /// This and the nested classes after it have only an empty constructor and no fields.
    /// </summary>
    internal sealed class ValueSlot
    {

        public ValueSlot()
        {
        }
    }

    internal sealed class RangeSlot
    {

        public RangeSlot()
        {
        }
    }

    internal sealed class CellRef
    {

        public CellRef()
        {
        }
    }

    internal sealed class StyleRef
    {

        public StyleRef()
        {
        }
    }

    internal sealed class ChartRef
    {

        public ChartRef()
        {
        }
    }
}

/// <summary>
/// Its useful members are all static and share no state.
/// </summary>
internal sealed class GeometryHelper
{

    public GeometryHelper()
    {
    }

    /// <summary>
    /// Wraps the single delimiter in an array so both methods follow one split rule. For example,
    /// "a,,b" split on "," gives ["a", "b"].
    /// </summary>
    public static string[] SplitText(string text, string delimiter)
    {

        string[] delimiters = new string[1];
        delimiters[0] = delimiter;
        return SplitTextByDelimiters(text, delimiters);
    }

    public static string[] SplitTextByDelimiters(string text, string[] delimiters)
    {

        // RemoveEmptyEntries drops empty pieces, including leading and trailing ones, so ",x,"
        // gives just ["x"]. A null text throws NullReferenceException.
        return text.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Needs at least one point, because the first element seeds all four extremes: an empty array
    /// throws IndexOutOfRangeException. For (1,5), (3,2) and (-1,4) the result is X -1, Y 2, width
    /// 4, height 3.
    /// </summary>
    public static System.Drawing.RectangleF GetPointBounds(System.Drawing.PointF[] points)
    {

        int index;
        float minX = points[0].X;
        float minY = points[0].Y;
        float maxX = points[0].X;
        float maxY = points[0].Y;
        // Each point is tested against all four extremes separately, so a single point can set
        // both a minimum and a maximum.
        for (index = 1; index < points.Length; index++)
        {

            if (points[index].X < minX)
            {

                minX = points[index].X;
            }

            if (points[index].Y < minY)
            {

                minY = points[index].Y;
            }

            if (points[index].X > maxX)
            {

                maxX = points[index].X;
            }

            if (points[index].Y > maxY)
            {

                maxY = points[index].Y;
            }
        }

        return new System.Drawing.RectangleF(minX, minY, System.Math.Abs(maxX - minX), System.Math.Abs(maxY - minY));
    }

    /// <summary>
    /// Maps rect's four corners through matrix and merges them into bounds, which acts as an
    /// accumulator across calls. A bounds with zero width or height is replaced; any other bounds
    /// grows to cover both. For example, rect (0,0,2,1) with a null matrix and bounds (5,5,1,1)
    /// gives (0,0,6,6).
    /// </summary>
    public static void TransformBounds(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.RectangleF rect, ref System.Drawing.RectangleF bounds)
    {

        // The corners are listed as top-left, top-right, bottom-right, bottom-left. After a
        // rotation or shear they no longer form an axis-aligned box, which is why the bounds are
        // rebuilt from all four.
        System.Drawing.PointF[] corners = new System.Drawing.PointF[] { new System.Drawing.PointF(rect.X, rect.Y), new System.Drawing.PointF(rect.Right, rect.Y), new System.Drawing.PointF(rect.Right, rect.Bottom), new System.Drawing.PointF(rect.X, rect.Bottom) };
        System.Drawing.Drawing2D.Matrix transform = matrix;
        // A null matrix means no transform: a new Matrix starts as the identity, so the corners
        // pass through unchanged.
        if (transform == null)
        {

            transform = new System.Drawing.Drawing2D.Matrix();
        }

        transform.TransformPoints(corners);
        // Only the matrix created here is disposed. The caller's matrix stays with its owner and
        // remains usable.
        if (matrix == null)
        {

            transform.Dispose();
        }

        // A zero width or height marks bounds as empty. This also drops a real degenerate box,
        // such as a horizontal line, instead of merging it.
        if (0f == bounds.Width || 0f == bounds.Height)
        {

            bounds = GetPointBounds(corners);
            return;
        }

        // The eight points are the transformed corners plus the old bounds' corners, so the result
        // is the union of the two.
        System.Drawing.PointF[] allPoints = new System.Drawing.PointF[8];
        allPoints[0] = corners[0];
        allPoints[1] = corners[1];
        allPoints[2] = corners[2];
        allPoints[3] = corners[3];
        allPoints[4] = new System.Drawing.PointF(bounds.X, bounds.Y);
        allPoints[5] = new System.Drawing.PointF(bounds.Right, bounds.Y);
        allPoints[6] = new System.Drawing.PointF(bounds.Right, bounds.Bottom);
        allPoints[7] = new System.Drawing.PointF(bounds.X, bounds.Bottom);
        bounds = GetPointBounds(allPoints);
    }
}

/// <summary>
/// Formula node that waits on two named references. Their values arrive through BindEndpoints, or
/// through Contains and Remove, and ResolveReference hands them back to the base class by matching
/// the reference. The two pushed flags record which references PushReference has seen; SaveContext
/// and RestoreContext snapshot them.
/// </summary>
internal sealed class DualSlotNode : NodeBase2, ICursorSet, IRowCursor, FormulaCopy
{

    /// <summary>
    /// Set at construction and compared with == in every lookup. A reference equal to neither one
    /// is ignored.
    /// </summary>
    private readonly NameRecord2 firstReference;

    private readonly NameRecord2 secondReference;

    /// <summary>
    /// Filled by BindEndpoints or Contains. Until then ResolveReference returns null for the first
    /// reference.
    /// </summary>
    private FormulaValue2 firstValue;

    /// <summary>
    /// Filled by BindEndpoints or Remove.
    /// </summary>
    private FormulaValue2 secondValue;

    /// <summary>
    /// Set by PushReference and changed otherwise only by RestoreContext.
    /// </summary>
    private bool firstPushed;

    private bool secondPushed;

    public DualSlotNode(EvalContext3 context, FormulaValue2 value, NameRecord2 first, NameRecord2 second) : base(context, value)
    {

        firstReference = first;
        secondReference = second;
    }

    /// <summary>
    /// Copies the references and bound values but not the pushed flags, so a copy starts with both
    /// flags false.
    /// </summary>
    private DualSlotNode(DualSlotNode other) : base(other.location, other.updater)
    {

        firstReference = other.firstReference;
        secondReference = other.secondReference;
        firstValue = other.firstValue;
        secondValue = other.secondValue;
    }

    /// <summary>
    /// Ignores its context argument: the copy keeps this node's location and updater from the base.
    /// </summary>
    public override FormulaCopy WithLocation(EvalContext3 context)
    {

        return new DualSlotNode(this);
    }

    /// <summary>
    /// Calls nqj(3) on each value before storing it, so both must be non-null. It then passes the
    /// current updater to the base Accept: on true it returns the base's cachedResult, otherwise
    /// the updater itself.
    /// </summary>
    internal FormulaValue2 BindEndpoints(FormulaValue2 first, FormulaValue2 second)
    {

        first.nqj(3);
        second.nqj(3);
        firstValue = first;
        secondValue = second;
        if (Accept(updater))
        {

            return cachedResult;
        }

        return updater;
    }

    /// <summary>
    /// Only the two stored references count as pending; any other reference gives false.
    /// </summary>
    protected override bool IsDependencyPending(NameRecord2 reference)
    {

        return reference == firstReference || reference == secondReference;
    }

    /// <summary>
    /// Returns the stored value for a matching reference, which is null if nothing has been bound
    /// yet. The log message is written only when logging is on and the value is missing.
    /// </summary>
    protected override FormulaValue2 ResolveReference(NameRecord2 reference)
    {

        if (reference == firstReference)
        {

            if (ExceptionFormatter.ShouldLog() && firstValue == null)
            {

                ExceptionFormatter.LogMessage(StringTable.xjd(-301452149));
            }

            return firstValue;
        }

        if (reference == secondReference)
        {

            if (ExceptionFormatter.ShouldLog() && secondValue == null)
            {

                ExceptionFormatter.LogMessage(StringTable.xjd(-301452076));
            }

            return secondValue;
        }

        // Any other reference resolves to null.
        return null;
    }

    /// <summary>
    /// Index 0 holds the first flag and index 1 the second; RestoreContext reads them back in the
    /// same order.
    /// </summary>
    protected override FlagSet2 SaveContext()
    {

        FlagSet2 flags = FlagSet2.ajss(2);
        flags[0] = firstPushed;
        flags[1] = secondPushed;
        return flags;
    }

    /// <summary>
    /// Marks which reference has been pushed. A reference matching neither leaves both flags
    /// unchanged.
    /// </summary>
    protected override void PushReference(NameRecord2 reference)
    {

        if (reference == firstReference)
        {

            firstPushed = true;
            return;
        }

        if (reference == secondReference)
        {

            secondPushed = true;
        }
    }

    /// <summary>
    /// True only once both references have been pushed, in either order.
    /// </summary>
    protected override bool IsLastArgumentPending()
    {

        return firstPushed && secondPushed;
    }

    protected override void RestoreContext(FlagSet2 flags)
    {

        firstPushed = flags[0];
        secondPushed = flags[1];
    }

    /// <summary>
    /// Stores value as the first endpoint after calling nqj(3) on it, and returns false in every
    /// case.
    /// </summary>
    public bool Contains(FormulaValue2 value)
    {

        value.nqj(3);
        firstValue = value;
        return false;
    }

    /// <summary>
    /// Does what Contains does, but for the second endpoint; a null value throws at the nqj call.
    /// </summary>
    public bool Remove(FormulaValue2 value)
    {

        value.nqj(3);
        secondValue = value;
        return false;
    }
}

/// <summary>
/// Lays out a cell's items as a stack of fpu lines that starts one line height above axoz, using
/// the fixed {1, 1} spacing it passes to the base.
/// </summary>
internal sealed class BottomAlignedTextBox : ism
{

    /// <summary>
    /// When the cell style exists, its font name equals a specific name read from StringTable, and
    /// axpe is Bottom, axpc grows by 144 divided by FontScale.axpu(). For axpu() of 96 that adds
    /// 1.5.
    /// </summary>
    internal BottomAlignedTextBox(WorksheetCellModel cell, float width, float height) : base(cell, width, height, 1f, CreateSpacing())
    {

        if (cell.CellStyle() != null && cell.CellStyle().Font.Name == StringTable.xjd(-301170708) && axpe == Aspose.Cells.TextAlignmentType.Bottom)
        {

            axpc += 144f / FontScale.axpu();
        }
    }

    /// <summary>
    /// Allocates a new {1, 1} array on each call rather than returning one shared instance.
    /// </summary>
    private static double[] CreateSpacing()
    {

        return new double[] { 1d, 1d };
    }

    /// <summary>
    /// Scales the row height by FontScale.axpu() / 72: a row height of 15 and axpu() of 96 give a
    /// line height of 20, so top starts at axoz - 20. When FontScale.axpv accepts the style, top
    /// moves up by one more line height. Lines are created until axph.Items() is empty, so building
    /// or running each line must use up items, or the loop never ends.
    /// </summary>
    [BoolFlag(true)]
    protected override void ApplyLayout(double[] spacing)
    {

        float lineHeight = axph.RowHeight() * FontScale.axpu() / 72f;
        float top = axoz - lineHeight;
        if (FontScale.axpv(axph.CellStyle()))
        {

            top -= lineHeight;
        }

        while (axph.Items().Count > 0)
        {

            // The first argument is true only for the first line, while axpf is still empty. Every
            // line gets the same top computed above.
            fpu line = new fpu(axpf.Count == 0, axpk, top, axpa, axph, axpj, spacing);
            line.ptw();
            axpf.Add(line);
        }
    }

    /// <summary>
    /// Passes measurement straight to FontScale.axpx with the same size and scale.
    /// </summary>
    protected override float MeasureText(double size, float scale)
    {

        return FontScale.axpx(size, scale);
    }

    /// <summary>
    /// Left empty, so applying a style to this box has no effect on element.
    /// </summary>
    [BoolFlag(true)]
    internal override void ApplyStyle(DrawingElement element)
    {
    }
}

/// <summary>
/// Contract only: GetKeys exposes an identifier set, CollectRanges adds range strings to the given
/// collection for a certificate and two export contexts, and Duplicate returns another tracker.
/// </summary>
internal abstract class RangeTracker2
{

    public abstract System.Collections.Generic.ISet<ObjectIdentifier> GetKeys();

    public abstract void CollectRanges(CertificateWrapper2 certificate, ExportContext2 source, ExportContext2 target, System.Collections.Generic.ICollection<string> ranges);

    public abstract RangeTracker2 Duplicate();
}

/// <summary>
/// Every method except GetContext packs its arguments into an object array, with this first for
/// instance methods. It passes that array, a fixed string key and a freshly opened resource stream
/// to ResourceLoader2.GetInstance(): akpy for void calls, akpq when a result is cast to the return
/// type.
/// </summary>
internal sealed class RemoteCallHelper
{

    private string name;

    private string[] names;

    private ak context;

    private string firstText;

    private string secondText;

    private string thirdText;

    private cqd handle;

    private static RemoteCallHelper instance;

    private static System.Collections.Hashtable sharedTable;

    public RemoteCallHelper()
    {
    }

    internal static void InvokeVoidItem(SubscriptionInfo item)
    {

        object[] arguments = new object[] { item };
        ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "Qg*f$m-X42", arguments);
    }

    internal static void InvokeVoidSheet(SessionHost host)
    {

        object[] arguments = new object[] { host };
        ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "q<@21m-X5K", arguments);
    }

    private static int InvokeIntByName(string text)
    {

        object[] arguments = new object[] { text };
        // The (int) cast unboxes the result, so a null result throws NullReferenceException and a
        // boxed value of another type throws InvalidCastException.
        return (int)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "a6DmTm-X5K", arguments);
    }

    private static int InvokeIntByKey(string text)
    {

        object[] arguments = new object[] { text };
        return (int)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "j6>jpm-X5H", arguments);
    }

    internal int InvokeIntWithStream(System.IO.Stream stream)
    {

        object[] arguments = new object[] { this, stream };
        // this goes first in the array, followed by the stream.
        return (int)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "3pGqqm-X4q", arguments);
    }

    private static bool InvokeBoolByName(string text)
    {

        object[] arguments = new object[] { text };
        // The (bool) cast unboxes like the int calls and fails the same way on null or another
        // type.
        return (bool)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "53_@um-X54", arguments);
    }

    private bool InvokeBoolWithPair(string first, string second)
    {

        object[] arguments = new object[] { this, first, second };
        return (bool)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "^Zk%Lm-X52", arguments);
    }

    internal static cqd GetCurrentHandle()
    {

        // Passes a null argument array rather than an empty one.
        return (cqd)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "^?OqKm-X5/", (object[])null);
    }

    internal static cqd GetHandleByName(string handleName)
    {

        object[] arguments = new object[] { handleName };
        return (cqd)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "_s-IPm-X5-", arguments);
    }

    internal static void InvokeVoidAsName(ak target, string targetName)
    {

        object[] arguments = new object[] { target, targetName };
        ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "r9<M4m-X5+", arguments);
    }

    private ak GetContext()
    {

        // The only member that reads a field directly instead of going through ResourceLoader2.
        return context;
    }

    private byte[] ReadBytes(System.IO.Stream stream)
    {

        object[] arguments = new object[] { this, stream };
        return (byte[])ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "O6Prqm-X5&", arguments);
    }

    internal static string[] InvokeStringArray(XmlTokenReader reader, XmlStreamWriter writer)
    {

        object[] arguments = new object[] { reader, writer };
        // A reference cast, so a null result comes back as null, while an object of another type
        // throws InvalidCastException.
        return (string[])ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "ZK^Z?m-X4W", arguments);
    }

    private void InvokeVoidWithReader(XmlTokenReader reader, XmlStreamWriter writer)
    {

        object[] arguments = new object[] { this, reader, writer };
        ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "Aa/LGm-X4S", arguments);
    }

    private static void InvokeVoidWithValues(string first, string second, int value)
    {

        object[] arguments = new object[] { first, second, value };
        ResourceLoader2.GetInstance().akpy(ResourceLoader2.OpenResourceStream(), "K^%dfm-X4j", arguments);
    }

    private static System.Collections.Hashtable GetSharedTable()
    {

        // Like GetCurrentHandle, this passes a null argument array.
        return (System.Collections.Hashtable)ResourceLoader2.GetInstance().akpq(ResourceLoader2.OpenResourceStream(), "r9<M4m-X4c", (object[])null);
    }
}

/// <summary>
/// Represents four-dimensional vector of real numbers in space.
/// </summary>
internal struct HomogeneousVector
{

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal double X;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal double Y;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal double Z;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal double W;

    public HomogeneousVector(double x, double y, double z, double w)
    {

        X = x;
        Y = y;
        Z = z;
        W = w;
    }

    /// <summary>
    /// Treats the SpacePoint as a position: W is set to 1, so a Matrix4's M41 to M44 terms are
    /// added in when it is transformed.
    /// </summary>
    public HomogeneousVector(SpacePoint point)
    {

        X = point.bpss;
        Y = point.bpst;
        Z = point.bpsu;
        W = 1d;
    }

    /// <summary>
    /// All four components are zero, W included; Normalized returns this for a zero-length vector.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public static readonly HomogeneousVector Zero = new HomogeneousVector(0d, 0d, 0d, 0d);

    /// <summary>
    /// Includes W, so a vector built from the SpacePoint (3,4,0) has length sqrt(9+16+0+1), about
    /// 5.10, not 5.
    /// </summary>
    public double Length()
    {

        return System.Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
    }

    /// <summary>
    /// A zero-length vector comes back as Zero instead of being divided by zero. Otherwise each
    /// component, W included, is divided by the length.
    /// </summary>
    public HomogeneousVector Normalized()
    {

        double length = this.Length();
        if (length != 0d)
        {

            return new HomogeneousVector(X / length, Y / length, Z / length, W / length);
        }

        return Zero;
    }

    /// <summary>
    /// Drops W without dividing by it, so the result equals the Cartesian point only when W is 1.
    /// </summary>
    public SpacePoint ToVector3()
    {

        return new SpacePoint(X, Y, Z);
    }

    public static HomogeneousVector operator -(HomogeneousVector vector)
    {

        return new HomogeneousVector(-vector.X, -vector.Y, -vector.Z, -vector.W);
    }

    public static HomogeneousVector operator -(HomogeneousVector left, HomogeneousVector right)
    {

        return new HomogeneousVector(left.X - right.X, left.Y - right.Y, left.Z - right.Z, left.W - right.W);
    }

    /// <summary>
    /// The scalar-first form takes a double. The vector-first form below takes a float, which is
    /// widened to double before multiplying.
    /// </summary>
    public static HomogeneousVector operator *(double factor, HomogeneousVector vector)
    {

        return new HomogeneousVector(vector.X * factor, vector.Y * factor, vector.Z * factor, vector.W * factor);
    }

    public static HomogeneousVector operator *(HomogeneousVector vector, float factor)
    {

        return new HomogeneousVector(vector.X * factor, vector.Y * factor, vector.Z * factor, vector.W * factor);
    }

    /// <summary>
    /// Treats the vector as a row multiplied on the left of the matrix: output component j is X*M1j
    /// + Y*M2j + Z*M3j + W*M4j, with atke, atkg and atks read in the M11, M13 and M43 positions.
    /// For example, (1,2,3,1) times an identity matrix with M41 set to 10 gives X = 11.
    /// </summary>
    public static HomogeneousVector operator *(HomogeneousVector vector, Matrix4 matrix)
    {

        return new HomogeneousVector(vector.X * matrix.atke + vector.Y * matrix.M21 + vector.Z * matrix.M31 + vector.W * matrix.M41, vector.X * matrix.M12 + vector.Y * matrix.M22 + vector.Z * matrix.M32 + vector.W * matrix.M42, vector.X * matrix.atkg + vector.Y * matrix.M23 + vector.Z * matrix.M33 + vector.W * matrix.atks, vector.X * matrix.M14 + vector.Y * matrix.M24 + vector.Z * matrix.M34 + vector.W * matrix.M44);
    }

    /// <summary>
    /// A zero divisor follows IEEE rules and gives infinities or NaN rather than an exception.
    /// </summary>
    public static HomogeneousVector operator /(HomogeneousVector vector, double divisor)
    {

        return new HomogeneousVector(vector.X / divisor, vector.Y / divisor, vector.Z / divisor, vector.W / divisor);
    }

    public static HomogeneousVector operator +(HomogeneousVector left, HomogeneousVector right)
    {

        return new HomogeneousVector(left.X + right.X, left.Y + right.Y, left.Z + right.Z, left.W + right.W);
    }

    /// <summary>
    /// Gives the same sum as DotWith; both include W.
    /// </summary>
    public static double Dot(HomogeneousVector left, HomogeneousVector right)
    {

        return left.X * right.X + left.Y * right.Y + left.Z * right.Z + left.W * right.W;
    }

    public double DotWith(HomogeneousVector other)
    {

        return X * other.X + Y * other.Y + Z * other.Z + W * other.W;
    }

    /// <summary>
    /// These instance methods repeat the operators' arithmetic as named calls: Transform matches
    /// the Matrix4 operator, and Scale matches the float operator.
    /// </summary>
    public HomogeneousVector Negate()
    {

        return new HomogeneousVector(-X, -Y, -Z, -W);
    }

    public HomogeneousVector Subtract(HomogeneousVector other)
    {

        return new HomogeneousVector(X - other.X, Y - other.Y, Z - other.Z, W - other.W);
    }

    public HomogeneousVector Scale(float factor)
    {

        return new HomogeneousVector(X * factor, Y * factor, Z * factor, W * factor);
    }

    public HomogeneousVector Transform(Matrix4 matrix)
    {

        return new HomogeneousVector(X * matrix.atke + Y * matrix.M21 + Z * matrix.M31 + W * matrix.M41, X * matrix.M12 + Y * matrix.M22 + Z * matrix.M32 + W * matrix.M42, X * matrix.atkg + Y * matrix.M23 + Z * matrix.M33 + W * matrix.atks, X * matrix.M14 + Y * matrix.M24 + Z * matrix.M34 + W * matrix.M44);
    }

    public HomogeneousVector Divide(double divisor)
    {

        return new HomogeneousVector(X / divisor, Y / divisor, Z / divisor, W / divisor);
    }

    public HomogeneousVector Add(HomogeneousVector other)
    {

        return new HomogeneousVector(X + other.X, Y + other.Y, Z + other.Z, W + other.W);
    }
}

/// <summary>
/// Holds three nested types whose constructors record a state value and the managed ID of the
/// thread that created them.
/// </summary>
internal static class ThreadLocalHolders
{

    internal sealed class ThreadAffineIntA : IIterable<int>, IIteratorSource, ITypedIterator<int>, IReset, IIterator
    {

        private int state;

        private int value;

        private int threadId;

        private int index;

        public int Current3;

        private int start;

        private int count;

        private ITypedIterator<int> inner;

        private int step;

        [System.Diagnostics.DebuggerHidden]
        public ThreadAffineIntA(int state)
        {

            this.state = state;
            // The constructing thread's ID is captured next to state. No other field is set here,
            // so the rest start at their default values.
            threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }

    internal sealed class ThreadAffineIntB : IIterable<int>, IIteratorSource, ITypedIterator<int>, IReset, IIterator
    {

        private int state;

        private int value;

        private int threadId;

        private int index;

        public int Current4;

        private int count;

        private ITypedIterator<int> inner;

        [System.Diagnostics.DebuggerHidden]
        public ThreadAffineIntB(int state)
        {

            this.state = state;
            // Same capture as ThreadAffineIntA, over a smaller set of fields.
            threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }

    internal sealed class ThreadAffineIntC : IIterable<int>, IIteratorSource, ITypedIterator<int>, IReset, IIterator
    {

        private int state;

        private int value;

        private int threadId;

        private int index;

        [System.Diagnostics.DebuggerHidden]
        public ThreadAffineIntC(int state)
        {

            this.state = state;
            // Same capture again; this type has only state, value, threadId and index.
            threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }
}

/// <summary>
/// Holds a start point, a lazily created ElementCollection2 of segment items, and three flags. New
/// instances start locked, visible and open.
/// </summary>
internal sealed class PolygonBuilder
{

    private System.Drawing.PointF origin;

    private bool locked;

    private ElementCollection2 builder;

    private bool closed;

    private bool visible;

    public PolygonBuilder()
    {

        SetLocked(true);
        SetVisible(true);
        SetClosed(false);
    }

    /// <summary>
    /// Runs the parameterless constructor first to get the flag defaults, then sets the origin and
    /// adds the items in array order. A null items array throws ArgumentNullException before closed
    /// is set.
    /// </summary>
    public PolygonBuilder(System.Drawing.PointF start, SegmentItem[] items, bool isClosed) : this()
    {

        SetOrigin(start);
        ElementCollection2 collection = GetBuilder();
        if (items != null)
        {

            foreach (SegmentItem item in items)
            {

                collection.AddItem(item);
            }
        }
        else
        {

            throw new System.ArgumentNullException(StringTable.xjd(-301320904));
        }

        SetClosed(isClosed);
    }

    public System.Drawing.PointF GetOrigin()
    {

        return origin;
    }

    public void SetOrigin(System.Drawing.PointF value)
    {

        origin = value;
    }

    public bool IsVisible()
    {

        return visible;
    }

    public void SetVisible(bool value)
    {

        visible = value;
    }

    public bool IsLocked()
    {

        return locked;
    }

    public void SetLocked(bool value)
    {

        locked = value;
    }

    /// <summary>
    /// Created on first use, so this never returns null. After SetBuilder(null), the next call
    /// creates a fresh empty collection.
    /// </summary>
    public ElementCollection2 GetBuilder()
    {

        if (builder == null)
        {

            builder = new ElementCollection2();
        }

        return builder;
    }

    /// <summary>
    /// Replaces the collection outright; items added through the old collection are not carried
    /// over.
    /// </summary>
    public void SetBuilder(ElementCollection2 value)
    {

        builder = value;
    }

    public bool IsClosed()
    {

        return closed;
    }

    public void SetClosed(bool value)
    {

        closed = value;
    }
}

/// <summary>
/// Gives the KeyWrapper base a new cej instance as its BlockCipher2, created separately for each
/// object.
/// </summary>
internal sealed class DefaultSessionContext : KeyWrapper
{

    public DefaultSessionContext() : base((BlockCipher2)new cej())
    {
    }
}

/// <summary>
/// Tracks one line of cells inside a range as a values array, where adding offset to a row or
/// column gives the slot index. byRows chooses whether position walks rows, with line as the fixed
/// column, or walks columns, with line as the fixed row. Skipped cells receive a default loaded
/// lazily from source.ZeroElement(). Each default written and each value recorded goes through
/// counter, which Resolve later consults to choose a compact result.
/// </summary>
internal sealed class CellRangeEnumerator2 : ICellRange
{

    private readonly Cursor2 source;

    /// <summary>
    /// One slot for each entry from first to last, so first 2 and last 6 give 5 slots. Null means
    /// the slot has not been filled yet.
    /// </summary>
    private readonly FormulaValue2[] values;

    private readonly CallCounter counter;

    private readonly bool byRows;

    private readonly int rows;

    private readonly int columns;

    private readonly bool followRow;

    private readonly bool followColumn;

    private int baseRow;

    private int baseColumn;

    /// <summary>
    /// The fixed column in byRows mode, or the fixed row otherwise. A value outside 0 to columns -
    /// 1 makes the range empty.
    /// </summary>
    private int line;

    /// <summary>
    /// Added to a coordinate to get its slot index. It starts at -first, so with first 2,
    /// coordinate 2 maps to slot 0.
    /// </summary>
    private int offset;

    /// <summary>
    /// The current slot. start - 1 means before the first slot, and end means exhausted.
    /// </summary>
    private int position;

    /// <summary>
    /// start and end form the half-open window of usable slots; start is clamped to 0 and end to
    /// values.Length.
    /// </summary>
    private int start;

    private int end;

    /// <summary>
    /// Loaded once, on first need, through LoadDefault. IsEmpty and Resolve compare it with != and
    /// ==.
    /// </summary>
    private FormulaValue2 defaultValue;

    private FormulaValue2 current;

    private bool needsDefault = true;

    /// <summary>
    /// Sizes values to last - first + 1 and takes baseRow and baseColumn from context. When the
    /// walked axis follows the formula's position, offset shifts by the distance from the range
    /// start. For example, first 0, baseRow 12 and StartRow 10 give offset 2 and start 2; with rows
    /// 5 and 8 slots, end is min(8, 7) = 7.
    /// </summary>
    public CellRangeEnumerator2(EvalContext3 context, Cursor2 source, bool byRows, int first, int last, int rows, int line, int columns, bool followRow, bool followColumn, CallCounter counter)
    {

        this.source = source;
        values = new FormulaValue2[last - first + 1];
        this.counter = counter;
        this.byRows = byRows;
        this.rows = rows;
        this.columns = columns;
        baseRow = context.adrq;
        baseColumn = context.adrr;
        this.followRow = followRow;
        this.followColumn = followColumn;
        this.line = line;
        offset = -first;
        if (this.byRows)
        {

            if (followRow)
            {

                offset += baseRow - context.alwr.StartRow;
            }
        }
        else if (followColumn)
        {

            offset += baseColumn - context.alwr.StartColumn;
        }

        start = System.Math.Max(0, offset);
        // A line outside the columns leaves start equal to end, so every scan finds nothing.
        if (this.line < 0 || this.line >= this.columns)
        {

            end = start;
            return;
        }

        end = System.Math.Min(values.Length, offset + this.rows);
    }

    /// <summary>
    /// Shares values, counter and the loaded default with other, so writes through either instance
    /// land in the same array. Only the source, window, line and direction are new.
    /// </summary>
    private CellRangeEnumerator2(CellRangeEnumerator2 other, Cursor2 source, int offset, int rows, int line, int columns, bool byRows)
    {

        this.source = source;
        needsDefault = other.needsDefault;
        defaultValue = other.defaultValue;
        counter = other.counter;
        values = other.values;
        this.byRows = byRows;
        this.rows = rows;
        this.columns = columns;
        baseRow = other.baseRow;
        baseColumn = other.baseColumn;
        followRow = other.followRow;
        followColumn = other.followColumn;
        this.line = line;
        this.offset = offset;
        start = System.Math.Max(0, this.offset);
        if (this.line < 0 || this.line >= this.columns)
        {

            end = start;
            return;
        }

        end = System.Math.Min(values.Length, this.offset + this.rows);
    }

    /// <summary>
    /// Returns a view on the given cursor with the same window and direction.
    /// </summary>
    public ICellRange Union(Cursor2 cursor)
    {

        return new CellRangeEnumerator2(this, cursor, offset, rows, line, columns, byRows);
    }

    /// <summary>
    /// Same as Union but flips byRows, so positions are read along the other axis.
    /// </summary>
    public ICellRange Intersect(Cursor2 cursor)
    {

        return new CellRangeEnumerator2(this, cursor, offset, rows, line, columns, !byRows);
    }

    /// <summary>
    /// Resets to just before start, so the next IsEmpty call looks at start first.
    /// </summary>
    public void Clear()
    {

        position = start - 1;
    }

    /// <summary>
    /// Advances to the next slot whose value differs from the default and returns true there,
    /// leaving current set to that value; returns false at end. Until the default is loaded, every
    /// slot counts, null ones included. For [d, x, d] with default d, a scan from -1 stops at slot
    /// 1.
    /// </summary>
    public bool IsEmpty()
    {

        position++;
        if (position < end)
        {

            current = values[position];
            if (needsDefault || current != defaultValue)
            {

                return true;
            }

            // After the first miss the loop repeats the same test. The do-while is entered only
            // after position < end has just been checked.
            position++;
            if (position < end)
            {

                do
                {

                    current = values[position];
                    if (needsDefault || current != defaultValue)
                    {

                        return true;
                    }

                    position++;
                }
                while (position != end);
                return false;
            }
        }

        return false;
    }

    public bool Overlaps(int row, int column)
    {

        if (byRows)
        {

            row += offset;
            // A row before slot 0 restarts the scan from slot 0.
            if (row < 0)
            {

                position = -1;
            }
            else
            {

                // Already on this slot: report it without rescanning, provided it is inside the
                // window.
                if (row == position)
                {

                    return position < end;
                }

                if (row >= end)
                {

                    position = end;
                    return false;
                }

                position = row;
                if (column <= line)
                {

                    position--;
                }
            }
        }
        else
        {

            // In column mode, a row after the tracked line has nothing left, and a row before it
            // restarts the scan at start.
            if (row > line)
            {

                position = end;
                return false;
            }

            if (row < line)
            {

                // When position already equals start, true is returned without checking that
                // slot's value.
                if (position == start)
                {

                    return true;
                }

                position = start - 1;
            }
            else
            {

                column += offset;
                if (column < start)
                {

                    position = start - 1;
                }
                else
                {

                    if (column == position)
                    {

                        return position < end;
                    }

                    if (column >= end)
                    {

                        position = end;
                        return false;
                    }

                    position = column - 1;
                }
            }
        }

        return IsEmpty();
    }

    /// <summary>
    /// Splits a linear index by the walk width. With columns 4 in byRows mode, index 9 becomes row
    /// 2, column 1; in column mode, rows is the divisor.
    /// </summary>
    public bool Contains(int index)
    {

        int column;
        int row;
        if (byRows)
        {

            column = index % columns;
            row = index / columns;
        }
        else
        {

            column = index % rows;
            row = index / rows;
        }

        return Overlaps(row, column);
    }

    /// <summary>
    /// The value found by the last seek or move. It can be null if that slot was never filled.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public FormulaValue2 Style()
    {

        return current;
    }

    /// <summary>
    /// Returns the fixed line in column mode; in byRows mode it returns position minus offset,
    /// which undoes the slot mapping.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public int RowCount()
    {

        if (!byRows)
        {

            return line;
        }

        return position - offset;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int ColumnCount()
    {

        if (!byRows)
        {

            return position - offset;
        }

        return line;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Index()
    {

        if (!byRows)
        {

            return line * rows + (position - offset);
        }

        return (position - offset) * columns + line;
    }

    /// <summary>
    /// Returns null while counter.IsExhausted() is false. Otherwise it takes the most used value,
    /// or the default if there is none, and picks the result: a LeafNode over the whole array when
    /// that value fills less than half of GetLimit(), a LeafNode trimmed to the span of other
    /// values, a CellRange3 when only one slot differs, or a BroadcastArray when none do.
    /// </summary>
    public Cursor2 Resolve(EvalContext3 context, ValueKind6 kind, ValueKind4 valueKind)
    {

        if (!counter.IsExhausted())
        {

            return null;
        }

        FormulaValue2 mostUsed = counter.GetMostUsed();
        if (mostUsed == null)
        {

            mostUsed = defaultValue;
        }

        // count << 1 doubles the count, and << binds tighter than <. With limit 6, a count of 2
        // gives 4 < 6, so the full array is kept.
        if (counter.GetCount(mostUsed) << 1 < counter.GetLimit())
        {

            return new LeafNode(kind, valueKind, ValueConverter2.BuildArrayFromRange(values, 0, values.Length, defaultValue), byRows, offset, rows, line, columns, mostUsed, baseRow, baseColumn, followRow, followColumn, false);
        }

        // For [a,a,b,a,c,a] with a most used, first stops at 2 and last at 4. Slots 2 to 4 are
        // kept, and offset drops by 2 so coordinates stay aligned.
        for (int first = 0; first < values.Length; first++)
        {

            if (values[first] != mostUsed)
            {

                for (int last = values.Length - 1; last > first; last--)
                {

                    if (values[last] != mostUsed)
                    {

                        return new LeafNode(kind, valueKind, ValueConverter2.BuildArrayFromRange(values, first, last + 1, defaultValue), byRows, offset - first, rows, line, columns, mostUsed, baseRow, baseColumn, followRow, followColumn, false);
                    }
                }

                // Only slot first differs from mostUsed, so a single-cell range is built. rows and
                // columns, and line and first - offset, swap places according to the direction.
                if (byRows)
                {

                    return new CellRange3(kind, valueKind, values[first], mostUsed, rows, columns, first - offset, line, baseRow, baseColumn, followRow, followColumn, false);
                }

                return new CellRange3(kind, valueKind, values[first], mostUsed, columns, rows, line, first - offset, baseRow, baseColumn, followRow, followColumn, false);
            }
        }

        // Every slot equals mostUsed, so the whole range is that one value.
        if (byRows)
        {

            return new BroadcastArray(mostUsed, kind, valueKind, rows, columns);
        }

        return new BroadcastArray(mostUsed, kind, valueKind, columns, rows);
    }

    /// <summary>
    /// Narrows the view to one entry. In byRows mode the new view has rows 1 and offset index +
    /// offset, and the same instance is returned when rows is already 1. In column mode, columns
    /// becomes 1, line moves back by index, and the new view is built with byRows true.
    /// </summary>
    public ICellRange Offset(int index)
    {

        if (byRows)
        {

            if (rows == 1)
            {

                return this;
            }

            return new CellRangeEnumerator2(this, source, index + offset, 1, line, columns, true);
        }

        if (columns == 1)
        {

            return this;
        }

        return new CellRangeEnumerator2(this, source, offset, rows, line - index, 1, true);
    }

    /// <summary>
    /// Mirrors Offset with the two cases swapped: byRows narrows through line - index, and column
    /// mode narrows through index + offset.
    /// </summary>
    public ICellRange Shift(int index)
    {

        if (byRows)
        {

            if (columns == 1)
            {

                return this;
            }

            return new CellRangeEnumerator2(this, source, offset, rows, line - index, 1, true);
        }

        if (rows == 1)
        {

            return this;
        }

        return new CellRangeEnumerator2(this, source, index + offset, 1, line, columns, true);
    }

    /// <summary>
    /// Re-bases the view when the evaluation cell changes. On the walked axis, offset moves by the
    /// distance and the window is recomputed; for example, baseRow 10 with adrq 13 adds 3. On the
    /// other axis, line moves the opposite way.
    /// </summary>
    public void Add(EvalContext3 context)
    {

        if (byRows)
        {

            if (followRow && context.adrq != baseRow)
            {

                offset += context.adrq - baseRow;
                baseRow = context.adrq;
                start = System.Math.Max(0, offset);
                end = System.Math.Min(values.Length, offset + rows);
            }

            if (followColumn && context.adrr != baseColumn)
            {

                line -= context.adrr - baseColumn;
                baseColumn = context.adrr;
                return;
            }
        }
        else
        {

            // In column mode, offset is updated even when adrr equals baseColumn, which then adds
            // zero.
            if (followColumn)
            {

                offset += context.adrr - baseColumn;
                baseColumn = context.adrr;
                start = System.Math.Max(0, offset);
                end = System.Math.Min(values.Length, offset + rows);
            }

            if (followRow && context.adrq != baseRow)
            {

                line -= context.adrq - baseRow;
                baseRow = context.adrq;
            }
        }
    }

    /// <summary>
    /// Moves the cursor to cell (row, column). The slot being left is set to the default without a
    /// null check, and each null slot passed on the way is filled with the default. counter ticks
    /// once for each write.
    /// </summary>
    public void Move(int row, int column)
    {

        if (byRows)
        {

            row += offset;
            if (row > position)
            {

                if (needsDefault)
                {

                    LoadDefault(source.ZeroElement());
                }

                values[position] = defaultValue;
                counter.Tick();
                position++;
                if (row > position)
                {

                    do
                    {

                        if (values[position] == null)
                        {

                            values[position] = defaultValue;
                            counter.Tick();
                        }

                        position++;
                    }
                    while (position != row);
                }

                current = values[position];
            }

            // Stepping past the tracked column leaves this row's cell behind: it gets the default
            // if still empty, and the cursor moves to the next slot.
            if (column > line)
            {

                if (current == null)
                {

                    if (needsDefault)
                    {

                        LoadDefault(source.ZeroElement());
                    }

                    values[position] = defaultValue;
                    counter.Tick();
                }

                position++;
                current = values[position];
                return;
            }
        }
        else
        {

            // In column mode, a row past the tracked line means the rest of the line was skipped,
            // so Normalize fills it.
            if (row > line)
            {

                Normalize();
                return;
            }

            if (row == line)
            {

                column += offset;
                if (column > position)
                {

                    if (needsDefault)
                    {

                        LoadDefault(source.ZeroElement());
                    }

                    values[position] = defaultValue;
                    counter.Tick();
                    position++;
                    if (column > position)
                    {

                        do
                        {

                            if (values[position] == null)
                            {

                                values[position] = defaultValue;
                                counter.Tick();
                            }

                            position++;
                        }
                        while (position != column);
                    }

                    current = values[position];
                }
            }
        }
    }

    /// <summary>
    /// Splits a linear index the same way as Contains, then moves to that cell.
    /// </summary>
    public void SetRowCount(int index)
    {

        int column;
        int row;
        if (byRows)
        {

            column = index % columns;
            row = index / columns;
        }
        else
        {

            column = index % rows;
            row = index / rows;
        }

        Move(row, column);
    }

    /// <summary>
    /// Fills from position to end: the current slot gets the default unconditionally, later null
    /// slots get it too, and each write ticks counter. When position started before end, it
    /// finishes at end.
    /// </summary>
    public void Normalize()
    {

        if (position < end)
        {

            if (needsDefault)
            {

                LoadDefault(source.ZeroElement());
            }

            values[position] = defaultValue;
            counter.Tick();
            position++;
            if (position < end)
            {

                do
                {

                    if (values[position] == null)
                    {

                        values[position] = defaultValue;
                        counter.Tick();
                    }

                    position++;
                }
                while (position != end);
            }
        }
    }

    /// <summary>
    /// Stores the value returned by counter.RecordKey, not value itself, at the current slot, and
    /// makes it current.
    /// </summary>
    public void ApplyStyle(FormulaValue2 value)
    {

        current = counter.RecordKey(value);
        values[position] = current;
    }

    /// <summary>
    /// Returns the stored slot when (row, column) lies on the tracked line and inside the window;
    /// otherwise it returns the default, loading it first if needed. A stored slot can still be
    /// null.
    /// </summary>
    public FormulaValue2 GetStyle(int row, int column)
    {

        if (byRows)
        {

            if (column == line)
            {

                row += offset;
                if (row >= start && row < end)
                {

                    return values[row];
                }
            }
        }
        else if (row == line)
        {

            column += offset;
            if (column >= start && column < end)
            {

                return values[column];
            }
        }

        if (needsDefault)
        {

            LoadDefault(source.ZeroElement());
        }

        return defaultValue;
    }

    public FormulaValue2 GetStyleAt(int index)
    {

        int column;
        int row;
        if (byRows)
        {

            column = index % columns;
            row = index / columns;
        }
        else
        {

            column = index % rows;
            row = index / rows;
        }

        return GetStyle(row, column);
    }

    /// <summary>
    /// Writes the default to the slot for row in byRows mode, or for column otherwise, and ticks
    /// counter. The other coordinate plays no part.
    /// </summary>
    public void Resize(int row, int column)
    {

        if (needsDefault)
        {

            LoadDefault(source.ZeroElement());
        }

        values[(byRows ? row : column) + offset] = defaultValue;
        counter.Tick();
    }

    /// <summary>
    /// Works like Resize but from a linear index: index / columns gives the row in byRows mode, and
    /// index % rows the column otherwise. For example, columns 4 and index 9 give row 2.
    /// </summary>
    public void SetStyle(int index)
    {

        if (needsDefault)
        {

            LoadDefault(source.ZeroElement());
        }

        if (byRows)
        {

            values[index / columns + offset] = defaultValue;
        }
        else
        {

            values[index % rows + offset] = defaultValue;
        }

        counter.Tick();
    }

    /// <summary>
    /// Stores the value from counter.RecordKey at the slot picked by the walked coordinate, without
    /// changing position or current.
    /// </summary>
    public void FillStyle(int row, int column, FormulaValue2 value)
    {

        values[(byRows ? row : column) + offset] = counter.RecordKey(value);
    }

    /// <summary>
    /// Picks the slot from a linear index the same way SetStyle does, then stores the value from
    /// counter.RecordKey.
    /// </summary>
    public void SetStyleAt(int index, FormulaValue2 value)
    {

        if (byRows)
        {

            values[index / columns + offset] = counter.RecordKey(value);
            return;
        }

        values[index % rows + offset] = counter.RecordKey(value);
    }

    /// <summary>
    /// Callers invoke this only while needsDefault is true, and it clears the flag, so each
    /// instance loads its default at most once and later fills reuse that same object.
    /// </summary>
    private void LoadDefault(FormulaValue2 value)
    {

        needsDefault = false;
        defaultValue = counter.SelectKey(value);
    }
}
