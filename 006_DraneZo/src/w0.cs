/*
 * Gathers several unrelated helpers: quadratic Bézier geometry, a per-type name registry, a binary
 * record reader, a tree visitor base, a page rotation job, a font cache and a command handler.
 * BezierCurve2 evaluates, bounds, slices, splits and measures a curve from three points, and its
 * split and arc-length code writes results into caller-supplied or reused instances instead of
 * returning new ones. FontCache8 keeps static dictionaries shared by every caller. It returns a
 * font built earlier for an equivalent text run, and otherwise builds one by assembling a font
 * catalog, saving it as a document and reading the saved bytes back as a TrueType font.
 * SceneVisitorBase runs a pre-visit, children, post-visit walk for each node kind and leaves the
 * hooks empty for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed partial class BezierCurve2 : CurveMath
{
    public PointF Start;
    public PointF Control;
    public PointF End;
    /// <summary>
    /// Static counter bumped on every ArcLengthRecursive call across all instances, so it tallies
    /// how many subdivision steps length measurement has taken.
    /// </summary>
    internal static int SubdivisionCount = 0;

#pragma warning disable CS8618
    /// <summary>
    /// Coordinates come in pairs: (a, b) is the start, (c, d) the control point and (e, f) the end.
    /// </summary>
    public BezierCurve2(float a, float b, float c, float d, float e, float f)
#pragma warning restore CS8618
    {
        Start = new PointF(a, b);
        Control = new PointF(c, d);
        End = new PointF(e, f);
    }

#pragma warning disable CS8618
    public BezierCurve2(PointF a, PointF b, PointF c)
#pragma warning restore CS8618
    {
        Start = a;
        Control = b;
        End = c;
    }

    /// <summary>
    /// Returns a new curve with the same three points; PointF is a value type, so the copy shares
    /// no state with this one.
    /// </summary>
    public object Clone()
    {
        PointF start = new(Start.X, Start.Y);
        BezierCurve2 copy = new(start, new(Control.X, Control.Y), new(End.X, End.Y));

        return copy;
    }

    /// <summary>
    /// The same curve traced backwards: start and end swap and the control stays, so PointAt(t) on
    /// the result equals PointAt(1 - t) here.
    /// </summary>
    public CurveMath Reverse()
    {
        PointF end = new(End.X, End.Y);
        BezierCurve2 reversed = new(end, new(Control.X, Control.Y), new(Start.X, Start.Y));

        return reversed;
    }

    /// <summary>
    /// Writes the min and max of one coordinate over t in [0, 1] into bounds[0] and bounds[1], so
    /// bounds needs at least two elements. It starts from the endpoints, then checks the single
    /// interior point where the derivative is zero, t = (start - control) / (start - 2*control +
    /// end).
    /// </summary>
    internal static void ComputeAxisBounds(float start, float control, float end, float[] bounds)
    {
        if (end > start)
        {
            bounds[0] = start;
            bounds[1] = end;
        }
        else
        {
            bounds[0] = end;
            bounds[1] = start;
        }
        // A zero denominator means the coordinate is linear in t with no interior extremum, so the
        // endpoint range stands.
        float denominator = start - 2f * control + end;
        float numerator = start - control;
        if (denominator == 0f)
        {
            return;
        }

        float extremum = numerator / denominator;
        // A t outside the open interval (0, 1) lies off the curve or at an endpoint already
        // counted.
        if (extremum <= 0f || extremum >= 1f)
        {
            return;
        }

        // Evaluates the coordinate at that t in the same form as PointAt. Example: start 0,
        // control 2, end 0 gives t = -2 / -4 = 0.5 and value (-4*0.5 + 4)*0.5 = 1, which raises
        // bounds[1] from 0 to 1.
        extremum = ((start - 2f * control + end) * extremum + 2f * (control - start)) * extremum + start;
        if (extremum < bounds[0])
        {
            bounds[0] = extremum;

            return;
        }
        // The extremum can widen the range on only one side, so once it is not below the minimum
        // it is only compared with the maximum.
        if (extremum <= bounds[1])
        {
            return;
        }

        bounds[1] = extremum;
    }

    /// <summary>
    /// Each of these four getters runs the bound computation for one axis and keeps one end;
    /// GetBounds does both axes together.
    /// </summary>
    public float MinX()
    {
        float[] bounds = new float[2];
        ComputeAxisBounds(Start.X, Control.X, End.X, bounds);

        return bounds[0];
    }

    public float MaxX()
    {
        float[] bounds = new float[2];
        ComputeAxisBounds(Start.X, Control.X, End.X, bounds);

        return bounds[1];
    }

    public float MinY()
    {
        float[] bounds = new float[2];
        ComputeAxisBounds(Start.Y, Control.Y, End.Y, bounds);

        return bounds[0];
    }

    public float MaxY()
    {
        float[] bounds = new float[2];
        ComputeAxisBounds(Start.Y, Control.Y, End.Y, bounds);

        return bounds[1];
    }

    public RectangleF GetBounds()
    {
        float[] xBounds = new float[2];
        ComputeAxisBounds(Start.X, Control.X, End.X, xBounds);
        float[] yBounds = new float[2];
        ComputeAxisBounds(Start.Y, Control.Y, End.Y, yBounds);
        // Width and height are max minus min, so they are zero for a curve flat on that axis and
        // never negative.
        RectangleF bounds = new(xBounds[0], yBounds[0], xBounds[1] - xBounds[0], yBounds[1] - yBounds[0]);

        return bounds;
    }

    /// <summary>
    /// B'(t) = 2(P0 - 2P1 + P2)t + 2(P1 - P0) per axis; at t = 0 this is 2(Control - Start) and at
    /// t = 1 it is 2(End - Control).
    /// </summary>
    public PointF Derivative(float t)
    {
        float x = 2f * (Start.X - 2f * Control.X + End.X) * t + 2f * (Control.X - Start.X);
        float y = 2f * (Start.Y - 2f * Control.Y + End.Y) * t + 2f * (Control.Y - Start.Y);

        return new PointF(x, y);
    }

    /// <summary>
    /// The Bernstein form in Horner order, ((P0 - 2P1 + P2)t + 2(P1 - P0))t + P0: t = 0 gives
    /// Start, t = 1 gives End, and values outside [0, 1] extrapolate.
    /// </summary>
    public PointF PointAt(float t)
    {
        float x = ((Start.X - 2f * Control.X + End.X) * t + 2f * (Control.X - Start.X)) * t + Start.X;
        float y = ((Start.Y - 2f * Control.Y + End.Y) * t + 2f * (Control.Y - Start.Y)) * t + Start.Y;

        return new PointF(x, y);
    }

    /// <summary>
    /// Returns the piece between parameters from and to as a new curve, whose control lies along
    /// the start tangent at half the span times the derivative. Example: from 0, to 1 gives control
    /// = Start + 0.5 * 2(Control - Start) = Control. If to is below from, the piece runs backwards.
    /// </summary>
    public CurveMath Slice(float from, float to)
    {
        float span = to - from;
        PointF start = PointAt(from);
        PointF end;
        PointF tangent = Derivative(from);
        PointF control = new(start.X + 0.5f * span * tangent.X, start.Y + 0.5f * span * tangent.Y);
        end = PointAt(to);
        BezierCurve2 slice = new(start, control, end);

        return slice;
    }

    /// <summary>
    /// Splits at t = 0.5 into the given curves, either of which may be null to skip that half. mid
    /// is PointAt(0.5) and offset a quarter of the derivative there, so first.Control works out to
    /// (Start + Control) / 2 and second.Control to (Control + End) / 2.
    /// </summary>
    public void Split(BezierCurve2 first, BezierCurve2 second)
    {
        if (first == null && second == null)
        {
            return;
        }

        float midX = (Start.X - 2f * Control.X + End.X) * 0.25f + (Control.X - Start.X) + Start.X;
        float midY = (Start.Y - 2f * Control.Y + End.Y) * 0.25f + (Control.Y - Start.Y) + Start.Y;
        float offsetX = (Start.X - 2f * Control.X + End.X) * 0.25f + (Control.X - Start.X) * 0.5f;
        float offsetY = (Start.Y - 2f * Control.Y + End.Y) * 0.25f + (Control.Y - Start.Y) * 0.5f;
        if (first != null)
        {
            first.Start.X = Start.X;
            first.Start.Y = Start.Y;
            first.Control.X = midX - offsetX;
            first.Control.Y = midY - offsetY;
            first.End.X = midX;
            first.End.Y = midY;
        }

        if (second == null)
        {
            return;
        }

        second.Start.X = midX;
        second.Start.Y = midY;
        second.Control.X = midX + offsetX;
        second.Control.Y = midY + offsetY;
        second.End.X = End.X;
        second.End.Y = End.Y;
    }

    /// <summary>
    /// Estimates arc length by adaptive subdivision: first and second are the control-polygon leg
    /// lengths, whose sum bounds the length from above while the chord bounds it from below. When
    /// the polygon is under tolerance, or exceeds the chord by less than tolerance, the average of
    /// both bounds is returned; otherwise each half is measured.
    /// </summary>
    internal float ArcLengthRecursive(float first, float second, float tolerance)
    {
        SubdivisionCount++;
        float dx = End.X - Start.X;
        float dy = End.Y - Start.Y;
        float chord = (float)Math.Sqrt(dx * dx + dy * dy);
        float polygon = first + second;
        if (polygon < tolerance)
        {
            return (polygon + chord) * 0.5f;
        }

        if (polygon - chord < tolerance)
        {
            return (polygon + chord) * 0.5f;
        }

        // One scratch curve holds the left half, is measured, and is then overwritten with the
        // right half, so the two measurements must stay in this order.
        BezierCurve2 half = new();
        // (Start + 2*Control + End) / 4 is PointAt(0.5); subtracting or adding a quarter of End -
        // Start yields the half controls (Start + Control) / 2 and (Control + End) / 2.
        float midX = (Start.X + 2f * Control.X + End.X) * 0.25f;
        float midY = (Start.Y + 2f * Control.Y + End.Y) * 0.25f;
        dx = 0.25f * dx;
        dy = 0.25f * dy;
        half.Start.X = Start.X;
        half.Start.Y = Start.Y;
        half.Control.X = midX - dx;
        half.Control.Y = midY - dy;
        half.End.X = midX;
        half.End.Y = midY;
        float length = half.MeasureWithin(tolerance);
        half.Start.X = midX;
        half.Start.Y = midY;
        half.Control.X = midX + dx;
        half.Control.Y = midY + dy;
        half.End.X = End.X;
        half.End.Y = End.Y;

        return length + half.MeasureWithin(tolerance);
    }

    /// <summary>
    /// Recomputes the leg lengths of this curve and recurses with tolerance unchanged, so after
    /// ArcLength scales it once it acts as an absolute bound at every depth.
    /// </summary>
    private float MeasureWithin(float tolerance)
    {
        float firstX = Control.X - Start.X;
        float firstY = Control.Y - Start.Y;
        float secondX = End.X - Control.X;
        float secondY = End.Y - Control.Y;
        return ArcLengthRecursive((float)Math.Sqrt(firstX * firstX + firstY * firstY), (float)Math.Sqrt(secondX * secondX + secondY * secondY), tolerance);
    }

    /// <summary>
    /// Relative tolerance of 1e-6 of the control-polygon length.
    /// </summary>
    public float Length()
    {
        float length = ArcLength(1E-06f);

        return length;
    }

    /// <summary>
    /// tolerance is relative and is multiplied by the polygon length here. Example: Start (0,0),
    /// Control (1,1), End (2,0) gives legs of √2 each, polygon about 2.828 and chord 2, so
    /// tolerance 1e-6 becomes about 2.8e-6 and the 0.828 gap forces subdivision.
    /// </summary>
    public float ArcLength(float tolerance)
    {
        float firstX = Control.X - Start.X;
        float firstY = Control.Y - Start.Y;
        float first = (float)Math.Sqrt(firstX * firstX + firstY * firstY);
        float secondX = End.X - Control.X;
        float secondY = End.Y - Control.Y;
        float second = (float)Math.Sqrt(secondX * secondX + secondY * secondY);
        float length = ArcLengthRecursive(first, second, tolerance * (first + second));

        return length;
    }

    /// <summary>
    /// Adapters for the CurveMath signature: an argument that is not a BezierCurve2 becomes null
    /// through as, and that half is skipped.
    /// </summary>
    public void Split(CurveMath first, CurveMath second)
    {
        BezierCurve2 left = first as BezierCurve2;
        BezierCurve2 right = second as BezierCurve2;
        Split(left, right);
    }

    public void Split(float t, CurveMath first, CurveMath second)
    {
        BezierCurve2 left = first as BezierCurve2;
        BezierCurve2 right = second as BezierCurve2;
        Split(t, left, right);
    }

    /// <summary>
    /// Splits at any t using the point and tangent there: the first control is point - B'(t)*t/2
    /// and the second point + B'(t)*(1 - t)/2. At t = 0.5 this matches the parameterless split; at
    /// t = 0 the first half collapses to Start and the second equals the original curve.
    /// </summary>
    public void Split(float t, BezierCurve2 first, BezierCurve2 second)
    {
        PointF point = PointAt(t);
        PointF tangent = Derivative(t);
        if (first != null)
        {
            first.Start.X = Start.X;
            first.Start.Y = Start.Y;
            first.Control.X = point.X - tangent.X * t * 0.5f;
            first.Control.Y = point.Y - tangent.Y * t * 0.5f;
            first.End.X = point.X;
            first.End.Y = point.Y;
        }

        if (second != null)
        {
            second.Start.X = point.X;
            second.Start.Y = point.Y;
            second.Control.X = point.X + tangent.X * (1f - t) * 0.5f;
            second.Control.Y = point.Y + tangent.Y * (1f - t) * 0.5f;
            second.End.X = End.X;
            second.End.Y = End.Y;
        }
    }
}

/// <summary>
/// Holds a version number and three uint arrays; the constructor sets only Version, to 0, and the
/// arrays stay null until assigned.
/// </summary>
internal sealed class CompressionState
{
    public uint Version;
    public uint[] Table;
    public uint[] Keys;
    public uint[] Values;

    public CompressionState() => Version = 0u;

}


/// <summary>
/// Each closed type T gets its own static dictionary, so names registered for one T are invisible
/// to another. Get throws KeyNotFoundException for an unknown name and Register throws
/// ArgumentException for a name already present, so values are never replaced.
/// </summary>
internal static class NamedRegistry4<T>
{
    private static readonly Dictionary<string, T> entries = new();

    public static T Get(string name)
    {
        T value = entries[name];

        return value;
    }

    public static void Register(string name, T value)
    {
        entries.Add(name, value);
    }
}

/// <summary>
/// The header can be swapped through SetHeader before reading; ReadContent fills whichever header
/// is current and then flags, and this order has to match the field order in the stream.
/// </summary>
internal sealed class DataRecord2 : BinaryRecord10
{
    private BitHelper header = new();
    private FlagsRecord flags = new();
    public DataRecord2()
    {
    }

    public BitHelper GetHeader()
    {
        return header;
    }

    public void SetHeader(BitHelper value) => header = value;

    protected override void ReadContent(BinaryReader reader)
    {
        BitHelper current = GetHeader();
        current.ReadFrom(reader);
        flags.ReadFrom(reader);
    }
}

/// <summary>
/// Each IVisitor7 entry point, implemented explicitly, runs Visit, then VisitChildren, then
/// AfterVisit, so a subclass sees a node before and after its subtree. Overriding VisitChildren
/// changes or cuts off the descent.
/// </summary>
internal abstract class SceneVisitorBase : IVisitor7
{
    protected virtual void Visit(ExpressionList list)
    {
    }

    protected virtual void AfterVisit(ExpressionList list)
    {
    }

    protected virtual void Visit(ScopeTable table)
    {
    }

    protected virtual void AfterVisit(ScopeTable table)
    {
    }

    protected virtual void Visit(NamedReference3 reference)
    {
    }

    protected virtual void AfterVisit(NamedReference3 reference)
    {
    }

    protected virtual void Visit(CompositeExpression expression)
    {
    }

    protected virtual void AfterVisit(CompositeExpression expression)
    {
    }

    protected virtual void Visit(Block block)
    {
    }

    protected virtual void AfterVisit(Block block)
    {
    }

    protected virtual void VisitChildren(ExpressionList list)
    {
        // Every item is taken as a ScopeTable and handed this visitor through Accept.
        foreach (ScopeTable table in list.Items())
        {
            table.Accept(this);
        }
    }

    protected virtual void VisitChildren(ScopeTable table)
    {
        // A table without a store has no children here, yet its Visit and AfterVisit hooks still
        // run.
        if (table.GetStore() != null)
        {
            Expression3 store = table.GetStore();
            store.Accept(this);
        }
    }

    protected virtual void VisitChildren(CompositeExpression expression)
    {
        foreach (Expression3 item in expression.GetItems())
        {
            item.Accept(this);
        }
    }

    protected virtual void VisitChildren(Block block)
    {
        // Within each pair the key is walked before the value.
        foreach (KeyValuePair<Expression3, Expression3> pair in block.GetPairs())
        {
            pair.Key.Accept(this);
            pair.Value.Accept(this);
        }
    }

    void IVisitor7.Visit(ExpressionList list)
    {
        Visit(list);
        VisitChildren(list);
        AfterVisit(list);
    }

    void IVisitor7.Visit(ScopeTable table)
    {
        Visit(table);
        VisitChildren(table);
        AfterVisit(table);
    }

    /// <summary>
    /// A named reference has no children step, so only the two hooks run.
    /// </summary>
    void IVisitor7.Visit(NamedReference3 reference)
    {
        Visit(reference);
        AfterVisit(reference);
    }

    void IVisitor7.Visit(CompositeExpression expression)
    {
        Visit(expression);
        VisitChildren(expression);
        AfterVisit(expression);
    }

    void IVisitor7.Visit(Block block)
    {
        Visit(block);
        VisitChildren(block);
        AfterVisit(block);
    }
}

internal sealed class PageRotationJob : JobBase
{
    /// <summary>
    /// Returns false without reporting when the job is not ready; otherwise it reports a status
    /// message and lets the job run.
    /// </summary>
    protected override bool CheckPrerequisites()
    {
        if (!IsReady())
        {
            return false;
        }

        Report(StringDecoder2.GetString(1581036362), null, null);

        return true;
    }

    /// <summary>
    /// Turns pages at on90 to on180 and pages at on270 to None, leaves every other rotation as it
    /// is, then reports how many pages changed. Example: pages at on90, None and on270 end at
    /// on180, None and None with a count of 2.
    /// </summary>
    protected override bool Execute()
    {
        int rotated = 0;

        foreach (DraneZo.Page page in GetDocument().Pages)
        {
            if (page.Rotate == DraneZo.Rotation.on90)
            {
                page.Rotate = DraneZo.Rotation.on180;
                rotated++;
                continue;
            }

            if (page.Rotate == DraneZo.Rotation.on270)
            {
                page.Rotate = DraneZo.Rotation.None;
                rotated++;
            }
        }

        Report(StringDecoder2.GetString(1581036397), StringDecoder2.GetString(1580219903), rotated.ToString());

        return true;
    }
}

internal sealed class FontCache8
{
    /// <summary>
    /// Built fonts keyed by resolved name, shared by every caller and exposed live through
    /// GetCache.
    /// </summary>
    private static Dictionary<string, TextFont> fonts = new();
    /// <summary>
    /// Entries grouped by adjusted run name; one name holds several entries when different fonts
    /// share it.
    /// </summary>
    private static Dictionary<string, List<FontCache8.FontCacheEntry>> entriesByName = new();
    /// <summary>
    /// Suffix counter for MakeUniqueName shared across all names, so suffixes keep rising instead
    /// of restarting per name.
    /// </summary>
    private static int counter = 0;
    private static bool initialized = false;
    /// <summary>
    /// Returns null when the run has no text source. Otherwise it searches the entries under the
    /// adjusted name for a run that IsSameFont with this one and returns that font, building and
    /// registering a new one only on a miss.
    /// </summary>
    internal static TextFont GetFont(TextRun2 run, bool useAlternate)
    {
        if (run.GetTextSource() != null)
        {
            string name = run.GetName().Replace(StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581192516));
            string baseName = name;
            if (!entriesByName.ContainsKey(name))
            {
                entriesByName.Add(name, new());
            }

            List<FontCache8.FontCacheEntry> entries = entriesByName[name];
            foreach (FontCache8.FontCacheEntry entry in entries)
            {
                if (!IsSameFont(run, entry.Source))
                {
                    continue;
                }

                return fonts[entry.ResolvedName];
            }

            // A name already used by a different font gets a counter suffix so keys in fonts stay
            // distinct; the first font for a name keeps it unchanged.
            if (entries.Count > 0)
            {
                name = MakeUniqueName(name);
            }

            FontCatalog4 catalog = new();
            // Keyed sources become an embedded entry with the descriptor's footer plus one indexed
            // entry per width record; any other source is cast to IndexedBuffer with a
            // TileDescriptor, and a source or record of another type makes the cast throw
            // InvalidCastException.
            if (run.GetTextSource() is KeyedItemList2 keyedSource)
            {
                PacketState descriptor = (PacketState)keyedSource.GetDescriptor();
                IList<BlockBase> widths = keyedSource.GetWidths();
                byte[] footer = descriptor.GetFooter();
                catalog.SetCurrentEntry(new FontCatalog4.EmbeddedFontEntry(false, name, run.GetFontSize(), run.GetTextSource().GetDescriptor().GetPriority(), run.GetAscent(), run.GetLeading(), footer));
                foreach (SettingsRecord3 width in widths)
                {
                    catalog.AddEntry(new FontCatalog4.IndexedFontEntry(width.GetIndex(), width.GetCapacity(), width.GetData(), (short)width.GetRevision()));
                }
            }
            else
            {
                IndexedBuffer indexedSource = (IndexedBuffer)run.GetTextSource();
                TileDescriptor descriptor = (TileDescriptor)indexedSource.GetDescriptor();
                IList<BlockBase> widths = indexedSource.GetWidths();
                catalog.SetCurrentEntry(new FontCatalog4.FontHeaderEntry(name, run.GetFontSize(), run.GetTextSource().GetDescriptor().GetPriority(), run.GetAscent(), run.GetLeading(), descriptor.GetTileWidth(), descriptor.GetTileHeight()));
                foreach (SlotState slot in widths)
                {
                    // The anchor passes through LookupTables with useAlternate, the only use of
                    // that flag.
                    catalog.AddEntry(new FontCatalog4.FontMetricsEntry(slot.GetIndex(), (short)LookupTables.GetValue(slot.GetAnchor(), useAlternate), slot.GetOffset(), slot.GetDepth(), slot.GetScale(), slot.GetWidth(), slot.GetHeight(), (short)slot.GetSource(), slot.GetData()));
                }
            }

            // The catalog becomes a document, is written to a file by WriteNameTable, then saved
            // to memory and parsed back by the TrueType reader to get the settings the TextFont
            // needs.
            IDocumentNode3 document = PdfElement.FromSource((FontFile2)catalog);
            WriteNameTable(document);
            MemoryStream stream = new();
            document.AsNode().Save(stream);
            StreamSourceBase source = new ByteArrayStream(stream.ToArray());
            TrueTypeFontReader reader = new();
            ItemSettings settings = reader.Read3(source, document.Author());
            TextFont font = new(run.GetFontSize(), (FontStyle)run.GetStyleFlags(), settings);
            fonts.Add(name, font);
            // The entry is recorded after the build, so a build that throws leaves no entry
            // listed without a key in fonts.
            entries.Add(new FontCache8.FontCacheEntry(baseName, name, run));

            return font;
        }

        return null;
    }

    /// <summary>
    /// Saves to a path built from two StringDecoder2 strings around the document's subject, so
    /// documents with the same subject map to the same path.
    /// </summary>
    public static void WriteNameTable(IDocumentNode3 document)
    {
        document.AsNode().SaveToFile(StringDecoder2.GetString(1581192538) + document.Subject() + StringDecoder2.GetString(1580698058));
    }

    /// <summary>
    /// Appends a separator string and the counter, then increments it; example: with the counter at
    /// 0 a name gets suffix 0, and the next call for any name gets 1.
    /// </summary>
    private static string MakeUniqueName(string name)
    {
        string uniqueName = name + StringDecoder2.GetString(1580711826) + (counter++).ToString();

        return uniqueName;
    }

    /// <summary>
    /// Runs count as one font when they are the same object or share a text source; otherwise the
    /// width counts must match and every width in the first needs an entry with the same index in
    /// the second whose data has the same length. The data bytes are not compared.
    /// </summary>
    private static bool IsSameFont(TextRun2 first, TextRun2 second)
    {
        if (ReferenceEquals(first, second) || ReferenceEquals(first.GetTextSource(), second.GetTextSource()))
        {
            return true;
        }

        IList<BlockBase> firstWidths = first.GetTextSource().GetWidths();
        IList<BlockBase> secondWidths = second.GetTextSource().GetWidths();
        if (firstWidths.Count != secondWidths.Count)
        {
            return false;
        }

        foreach (BlockBase width in firstWidths)
        {
            int index = width.GetIndex();
            BlockBase match = second.GetTextSource().FindByIndex(index);
            if (match == null || match.GetData().Length != width.GetData().Length)
            {
                return false;
            }
        }

        return true;
    }

    private static void Forget(TextRun2 run)
    {
    }

    /// <summary>
    /// Instance accessor to the static dictionary, so every instance returns the same live map.
    /// </summary>
    public Dictionary<string, TextFont> GetCache() => fonts;

    /// <summary>
    /// BaseName is the adjusted name before any suffix, ResolvedName the key into fonts, and Source
    /// the run the font was built from, used in later IsSameFont checks.
    /// </summary>
    internal sealed class FontCacheEntry
    {
        internal string BaseName;
        internal string ResolvedName;
        internal TextRun2 Source;

    #pragma warning disable CS8618
        internal FontCacheEntry(string a, string b, TextRun2 c)
    #pragma warning restore CS8618
        {
            BaseName = a;
            ResolvedName = b;
            Source = c;
        }
    }
}

internal sealed class TextRenderer3 : CommandBase
{
    /// <summary>
    /// Sets name as the target, runs a query built from TruncateAt(name, value) between two fixed
    /// strings, then calls Cleanup; like EndElement, it returns null.
    /// </summary>
    internal override string BeginElement(string name, string value)
    {
        ApplyTarget(name);
        ExecuteQuery(StringDecoder2.GetString(1579455601) + TruncateAt(name, value) + StringDecoder2.GetString(1579455926));
        Cleanup();

        return null;
    }

    internal override string EndElement(string name)
    {
        return null;
    }

    /// <summary>
    /// Registers this instance under two keys; Dictionary.Add throws ArgumentException if either
    /// key is already present.
    /// </summary>
    internal override void RegisterHandlers(Dictionary<string, ResourceScope4> handlers)
    {
        handlers.Add(StringDecoder2.GetString(1579455515), this);
        handlers.Add(StringDecoder2.GetString(1579455528), this);
    }
}
