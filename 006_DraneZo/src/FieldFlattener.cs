/*
 * Groups PDF form-field annotations into new sections, computes the bounding box of drawing calls,
 * splits quoted text into segments and builds CSS multiplication values and keyword registries.
 * FieldFlattener first gathers object numbers to exclude, then keeps one top-level annotation per
 * field and hands them to new sections in fixed-size batches. BoundsTracker2 draws nothing: each
 * draw call widens a running min/max box using points mapped through the renderer's current
 * matrix. QuotedValue and ValueList4 are self-contained value types. The remaining classes only
 * override a few members of their bases.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Marks the parser's trailer as modified and moves unflattened field annotations into sections
/// that are created on demand.
/// </summary>
internal sealed class FieldFlattener
{
    private readonly INodeContainer nodeContainer;
    /// <summary>
    /// Reader taken from the trailer; CollectFields reads its entries to find the references whose
    /// object numbers must be skipped.
    /// </summary>
    private readonly INamedNodeCollection catalog;
    /// <summary>
    /// Batch size for Flatten, clamped in the constructor to 1..100.
    /// </summary>
    private readonly int fieldsPerSection;
    private readonly CoreDocument document;

    /// <summary>
    /// Throws ArgumentNullException for a null document. Clamp examples: 250 becomes 100, 0 or -5
    /// becomes 1, and 40 stays 40.
    /// </summary>
    public FieldFlattener(CoreDocument input, int maxFieldsCount = 100)
    {
        if (input == null) throw new ArgumentNullException(StringTable5.Lookup(-844453450));

        fieldsPerSection = maxFieldsCount > 100 ? 100 : (maxFieldsCount < 1 ? 1 : maxFieldsCount);
        document = input;
        nodeContainer = input.GetNodeContainer();
        catalog = (input.GetParser().GetTrailer() as IDataStream).GetReader();
    }

    /// <summary>
    /// Each annotation is marked flattened and given a nonzero parent number. CollectFields only
    /// takes annotations that are unflattened and have parent number 0, so a second call skips the
    /// ones already moved. With no annotations the loop never runs and no section is created.
    /// </summary>
    public void Flatten()
    {
        document.GetParser().GetTrailer().SetModified(true);

        var docStructElem = nodeContainer.GetStyle();

        List<Annotation3> fieldAnnotations = CollectFields(document.IsLatestVersion());
        // The outer loop has no increment; the inner loop advances the counter. Example: 250
        // annotations with a batch size of 100 give sections of 100, 100 and 50.
        for (int annotationAdded = 0; annotationAdded < fieldAnnotations.Count;)
        {
            // fieldObjNum is the new section's object number; every annotation in this batch
            // records it as its parent.
            var sectElem = PdfObjectFactory.CreateSection(nodeContainer, out int fieldObjNum);
            for (int i = 0; i < fieldsPerSection; i++)
            {
                sectElem.SetCurrent(docStructElem.GetField(fieldAnnotations[annotationAdded]));
                fieldAnnotations[annotationAdded].SetFlattened(true);
                fieldAnnotations[annotationAdded].SetParentNumber(fieldObjNum);

                // The early break stops a final partial batch from reading past the end of the
                // list.
                if (++annotationAdded == fieldAnnotations.Count)
                    break;
            }

            // The section is appended only after its batch is filled.
            docStructElem.AppendSection(sectElem);
        }
    }

    /// <summary>
    /// Builds a set of object numbers to exclude from the form references, then scans the style's
    /// annotations. It returns at most one annotation per field depth.
    /// </summary>
    public List<Annotation3> CollectFields(bool isLatest)
    {
        Dictionary<int, Annotation3> fieldAnnots = new Dictionary<int, Annotation3>();
        // Object numbers that must not be returned as top-level annotations.
        var fieldKidsObjNums = new HashSet<int>();

        var acroFormDict = catalog.Get(StringTable5.Lookup(-845083264)).AsReference();
        if (acroFormDict != null)
            fieldKidsObjNums.Add(acroFormDict.GetDepth());

        // The first-form reference and the depth of each entry gathered by FieldCollector are
        // excluded only when the caller passes true.
        if (isLatest)
        {
            var firstAcroFormDict = document.GetParser().GetTrailer().GetFirstAcroForm();
            if (firstAcroFormDict != null)
                fieldKidsObjNums.Add(firstAcroFormDict.AsReference().GetDepth());
            List<INamedNodeCollection> acroFormFields = new List<INamedNodeCollection>();
            if (acroFormDict != null)
                FieldCollector.Collect(acroFormDict.Resolve().Get(StringTable5.Lookup(-844731467)).Resolve(), ref acroFormFields);

            foreach (var acroFormField in acroFormFields)
                fieldKidsObjNums.Add(acroFormField.GetReference().GetDepth());
        }

        //catalog's acroformDictionary
        var catalogAcroFormDict = document.GetParser().GetTrailer().GetCatalogAcroForm();
        // Both the entry and its reference are null-checked before the depth is read.
        if (catalogAcroFormDict != null && catalogAcroFormDict.AsReference() != null)
            fieldKidsObjNums.Add(catalogAcroFormDict.AsReference().GetDepth());

        foreach (Annotation3 annot in nodeContainer.GetStyle().GetAnnotations())
        {
            // Keeps only annotations that are unflattened, have parent number 0, are not Link,
            // have flags of 0 and whose object number is not excluded.
            if (!annot.IsFlattened() && annot.GetParentNumber() == 0 && annot.GetAnnotationType() != AnnotationFlags2.Link && annot.GetFlags() == 0 && !fieldKidsObjNums.Contains(annot.GetObjectNumber()))
            {
                var field = nodeContainer.GetStyle().GetField(annot);
                // When the field has a valid next item, the annotation is treated as a child. The
                // referenced parent's number is excluded, and any annotation already stored under
                // that key is dropped.
                if (field != null && field.GetNext().IsValid())
                {
                    var parentDict = field.Resolve();
                    if (parentDict != null && parentDict.Contains(StringTable5.Lookup(-844915297)) && parentDict[StringTable5.Lookup(-844915297)].IsReference())
                    {
                        var itemNum = parentDict[StringTable5.Lookup(-844915297)].AsReference().GetDepth();
                        fieldKidsObjNums.Add(itemNum);
                        fieldAnnots.Remove(itemNum);
                    }
                }
                else if (field != null)
                    fieldAnnots[field.GetDepth()] = annot;
            }
        }
        // Copies the dictionary values into a new list that the caller can change freely.
        return new List<Annotation3>(fieldAnnots.Values);
    }
}

/// <summary>
/// Checkbox whose background color is always transparent.
/// </summary>
internal sealed class TransparentCheckbox : DraneZo.Forms.CheckboxField
{
    internal override Color BackColor()
    {
        return Color.Transparent;
    }
}

/// <summary>
/// Config node with no fields of its own: CloneTyped returns a fresh instance, and both key
/// accessors return the same string-table entry.
/// </summary>
internal sealed class CloneableKeyed : ConfigNode2
{
    internal override ConfigNode2 CloneTyped()
    {
        return new CloneableKeyed();
    }

    /// <summary>
    /// Static, so callers can read the key without an instance; GetKey forwards to it.
    /// </summary>
    internal static string LookupKey()
    {
        return StringTable5.Lookup(-844422945);
    }

    internal override string GetKey()
    {
        return LookupKey();
    }
}

/// <summary>
/// Holds a name plus a head and tail string. ParseSegments turns the tail into segments, treating
/// single-quoted runs as literal text.
/// </summary>
internal sealed class QuotedValue
{
    private readonly string text;
    private string head;
    private string tail;

    internal QuotedValue(string name, string parentNames, string prefix)
    {
        // Null arguments become empty strings, so HasText, MatchesIgnoreCase and ParseSegments
        // never see null.
        text = ((name != null) ? name : string.Empty);
        SetHead(((parentNames != null) ? parentNames : string.Empty));
        SetTail(((prefix != null) ? prefix : string.Empty));
    }

    internal string GetHead()
    {
        return head;
    }

    private void SetHead(string value)
    {
        head = value;
    }

    internal string GetTail()
    {
        return tail;
    }

    private void SetTail(string value)
    {
        tail = value;
    }

    internal bool HasText()
    {
        return text.Length > 0;
    }

    /// <summary>
    /// Ordinal and case-insensitive; a null argument never matches because the stored text is never
    /// null.
    /// </summary>
    internal bool MatchesIgnoreCase(string name)
    {
        return string.Equals(text, name, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Walks the tail. A single quote starts a run read by ReadQuoted, and each other character
    /// becomes its own segment. Example: a'b''c'd gives char a, literal b'c, then char d.
    /// </summary>
    public List<Segment> ParseSegments()
    {
        // The tail length is an upper bound on the segment count.
        List<Segment> list = new List<Segment>(GetTail().Length);
        int i = 0;
        int length = GetTail().Length;
        while (i < length)
        {
            char c = GetTail()[i];
            if (c == '\'')
            {
                i++;
                string quoted = ReadQuoted(ref i);
                list.Add(Segment.FromQuoted(quoted));
            }
            else
            {
                list.Add(Segment.FromChar(c));
                i++;
            }
        }
        return list;
    }

    /// <summary>
    /// Expects index just past the opening quote and leaves it just past the closing quote. A
    /// doubled quote yields one quote character. An unterminated run takes the rest of the tail. An
    /// empty pair gives an empty literal.
    /// </summary>
    private string ReadQuoted(ref int index)
    {
        StringBuilder stringBuilder = new StringBuilder();
        while (index < GetTail().Length)
        {
            if (GetTail()[index] == '\'')
            {
                if (index + 1 < GetTail().Length && GetTail()[index + 1] == '\'')
                {
                    stringBuilder.Append('\'');
                    index += 2;
                    continue;
                }

                index++;
                break;
            }

            stringBuilder.Append(GetTail()[index]);
            index++;
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// A quoted run has IsLiteral true, Character 0 and Text set; a single character has IsLiteral
    /// false and Text null.
    /// </summary>
    public struct Segment
    {
        internal readonly bool IsLiteral;
        internal readonly char Character;
        internal readonly string Text;

        private Segment(bool isName, char ch, string value)
        {
            IsLiteral = isName;
            Character = ch;
            Text = value;
        }

        internal static Segment FromQuoted(string name)
        {
            return new Segment(true, (char)0, name);
        }

        internal static Segment FromChar(char ch)
        {
            return new Segment(false, ch, null);
        }
    }
}

/// <summary>
/// Renderer that only records extents. Each draw call pushes points, padded by half the pen width,
/// into a running min/max box read through GetBounds. Save/restore, grouping, clipping, transform
/// and brush calls throw.
/// </summary>
internal sealed class BoundsTracker2 : GraphicsRendererBase
{
    private CanvasRenderer renderer;
    /// <summary>
    /// The extremes start at plus and minus float.MaxValue so the first point replaces them. Before
    /// any draw, GetBounds yields a box whose left is greater than its right.
    /// </summary>
    private float minX = 3.40282347E+38f;
    private float minY = 3.40282347E+38f;
    private float maxX = -3.40282347E+38f;
    private float maxY = -3.40282347E+38f;

    internal BoundsTracker2(CanvasRenderer pPdfTextState)
    {
        renderer = pPdfTextState;
    }

    internal override void DrawTextAt(PointF position, string text)
    {
        ExpandBoundsForText(position, text);
    }

    internal override void DrawString(PointF position, string text)
    {
        ExpandBoundsForText(position, text);
    }

    /// <summary>
    /// Only the position counts, padded by half the pen width.
    /// </summary>
    internal override void DrawText(PointF position, ColorValue6 color)
    {
        DrawPoint(position, GetHalfStrokeWidth());
    }

    /// <summary>
    /// The segment starts at the renderer's current position, so both ends are covered.
    /// </summary>
    internal override void LineTo(PointF p1)
    {
        var pointFs = new[] { renderer.GetPosition(), p1 };
        var radius = GetHalfStrokeWidth();
        DrawPoints(pointFs, radius);
    }

    internal override void FillEllipse(RectangleF rectangle)
    {
        ExpandBoundsForRectangle(rectangle);
    }

    internal override void FillRectangle(RectangleF rectangle)
    {
        ExpandBoundsForRectangle(rectangle);
    }

    internal override void FillRegion(RectangleF rectangle)
    {
        ExpandBoundsForRectangle(rectangle);
    }

    /// <summary>
    /// Uses the image's own bounds rather than the pen or brush.
    /// </summary>
    internal override void DrawImage(ImageHandle2 pPDFImageBase, PenSettings pen, BrushBase3 brush)
    {
        ExpandBoundsForRectangle(pPDFImageBase.GetBounds());
    }

    internal override void FillPolygon(PointF[] points)
    {
        DrawPoints(points, GetHalfStrokeWidth());
    }

    internal override void DrawPolygon(PointF[] points)
    {
        DrawPoints(points, GetHalfStrokeWidth());
    }

    internal override void FillPaths(PointF[][] parts)
    {
        DrawPointGroups(parts, GetHalfStrokeWidth());
    }

    internal override void DrawLines(PointF[] points)
    {
        DrawPoints(points, GetHalfStrokeWidth());
    }

    internal override void DrawPaths(PointF[][] parts)
    {
        DrawPointGroups(parts, GetHalfStrokeWidth());
    }

    internal override void DrawArc(RectangleF rect, PointF p1, PointF p2)
    {
        ExpandBoundsForArc(rect, p1, p2);
    }

    internal override void DrawRectangle(RectangleF rectangle)
    {
        ExpandBoundsForRectangle(rectangle);
    }

    internal override void DrawChord(RectangleF rect, PointF p1, PointF p2)
    {
        ExpandBoundsForArc(rect, p1, p2);
    }

    internal override void DrawPie(RectangleF rect, PointF p1, PointF p2)
    {
        ExpandBoundsForArc(rect, p1, p2);
    }

    internal override void DrawImageScaled(RectangleF rect, SizeF pathBBox)
    {
        ExpandBoundsForRectangle(rect);
    }

    /// <summary>
    /// Only the tiling box widens the bounds; pathBBox and the bytes are ignored.
    /// </summary>
    internal override void DrawImageRaw(RectangleF pathBBox, RectangleF pTilingBBox, byte[] pBline)
    {
        ExpandBoundsForRectangle(pTilingBBox);
    }

    /// <summary>
    /// This and the following state, group, clip, transform and brush calls throw, so callers must
    /// route only drawing calls here.
    /// </summary>
    internal override void DrawImageFromBytes(RectangleF pathBBox, RectangleF pxaBbox, TransformMatrix2 matrix, ColorValue6 pColor, BlendMode5 blendMode, byte[] pBline)
    {
        ThrowNotSupported();
    }

    internal override void Save()
    {
        ThrowNotSupported();
    }

    internal override void Restore()
    {
        ThrowNotSupported();
    }

    internal override void BeginGroup()
    {
        ThrowNotSupported();
    }

    internal override void EndGroup()
    {
        ThrowNotSupported();
    }

    internal override void PushClip()
    {
        ThrowNotSupported();
    }

    internal override void PopClip()
    {
        ThrowNotSupported();
    }

    internal override void ResetTransform()
    {
        ThrowNotSupported();
    }

    internal override void SetTransform(ClipState pOcg)
    {
        ThrowNotSupported();
    }

    internal override void SetBrush(BrushBase2 pText)
    {
        ThrowNotSupported();
    }

    /// <summary>
    /// Does nothing, because antialiasing does not change the bounds.
    /// </summary>
    public override void SetAntialias(bool value)
    {
    }

    private static void ThrowNotSupported()
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844394106));
    }

    /// <summary>
    /// The measured width is increased by the character spacing times the text length; for example,
    /// width 50, spacing 2 and 5 characters give 60. The four corners use the sign of Y to choose
    /// the direction of the height, so Y of 0 keeps only the baseline. The corners are mapped by
    /// the text matrix and added with no padding.
    /// </summary>
    private void ExpandBoundsForText(PointF position, string text)
    {
        const float delta = 0;
        var fontInfo = renderer.GetState();
        var textSize = fontInfo.MeasureText(text);
        textSize = new SizeF(textSize.Width + fontInfo.GetCharSpacing() * text.Length, textSize.Height);

        var pointFs = new[] { position };
        var transformMat = fontInfo.GetTextMatrix(pointFs, textSize, fontInfo.GetTextRise());
        position = pointFs[0];

        pointFs = new PointF[]
        {
            new PointF(position.X, position.Y),
            new PointF(position.X + textSize.Width, position.Y),
            new PointF(position.X, position.Y + Math.Sign(position.Y) * textSize.Height),
            new PointF(position.X + textSize.Width, position.Y + Math.Sign(position.Y) * textSize.Height),
        };
        transformMat.TransformPoints(pointFs);
        // Uses ExpandBoundsForPoints, not DrawPoints, so the state matrix is not applied a second
        // time.
        ExpandBoundsForPoints(pointFs, delta);
    }

    /// <summary>
    /// Adds two opposite corners through DrawPoints, which maps them and pads them by half the pen
    /// width.
    /// </summary>
    private void ExpandBoundsForRectangle(RectangleF rectangle)
    {
        var pointFs = new[]
        {
            new PointF(rectangle.X, rectangle.Y),
            new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height),
        };

        DrawPoints(pointFs, GetHalfStrokeWidth());
    }

    /// <summary>
    /// Adds the two endpoints, then uses their quadrants relative to the rectangle's center to add
    /// the edge midpoints the arc sweeps past. Example: p1 in quadrant 1 and p2 in quadrant 3 add
    /// the left-edge midpoint and the midpoint at the top-left Y. When both points share a quadrant
    /// and the test passes, only the endpoints count; otherwise all four midpoints are added.
    /// </summary>
    private void ExpandBoundsForArc(RectangleF rect, PointF p1, PointF p2)
    {
        var r = GetHalfStrokeWidth();
        var pointFs = new[] { p1, p2 };

        DrawPoints(pointFs, r);
        var rec1P1 = new PointF(rect.X, rect.Y);
        var rec1P2 = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
        var recCenter = new PointF((rec1P1.X + rec1P2.X) / 2, (rec1P1.Y + rec1P2.Y) / 2);
        // Recentering changes only local copies, and happens after the endpoints have already been
        // added.
        p1 = new PointF(p1.X - recCenter.X, p1.Y - recCenter.Y);
        p2 = new PointF(p2.X - recCenter.X, p2.Y - recCenter.Y);
        var quadP1 = GetQuadrant(p1);
        var quadP2 = GetQuadrant(p2);
        switch (quadP1)
        {
            case 1:
                switch (quadP2)
                {
                    case 1:
                        if (p2.X < p1.X && p2.Y < p1.Y) return;
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        break;
                    case 4:
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        break;
                    case 3:
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        break;
                    case 2:
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        break;
                    default:
                        throw new InvalidOperationException(StringTable5.Lookup(-844393916));
                }
                break;
            case 2:
                switch (quadP2)
                {
                    case 2:
                        if (p2.X < p1.X && p2.Y > p1.Y) return;
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        break;
                    case 1:
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        break;
                    case 4:
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        break;
                    case 3:
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        break;
                    default:
                        throw new InvalidOperationException(StringTable5.Lookup(-844393916));
                }
                break;
            case 3:
                switch (quadP2)
                {
                    case 3:
                        if (p2.X > p1.X && p2.Y > p1.Y) return;
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        break;
                    case 2:
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        break;
                    case 1:
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        break;
                    case 4:
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        break;
                    default:
                        throw new InvalidOperationException(StringTable5.Lookup(-844393916));
                }
                break;
            case 4:
                switch (quadP2)
                {
                    case 4:
                        if (p2.X > p1.X && p2.Y < p1.Y) return;
                        DrawPoint(new PointF(recCenter.X, rec1P2.Y), r);
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        break;
                    case 3:
                        DrawPoint(new PointF(rec1P1.X, recCenter.Y), r);
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        break;
                    case 2:
                        DrawPoint(new PointF(recCenter.X, rec1P1.Y), r);
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        break;
                    case 1:
                        DrawPoint(new PointF(rec1P2.X, recCenter.Y), r);
                        break;
                    default:
                        throw new InvalidOperationException(StringTable5.Lookup(-844393916));
                }
                break;
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-844393916));
        }
    }

    /// <summary>
    /// Axis points go to fixed quadrants: positive X to 1, positive Y to 2, negative X to 3, and
    /// negative Y and the origin to 4.
    /// </summary>
    private static int GetQuadrant(PointF p)
    {
        if (p.X > 0 && p.Y >= 0) return 1;
        if (p.X <= 0 && p.Y > 0) return 2;
        if (p.X < 0 && p.Y <= 0) return 3;
        return 4;
    }

    /// <summary>
    /// Returns half the current pen width, or 0 when there is no pen; a width of 4 gives 2.
    /// </summary>
    private float GetHalfStrokeWidth()
    {
        var pbls = renderer.GetState().GetPen();
        if (pbls == null) return 0;
        return pbls.GetWidth() / 2;
    }

    /// <summary>
    /// Maps one point through the state matrix before widening the box.
    /// </summary>
    internal void DrawPoint(PointF point, float strokeWidth)
    {
        PointF[] pointFs = { point };
        renderer.GetState().GetMatrix().TransformPoints(pointFs);
        point = pointFs[0];
        ExpandBounds(point, strokeWidth);
    }

    internal void DrawPoints(PointF[] points, float strokeWidth)
    {
        renderer.GetState().GetMatrix().TransformPoints(points);
        for (var i = 0; i < points.Length; i++)
            ExpandBounds(points[i], strokeWidth);
    }

    /// <summary>
    /// Each part is mapped and added separately; an empty outer array adds nothing.
    /// </summary>
    internal void DrawPointGroups(PointF[][] parts, float strokeWidth)
    {
        for (var i = 0; i < parts.Length; i++)
            DrawPoints(parts[i], strokeWidth);
    }

    /// <summary>
    /// Does not map the points; callers must pass points already in target coordinates.
    /// </summary>
    internal void ExpandBoundsForPoints(PointF[] points, float strokeWidth)
    {
        for (var i = 0; i < points.Length; i++)
            ExpandBounds(points[i], strokeWidth);
    }

    /// <summary>
    /// Example: point (10,20) with padding 2 widens the box to at least 8..12 in X and 18..22 in Y.
    /// </summary>
    private void ExpandBounds(PointF point, float strokeWidth)
    {
        minX = Math.Min(minX, point.X - strokeWidth);
        minY = Math.Min(minY, point.Y - strokeWidth);
        maxX = Math.Max(maxX, point.X + strokeWidth);
        maxY = Math.Max(maxY, point.Y + strokeWidth);
    }

    internal RectangleF GetBounds()
    {
        return RectangleF.FromLTRB(minX, minY, maxX, maxY);
    }
}

/// <summary>
/// CSS multiplication of operands, each normalized by CssValue2.Normalize on construction.
/// </summary>
internal sealed class ValueList4 : ColorValueBase2
{
    private ValueCollection2 items;

    public ValueList4(params CssValue2[] values)
        : base(CalcOperator.Multiply)
    {
        var vector = values.Select(CssValue2.Normalize).ToArray();
        items = new ValueCollection2(vector);
    }

    public override ValueCollection2 Values
    {
        get
        {
            return items;
        }
    }

    /// <summary>
    /// Writes the operands separated by the looked-up spacer, an asterisk and the spacer again;
    /// with no operands it returns an empty string.
    /// </summary>
    public override string CSSText
    {
        get
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                CssSerializer cssSerializer = new CssSerializer();
                if (Values.GetCount() != 0)
                {
                    cssSerializer.Write((CssValue)Values[0], stringWriter);
                    for (int num = 1; num < Values.GetCount(); num++)
                    {
                        stringWriter.Write(StringTable5.Lookup(-844756260));
                        stringWriter.Write('*');
                        stringWriter.Write(StringTable5.Lookup(-844756260));
                        cssSerializer.Write((CssValue)Values[num], stringWriter);
                    }
                }
                return stringWriter.GetStringBuilder().ToString();
            }
        }
    }

    /// <summary>
    /// Simplifies each operand. A calc operand that simplifies to another product keeps only that
    /// product's first value. All-numeric results collapse into one product; anything else stays a
    /// product of the simplified operands.
    /// </summary>
    public override CssValue2 Simplify(ResolverBase pDocument, StyleContext2 node)
    {
        var list = new List<CssValue2>();
        foreach (CssValue2 operand in Values)
        {
            CssValue2 item = operand.Simplify(pDocument, node);
            if (operand is CalcValue && item is ValueList4)
                item = ((ValueList4)item).Values[0];
            list.Add(item);
        }

        if (list.All(value => value is NumericValue4))
        {
            var groupedValues = list.Cast<NumericValue4>().GroupBy(value => value.GetUnit()).ToList();
            var f = 1.0f;
            // With a single unit, the product keeps it; for example, 2 and 3 in the same unit give
            // 6 in that unit.
            if (groupedValues.Count == 1)
            {
                foreach (NumericValue4 r in list)
                    f *= r.GetValue();
                return new NumericValue4(f, groupedValues.First().Key);
            }
            // With two unit groups where one key is 1, the product takes the other key; for
            // example, 2 and 3 with key 1 and 5 with key 7 give 30 with key 7.
            if (groupedValues.Count == 2
                && groupedValues.Any(q => q.Key == 1))
            {
                foreach (NumericValue4 r in list)
                    f *= r.GetValue();
                ushort key = groupedValues.Find(q => q.Key != 1).Key;
                return new NumericValue4(f, key);
            }
        }
        return new ValueList4(list.ToArray());
    }
}

/// <summary>
/// Color keyword source that is always enabled. Its registry holds four names mapped to Registry6
/// defaults, and the default value is the primary one.
/// </summary>
internal sealed class NamedColorSource : ColorKeywordBase
{
    private static Registry2<CssValue> registry;

    /// <summary>
    /// Runs once before first use, so GetRegistry returns the same shared registry from every
    /// instance.
    /// </summary>
    static NamedColorSource()
    {
        registry = new Registry2<CssValue>();
        registry.Register(StringTable5.Lookup(-844740210), Registry6.Defaults.Primary);
        registry.Register(StringTable5.Lookup(-844747028), Registry6.Defaults.Secondary);
        registry.Register(StringTable5.Lookup(-844987042), Registry6.Defaults.Tertiary);
        registry.Register(StringTable5.Lookup(-844987027), Registry6.Defaults.Quaternary);
    }

    public override string Name
    {
        get { return StringTable5.Lookup(-844951791); }
    }

    public override ValueKind3 ValueKind
    {
        get { return ValueKind3.ColorSource; }
    }

    public override bool IsEnabled
    {
        get { return true; }
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.Primary;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return registry;
    }
}
