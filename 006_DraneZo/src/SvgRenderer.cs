/*
 * Turns SVG element nodes into renderable path elements and adds them to a group. BuildPath
 * tokenizes a path's "d" string into segments, then walks them, keeping the current point and a
 * flat list of x,y floats that is flushed into polylines, arcs and curves. The RenderX methods
 * each build one element's geometry through ShapeFactory, attach an optional clip path from
 * BuildClipPath, and apply transform and style before adding the result to the group. A
 * "mask-path" reference can replace the normal path with a blurred bitmap rendered by
 * RenderBlurredMask.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class SvgRenderer
{
    /// <summary>
    /// Captures the text between "(#" and the first ")" that follows it; for "url(#clip1)" the
    /// group "outcome" is "clip1".
    /// </summary>
    private static readonly Regex ReferencePattern = new Regex(@"\(#(?<outcome>.*?)\)");
    /// <summary>
    /// Emptied at the start of each segment in BuildPath.
    /// </summary>
    private readonly Dictionary<int, float> segmentValues = new Dictionary<int, float>();
    /// <summary>
    /// Maps reference ids to definition nodes. GetDefinitions hands out this same instance, so
    /// entries added by callers are what BuildClipPath later looks up.
    /// </summary>
    private readonly Dictionary<string, ElementNode7> definitions = new Dictionary<string, ElementNode7>();
    /// <summary>
    /// Flat list of pending polyline coordinates, keyed 0,1,2,… and alternating x then y, so a
    /// count of 4 means two points. BuildPath fills it and flushes it through CreatePolyline. Arcs,
    /// curves and close-path replace it with a new dictionary.
    /// </summary>
    private Dictionary<int, float> points = new Dictionary<int, float>();
    /// <summary>
    /// Segment kinds that BuildPath hands to ShapeFactory.CreateCurve. They are stored as ints and
    /// compared with (int)Segment.Kind.
    /// </summary>
    private readonly List<int> CurveKinds = new List<int>
    {
        (int)SegmentKind2.CubicCurveTo,
        (int)SegmentKind2.CubicCurveToRelative,
        (int)SegmentKind2.QuadraticCurveTo,
        (int)SegmentKind2.QuadraticCurveToRelative,
        (int)SegmentKind2.SmoothCurveTo,
        (int)SegmentKind2.SmoothCurveToRelative,
        (int)SegmentKind2.SmoothQuadraticCurveTo,
        (int)SegmentKind2.SmoothQuadraticCurveToRelative
    };
    /// <summary>
    /// Kinds that start a subpath; a curve followed by one of these, or by a close, ends the
    /// current PathBuilder7.
    /// </summary>
    private readonly List<int> MoveKinds = new List<int>
    {
        (int)SegmentKind2.MoveTo,
        (int)SegmentKind2.MoveToRelative
    };
    private LengthConverter2 lengthConverter;
    private ShapeFactory shapeFactory;
    private readonly SvgTransformer transformer;
    private StyleApplier styleApplier;
    private DocumentRenderer documentRenderer;
    /// <summary>
    /// When BuildPath tokenizes, these characters, other than '.' and '-', are padded with spaces
    /// so each becomes a token of its own.
    /// </summary>
    private static List<char> SpecialCharacters = new List<char>(452)
    {
              '+',  '*',  '?',  '@',  '.',  '#',  '$',
              '%',  '&',  '(',  ')',  '^',  '.',  '+',
              '*', '?',  '[',  ']',  '|',  '[',  '-',
              ']', '^', '$',  '.',  '|',  '+',  '*',
              '?',  '(',  ')',  '[',  ']',  '{',  '}',
              '|'
    };

    /// <summary>
    /// The style applier receives this renderer so it can reach the shared definitions and
    /// factories. The shape factory shares the same length converter and transformer.
    /// </summary>
    internal SvgRenderer(DocumentRenderer prm0, LengthConverter2 prm1, SvgTransformer prm2)
    {
        this.documentRenderer = prm0;
        this.lengthConverter = prm1;
        this.shapeFactory = new ShapeFactory(prm1, prm2);
        this.transformer = prm2;
        this.styleApplier = new StyleApplier(this, this.lengthConverter, this.transformer);
    }

    internal LengthConverter2 GetValueResolver()
    {
        return this.lengthConverter;
    }

    public ShapeFactory GetShapeFactory()
    {
        return this.shapeFactory;
    }

    public StyleApplier GetStyleApplier()
    {
        return this.styleApplier;
    }

    public DocumentRenderer GetSourceContext()
    {
        return this.documentRenderer;
    }

    public Dictionary<string, ElementNode7> GetDefinitions()
    {
        return this.definitions;
    }


    /// <summary>
    /// Parses prm0's "d" attribute in two passes. First the text is tokenized and grouped into
    /// PathSegments, each holding its numeric values. Then the segments are walked to emit geometry
    /// into PathBuilder7 objects inside the returned PathElement. A new builder is started at each
    /// move that follows drawn points and after each closed subpath. The shared points field is
    /// reused, so calls must not overlap.
    /// </summary>
    internal PathElement BuildPath(ElementNode7 prm0, SizeF prm1)
    {
        PathElement gte0 = new PathElement();
        StringBuilder builder = new StringBuilder();
        var text = prm0.Attributes["d"].ToString();
        // True while the number being scanned already contains a '.'; a second '.' then starts a
        // new number.
        bool flag = false;
        foreach (var character in text)
        {
            string addCharacter = character.ToString();
            if (character == '-')
            {
                // A minus starts a new number unless it follows an exponent marker, so "1e-5"
                // stays whole while "3-4" becomes "3 -4".
                if (!builder.ToString().EndsWith("e", true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    addCharacter = " -";
                }
            }
            if (character == ',' || character == '-' || char.IsWhiteSpace(character))
            {
                flag = false;
            }
            // A second decimal point splits compact numbers: "0.5.5" is rewritten as "0.5 .5".
            if (character == '.')
            {
                if (!flag) { flag = true; }
                else addCharacter = " " + addCharacter;

            }

            // Characters in SpecialCharacters, other than '.' and '-', are padded with spaces so the
            // split below puts them in tokens of their own.
            bool isSpecialSymbol = character != '.' && character != '-' && SpecialCharacters.IndexOf(Convert.ToChar(character.ToString())) > -1;
            if (isSpecialSymbol)
            {
                flag = false;
            }
            builder.Append(isSpecialSymbol ? " " + addCharacter + " " : addCharacter);

        }
        // Commas, spaces and line breaks all separate tokens; empty entries from runs of
        // separators are dropped.
        var def = builder.ToString().Split(new[] { ' ', ',', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        Dictionary<int, PathSegment> dictionary0 = new Dictionary<int, PathSegment>();
        // Set when a leading relative "m" was turned into an absolute MoveTo; it triggers the
        // implicit relative line-to below.
        bool flag1 = false;
        bool pairFlag = false;
        // Index of the token being processed.
        int num = 0;
        SegmentKind2 lastKind = SegmentKind2.None;
        foreach (string s in def)
        {
            SegmentKind2 kind = this.ParseSegmentKind(s);

            // After a leading "m", a number at token index 3 means the move's two coordinates are
            // done and the rest are implicit relative line-to pairs. For "m 10 20 30 40", token
            // "30" opens a LineToRelative that receives 30 and 40.
            if (flag1 && num == 3 && kind == SegmentKind2.None)
            {
                dictionary0.Add(dictionary0.Count, new PathSegment(SegmentKind2.LineToRelative, new Dictionary<int, float>()));
                lastKind = SegmentKind2.LineToRelative;

                flag1 = false;
            }

            if (kind != SegmentKind2.None)
            {

                // A relative move at the very start of a path is handled as an absolute move,
                // because there is no earlier point to be relative to.
                if (dictionary0.Count == 0 && kind == SegmentKind2.MoveToRelative)
                {

                    kind = SegmentKind2.MoveTo;
                    flag1 = true;
                }
                dictionary0.Add(dictionary0.Count, new PathSegment(kind, new Dictionary<int, float>()));
                lastKind = kind;
                pairFlag = false;
            }
            else
            {
                // Values are keyed by their position, so the current count is the next key.
                int count = dictionary0[dictionary0.Count - 1].Values.Count;
                if (pairFlag)
                {
                    dictionary0[dictionary0.Count - 1].Values.Add(count, this.lengthConverter.ConvertLength(s, string.Empty, prm0));

                    pairFlag = false;
                }
                else
                {
                    dictionary0[dictionary0.Count - 1].Values.Add(count, this.lengthConverter.ConvertLength(s, string.Empty, prm0));
                    // After a non-arc value, the next value is treated as the second of a pair.
                    // Arc segments leave this toggle off.
                    if (lastKind != SegmentKind2.ArcTo && lastKind != SegmentKind2.ArcToRelative)
                    {
                        pairFlag = true;
                    }
                }
            }
            // Runs after every token, so surplus move or curve coordinates spill into a new
            // segment as soon as they appear rather than at the end.
            SvgRenderer.SplitPathSegment(ref dictionary0, ref lastKind);
            num++;
        }
        this.points.Clear();
        // num2 and num3 hold the current point, x and y.
        float num2 = 0f;
        float num3 = 0f;
        // Index of the segment that opened the current subpath; ClosePath reads its first point
        // from here.
        int num4 = 0;
        PathBuilder7 jl = new PathBuilder7();
        gte0.Add(jl);
        for (int i = 0; i < dictionary0.Count; i++)
        {
            // Each segment is handled inside its own try, so an exception in one segment skips
            // only that segment and the loop continues with the next.
            this.segmentValues.Clear();
            PathSegment prevSeg = null;
            try
            {
                PathSegment Segment = dictionary0[i];
                PathSegment nextSeg = null;

                if (i < dictionary0.Count - 1)
                    nextSeg = dictionary0[i + 1];

                if (i > 0)
                    prevSeg = dictionary0[i - 1];

                if (Segment.Kind == SegmentKind2.MoveTo)
                {
                    // A new subpath begins: any pending points (at least one x,y pair) are flushed
                    // as an open polyline, and a fresh builder takes the segments that follow.
                    if (this.points.Count >= 2)
                    {
                        jl.Add(shapeFactory.CreatePolyline(prm0, this.points, false));
                        this.points = (new Dictionary<int, float>());
                        gte0.Add(jl = new PathBuilder7());
                    }
                    // Absolute move values are copied straight into the point list and into the
                    // segment's own Points, which ClosePath and curves may read later.
                    for (int j = 0; j < Segment.Values.Count; j++)
                    {
                        this.points.Add(this.points.Count, Segment.Values[j]);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                    }
                    // The last pair added becomes the current point.
                    num2 = this.points[this.points.Count - 2];
                    num3 = this.points[this.points.Count - 1];
                    // Only a move that is not the final segment is recorded as the subpath start.
                    if (i < dictionary0.Count - 1)
                    {
                        num4 = i;
                    }
                }
                else if (Segment.Kind == SegmentKind2.MoveToRelative)
                {
                    if (this.points.Count >= 2)
                    {
                        jl.Add(shapeFactory.CreatePolyline(prm0, this.points, false));
                        this.points = (new Dictionary<int, float>());
                        gte0.Add(jl = new PathBuilder7());
                    }
                    // Relative move pairs are offset by the current point as it stood before the
                    // move; for current (5,5) and "m 1 2" the point is (6,7).
                    for (int j = 0; j < Segment.Values.Count; j += 2)
                    {
                        this.points.Add(this.points.Count, num2 + Segment.Values[j]);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                        this.points.Add(this.points.Count, num3 + Segment.Values[j + 1]);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                    }
                    num2 = this.points[this.points.Count - 2];
                    num3 = this.points[this.points.Count - 1];
                    if (i < dictionary0.Count - 1)
                    {
                        num4 = i;
                    }
                }
                else if (Segment.Kind == SegmentKind2.LineTo)
                {
                    {
                        // Unless this line directly follows a move, the current point is pushed
                        // first so the polyline starts where the previous segment ended. Arcs,
                        // curves and closes empty the list, so without this the line would lose
                        // its start.
                        if (prevSeg != null && prevSeg.Kind != SegmentKind2.MoveTo && prevSeg.Kind != SegmentKind2.MoveToRelative)
                        {
                            this.points.Add(this.points.Count, num2);
                            this.points.Add(this.points.Count, num3);
                        }
                    }
                    for (int j = 0; j < Segment.Values.Count; j++)
                    {
                        this.points.Add(this.points.Count, Segment.Values[j]);
                        // Keys here are taken from the shared point list's index, not from the
                        // segment's own count.
                        Segment.Points.Add(this.points.Count - 1, this.points[this.points.Count - 1]);
                    }
                    num2 = this.points[this.points.Count - 2];
                    num3 = this.points[this.points.Count - 1];
                }
                else if (Segment.Kind == SegmentKind2.LineToRelative)
                {
                    // ax and ay follow the running point, so each relative pair is measured from
                    // the one before it. From (0,0), "l 1 1 2 0" gives (1,1) and then (3,1).
                    float ax = num2;
                    float ay = num3;
                    {
                        if (prevSeg != null && prevSeg.Kind != SegmentKind2.MoveTo && prevSeg.Kind != SegmentKind2.MoveToRelative)
                        {
                            this.points.Add(this.points.Count, num2);
                            this.points.Add(this.points.Count, num3);
                        }
                    }
                    for (int j = 0; j < Segment.Values.Count; j += 2)
                    {
                        this.points.Add(this.points.Count, ax + Segment.Values[j]);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                        this.points.Add(this.points.Count, ay + Segment.Values[j + 1]);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);

                        ax = this.points[this.points.Count - 2];
                        ay = this.points[this.points.Count - 1];
                    }
                    num2 = this.points[this.points.Count - 2];
                    num3 = this.points[this.points.Count - 1];
                }


                else if (Segment.Kind == SegmentKind2.HorizontalLineTo)
                {
                    {
                        if (prevSeg != null && prevSeg.Kind != SegmentKind2.MoveTo && prevSeg.Kind != SegmentKind2.MoveToRelative)
                        {
                            this.points.Add(this.points.Count, num2);
                            this.points.Add(this.points.Count, num3);
                        }
                    }
                    // Each horizontal value becomes a point at that x with the current y; num3
                    // does not change within the segment.
                    for (int j = 0; j < Segment.Values.Count; j++)
                    {
                        this.points.Add(this.points.Count, Segment.Values[j]);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                        this.points.Add(this.points.Count, num3);
                        Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                    }
                    num2 = this.points[this.points.Count - 2];
                    num3 = this.points[this.points.Count - 1];
                }
                else if (Segment.Kind == SegmentKind2.HorizontalLineToRelative)
                {
                    // A relative horizontal line is drawn only when some segment precedes it.
                    if (prevSeg != null)
                    {
                        {
                            float ay = num3;
                            float ax = num2;
                            if (prevSeg.Kind != SegmentKind2.MoveTo && prevSeg.Kind != SegmentKind2.MoveToRelative)
                            {
                                this.points.Add(this.points.Count, num2);
                                this.points.Add(this.points.Count, num3);
                            }

                            for (int j = 0; j < Segment.Values.Count; j++)
                            {
                                // Relative x values accumulate; from (10,5), "h 3 4" gives (13,5)
                                // and then (17,5).
                                ax += Segment.Values[j];
                                this.points.Add(this.points.Count, ax);
                                Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                                this.points.Add(this.points.Count, ay);
                                Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                                ax = this.points[this.points.Count - 2];
                                ay = this.points[this.points.Count - 1];
                            }
                        }
                        num2 = this.points[this.points.Count - 2];
                        num3 = this.points[this.points.Count - 1];
                    }
                }
                else if (Segment.Kind == SegmentKind2.VerticalLineTo)
                {
                    // A vertical line is drawn only when some segment precedes it; each value
                    // becomes a point with the current x.
                    if (prevSeg != null)
                    {
                        {
                            if (prevSeg.Kind != SegmentKind2.MoveTo && prevSeg.Kind != SegmentKind2.MoveToRelative)
                            {
                                this.points.Add(this.points.Count, num2);
                                this.points.Add(this.points.Count, num3);
                            }
                            for (int j = 0; j < Segment.Values.Count; j++)
                            {
                                this.points.Add(this.points.Count, num2);
                                Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                                this.points.Add(this.points.Count, Segment.Values[j]);
                                Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                            }
                        }
                        num2 = this.points[this.points.Count - 2];
                        num3 = this.points[this.points.Count - 1];
                    }
                }
                else if (Segment.Kind == SegmentKind2.VerticalLineToRelative)
                {
                    if (prevSeg != null)
                    {
                        {
                            float ay = num3;
                            float ax = num2;
                            if (prevSeg.Kind != SegmentKind2.MoveTo && prevSeg.Kind != SegmentKind2.MoveToRelative)
                            {
                                this.points.Add(this.points.Count, num2);
                                this.points.Add(this.points.Count, num3);
                            }
                            for (int j = 0; j < Segment.Values.Count; j++)
                            {
                                // Relative y values accumulate the same way: from (2,2), "v 1 1"
                                // gives (2,3) and then (2,4).
                                ay += Segment.Values[j];
                                this.points.Add(this.points.Count, ax);
                                Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                                this.points.Add(this.points.Count, ay);
                                Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                                ax = this.points[this.points.Count - 2];
                                ay = this.points[this.points.Count - 1];
                            }

                        }
                        num2 = this.points[this.points.Count - 2];
                        num3 = this.points[this.points.Count - 1];
                    }
                }
                else if (Segment.Kind == SegmentKind2.ArcTo || Segment.Kind == SegmentKind2.ArcToRelative)
                {

                    // Pending straight points are flushed only when at least two points (four
                    // floats) exist.
                    if (this.points.Count >= 4)
                        jl.Add(shapeFactory.CreatePolyline(prm0, this.points, false));

                    // Arc values come in groups of seven: rx, ry, x-axis rotation, large-arc flag,
                    // sweep flag, end x and end y. A nonzero flag counts as true.
                    for (int j = 0; j < Segment.Values.Count; j += 7)
                    {
                        float x = 0;
                        float y = 0;
                        if (Segment.Kind == SegmentKind2.ArcToRelative)
                        {
                            x = num2;
                            y = num3;
                        }
                        // The arc runs from the current point to the end point; for a relative arc
                        // the end is offset by the current point. jl is passed in to receive the
                        // arc.
                        ArcGeometry.AddArc(new PointF(num2, num3), new PointF(Segment.Values[j + 5] + x, Segment.Values[j + 6] + y), new System.Drawing.SizeF(Segment.Values[j], Segment.Values[j + 1]), Segment.Values[j + 2], !(Segment.Values[j + 3] == 0), !(Segment.Values[j + 4] == 0), jl);

                        // Each arc's end becomes the start of the next arc in the same segment.
                        num2 = Segment.Values[j + 5] + x;
                        num3 = Segment.Values[j + 6] + y;
                    }
                    // Arc geometry goes straight into jl, so the point list restarts empty.
                    this.points = (new Dictionary<int, float>());
                }
                else if (CurveKinds.Contains((int)Segment.Kind))
                {
                    // Points drawn before the curve are flushed first so they come before it in
                    // jl.
                    if (this.points.Count >= 4)
                        jl.Add(shapeFactory.CreatePolyline(prm0, this.points, false));

                    // The curve is built from the current point, with the previous segment passed
                    // along; Segment is passed by ref.
                    var bz = shapeFactory.CreateCurve(ref Segment, prevSeg, true, num2, num3);

                    jl.Add(bz);


                    if (nextSeg != null)
                    {
                        // A curve followed by a move or close ends this builder. It is marked
                        // closed only for a close, and a new builder takes what follows.
                        if (MoveKinds.Contains((int)nextSeg.Kind) || nextSeg.Kind == SegmentKind2.ClosePath)
                        {
                            jl.SetClosed(nextSeg.Kind == SegmentKind2.ClosePath);
                            jl = (new PathBuilder7());
                            gte0.Add(jl);
                        }
                    }

                    this.points = (new Dictionary<int, float>());

                    // The current point moves to the curve's end as reported by the created shape.
                    num2 = bz.GetShape().GetEnd().X;
                    num3 = bz.GetShape().GetEnd().Y;

                }
                else if (Segment.Kind == SegmentKind2.ClosePath)
                {
                    // A close that directly follows a move draws nothing.
                    if (!MoveKinds.Contains((int)prevSeg.Kind))
                    {

                        if (this.points.Count >= 2)
                        {
                            jl.Add(shapeFactory.CreatePolyline(prm0, this.points, false));
                            jl.SetClosed(true);
                            jl = (new PathBuilder7());
                            gte0.Add(jl);
                        }
                        // When only one point (two floats) is pending, the subpath's first point
                        // is appended so the closing edge has an end.
                        if (this.points.Count < 4)
                        {
                            this.points.Add(this.points.Count, dictionary0[num4].Points[0]);
                            Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);
                            this.points.Add(this.points.Count, dictionary0[num4].Points[1]);
                            Segment.Points.Add(Segment.Points.Count, this.points[this.points.Count - 1]);

                        }
                    }
                    // The last pending pair becomes the current point before the list is reset.
                    if (this.points.Count > 0)
                    {
                        num2 = this.points[this.points.Count - 2];
                        num3 = this.points[this.points.Count - 1];
                    }
                    this.points = (new Dictionary<int, float>());
                }
            }
            catch (Exception ex)
            {
            }
        }
        // Any trailing straight run of two or more points is emitted after the last segment.
        if (this.points.Count >= 4)
            jl.Add(shapeFactory.CreatePolyline(prm0, this.points, false));

        // The transform is applied only when the element has a "style" attribute.
        if (prm0.Attributes.ContainsKey("style"))
        {
            this.transformer.ApplyTransform(prm0, gte0, prm1);
        }
        return gte0;
    }

    /// <summary>
    /// Renders a path element into the group prm1. Geometry comes from BuildPath, then clip, style,
    /// stroke-width and mask handling are applied, and marker-style decorators run last. An
    /// exception anywhere ends rendering of this element with nothing further added.
    /// </summary>
    internal void RenderElement(ElementNode7 prm0, GroupElement2 prm1, SizeF prm2)
    {
        try
        {
            string arcData = string.Empty;


            // When rx or ry is present, an arc fragment "a{rx},{ry},0,1,1," built from the
            // converted lengths is appended to the style attribute, or becomes it. This also makes
            // BuildPath apply the transform. A missing radius counts as 0.
            if (prm0.Attributes.ContainsKey("rx") || prm0.Attributes.ContainsKey("ry"))
            {
                float x = 0.0f;
                float y = 0.0f;
                if (prm0.Attributes.ContainsKey("rx"))
                {
                    x = this.lengthConverter.ConvertLength(prm0.Attributes["rx"].ToString(), "rx", prm0);
                }

                if (prm0.Attributes.ContainsKey("ry"))
                    y = this.lengthConverter.ConvertLength(prm0.Attributes["ry"].ToString(), "ry", prm0);

                arcData = "a" + x + "," + y + ",0,1,1,";
                if (prm0.Attributes.ContainsKey("style"))
                {
                    prm0.Attributes["style"] = prm0.Attributes["style"] + arcData;
                }
                else
                    prm0.Attributes.Add("style", arcData);
            }

            PathElement gte0 = BuildPath(prm0, prm2);
            // Winding fill is set before styling.
            gte0.SetFillMode(FillMode.Winding);

            // Clip paths are built only when the element refers to a mask or filter.
            if (prm0.Attributes.ContainsKey("mask") || prm0.Attributes.ContainsKey("filter"))
            {
                gte0.SetClipPath(BuildClipPath(prm2, prm0));
            }
            styleApplier.ApplyStyle(gte0, prm0, prm2, prm1);

            // A stroke whose width came out as 0 is drawn 1 unit wide.
            if (gte0.GetStroke() != null && gte0.GetStroke().GetWidth() == 0)
            {
                gte0.GetStroke().SetWidth(1);
            }
            // Styling has to come first, since the blurred mask reads the fill just applied. When
            // the mask renders, its bitmap stands in for the path, and the decorators are skipped.
            if (TryRenderMaskPath(prm0.Attributes, prm1, gte0))
                return;

            prm1.Add(gte0);

            // The three decorators run in this order, each given the path after it has been added
            // to the group.
            new StrokeDecorator().ApplyMarkers(prm0, gte0, prm1, prm2, this);
            new MaskDecorator().ApplyMarkers(prm0, gte0, prm1, prm2, this);
            new TransformDecorator().ApplyMarkers(prm0, gte0, prm1, prm2, this);
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Returns true only when "mask-path" is a "url(#…)" reference to a known named element whose
    /// children include a "path", and the blurred render succeeds. The first such child is used;
    /// any other outcome returns false so the caller draws the path normally.
    /// </summary>
    private bool TryRenderMaskPath(Dictionary<string, string> prm1, GroupElement2 prm2, PathElement prm3)
    {
        if (!prm1.ContainsKey("mask-path"))
        {
            return false;
        }
        string text = prm1["mask-path"];
        if (!text.StartsWith("url(#"))
        {
            return false;
        }
        string name = this.ExtractReferenceId(text);
        if (!this.styleApplier.GetNamedElements().ContainsKey(name))
        {
            return false;
        }
        ElementNode7 element = this.styleApplier.GetNamedElements()[name];
        foreach (ElementNode7 child in element.GetChildren())
        {
            string childName = child.Name;
            if (childName != null && childName == "path")
            {
                return this.RenderBlurredMask(prm1, child.Attributes, prm2, prm3);
            }
        }
        return false;
    }

    /// <summary>
    /// Rasterizes prm4 into a bitmap, blurs it, and adds the result to group prm3 as an image. prm1
    /// holds the element's attributes (for opacity) and prm2 the mask path's (for stdDeviation).
    /// Returns false without drawing when the transformed bounds cover more than 4,000,000 square
    /// units.
    /// </summary>
    private bool RenderBlurredMask(Dictionary<string, string> prm1, Dictionary<string, string> prm2, GroupElement2 prm3, PathElement prm4)
    {
        BoundsCalculator3 calculator = new BoundsCalculator3();
        prm4.Accept(calculator);
        // Bounds are taken with the path's transform, so the image lines up with where the path
        // would have been drawn.
        RectangleF bounds = calculator.GetPath().GetBounds(MatrixConverter.ToMatrix(prm4.GetTransform()));
        RectangleF area = bounds;
        float num3 = bounds.Width * bounds.Height;
        if (num3 > 4E+06f)
        {
            return false;
        }
        PageRenderer5 renderer = new PageRenderer5(null);
        float num = 1f;
        if (prm2.ContainsKey("stdDeviation"))
        {
            // Deviation defaults to 1 and is parsed with the invariant culture; an unparsable
            // value throws and ends the caller's rendering of the element.
            num = (float)decimal.Parse(prm2["stdDeviation"], CultureInfo.InvariantCulture);
        }
        // The area grows by the deviation on every side so the blur has room. Bounds of
        // (10,20,100,80) with deviation 2 become (8,18,104,84), giving a bitmap of 130×105.
        area.Inflate(num, num);
        Bitmap bitMap = new Bitmap((int)(area.Width * 1.25f), (int)(area.Height * 1.25f), PixelFormat.Format32bppArgb);
        using (bitMap)
        {

            bitMap.SetResolution(120, 120);
            using (Graphics graphics = Graphics.FromImage(bitMap))
            {
                // The background is filled with the path's colour at alpha 1, or with white when
                // the fill is neither solid nor gradient.
                Brush brush = new SolidBrush(Color.FromArgb(1, 255, 255, 255));
                {
                    ContextBinding binding = prm4.GetFill() as ContextBinding;
                    if (binding != null)
                    {
                        var f = (SolidBrush)BrushFactory.CreateBrush(binding, true);
                        // Keeps the solid fill's colour but drops its alpha to 1.
                        f.Color = Color.FromArgb(1, (int)f.Color.R, (int)f.Color.G, (int)f.Color.B);
                        brush.Dispose();
                        brush = f;
                    }
                    else
                    {
                        BoundsProvider g = prm4.GetFill() as BoundsProvider;
                        if (g != null)
                        {
                            // Each gradient stop's alpha is saved and set to 0 while the brush is
                            // built, then restored, so the shared fill object stays as it was.
                            int[] array = new int[g.GetStops().Length];
                            for (int i = 0; i < g.GetStops().Length; i++)
                            {
                                FontSpec stop = g.GetStops()[i];
                                array[i] = stop.GetStyle().GetAlpha();
                                stop.SetStyle(ColorValue6.FromArgb(0, stop.GetStyle().GetRed(), stop.GetStyle().GetGreen(), stop.GetStyle().GetBlue()));
                            }
                            var f = (LinearGradientBrush)BrushFactory.CreateBrush(g, true);
                            brush.Dispose();
                            brush = f;
                            for (int i = 0; i < g.GetStops().Length; i++)
                            {
                                FontSpec stop = g.GetStops()[i];
                                stop.SetStyle(ColorValue6.FromArgb(array[i], stop.GetStyle().GetRed(), stop.GetStyle().GetGreen(), stop.GetStyle().GetBlue()));
                            }
                        }
                    }
                }
                graphics.FillRectangle(brush, new RectangleF(0f, 0f, (float)bitMap.Width, (float)bitMap.Height));
                brush.Dispose();

                // Scales drawing by 0.75 and shifts it so the inflated area's top-left corner
                // lands at the bitmap origin.
                graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -area.X * 0.75f, -area.Y * 0.75f);

                renderer.Render(prm4, graphics, bitMap);
            }

            float num5 = 1f;
            // The element's opacity, default 1, is passed to the blur.
            if (prm1.ContainsKey("opacity"))
            {
                num5 = (float)decimal.Parse(prm1["opacity"], CultureInfo.InvariantCulture);
            }
            int radius;
            // A bounds side under 10 gives a radius of 3. Otherwise the area decides: 500,000
            // gives 17, while 2,000,000 gives 3.
            if (bounds.Width < 10 || bounds.Height < 10)
            {
                radius = 3;
            }
            else
            {
                // determine kernel size for blur operations
                radius = num3 > 1000000 ? 3 : (num3 > 5000000) ? 15 : 17;
            }

            Bitmap blurred = ImageFilter.ApplyBlur(bitMap, ImageFilter.CreateKernel(radius, num), num5, 1d, 0);
            // The blurred image is placed at the inflated area, so it covers the spread of the
            // blur.
            prm3.Add(new ImageElement5(area.Location, area.Size, blurred));
        }

        return true;
    }

    /// <summary>
    /// Maps a single-letter path command to its kind. Upper case is absolute and lower case
    /// relative, except that "z" and "Z" both close. Any other token, including numbers, returns
    /// None.
    /// </summary>
    private SegmentKind2 ParseSegmentKind(string seg)
    {
        var segSwitch = seg;
        if (segSwitch is "M")
            return SegmentKind2.MoveTo;
        else if (segSwitch is "m")
            return SegmentKind2.MoveToRelative;
        else if (segSwitch is "L")
            return SegmentKind2.LineTo;
        else if (segSwitch is "l")
            return SegmentKind2.LineToRelative;
        else if (segSwitch is "H")
            return SegmentKind2.HorizontalLineTo;
        else if (segSwitch is "h")
            return SegmentKind2.HorizontalLineToRelative;
        else if (segSwitch is "V")
            return SegmentKind2.VerticalLineTo;
        else if (segSwitch is "v")
            return SegmentKind2.VerticalLineToRelative;
        else if (segSwitch is "z" || segSwitch is "Z")
            return SegmentKind2.ClosePath;
        else if (segSwitch is "a")
            return SegmentKind2.ArcToRelative;
        else if (segSwitch is "A")
            return SegmentKind2.ArcTo;
        else if (segSwitch is "C")
            return SegmentKind2.CubicCurveTo;
        else if (segSwitch is "c")
            return SegmentKind2.CubicCurveToRelative;
        else if (segSwitch is "q")
            return SegmentKind2.QuadraticCurveToRelative;
        else if (segSwitch is "Q")
            return SegmentKind2.QuadraticCurveTo;
        else if (segSwitch is "S")
            return SegmentKind2.SmoothCurveTo;
        else if (segSwitch is "s")
            return SegmentKind2.SmoothCurveToRelative;
        else if (segSwitch is "t")
            return SegmentKind2.SmoothQuadraticCurveToRelative;
        else if (segSwitch is "T")
            return SegmentKind2.SmoothQuadraticCurveTo;

        return SegmentKind2.None;
    }

    /// <summary>
    /// Moves surplus coordinates off the newest segment into a new one and updates LastSeg, so
    /// later tokens go to the new segment. A move with a third value spills it into a LineTo
    /// (LineToRelative for "m"): "M 0 0 5 5" becomes M(0,0) followed by L(5,5). A cubic spills its
    /// seventh value and a quadratic its fifth into a new segment of the same kind. Exceptions,
    /// such as an empty list, are swallowed.
    /// </summary>
    internal static void SplitPathSegment(ref Dictionary<int, PathSegment> list, ref SegmentKind2 LastSeg)
    {
        try
        {
            PathSegment last = list[list.Count - 1];
            if (LastSeg == SegmentKind2.MoveToRelative || LastSeg == SegmentKind2.MoveTo)
            {
                if (last.Values.Count > 2)
                {
                    PathSegment added = new PathSegment(LastSeg, new Dictionary<int, float>());
                    if (LastSeg == SegmentKind2.MoveToRelative)
                    {
                        added.Kind = SegmentKind2.LineToRelative;
                    }
                    if (LastSeg == SegmentKind2.MoveTo)
                    {
                        added.Kind = SegmentKind2.LineTo;
                    }
                    LastSeg = added.Kind;
                    added.Values.Add(added.Values.Count, last.Values[last.Values.Count - 1]);
                    // Values are keyed by position, so removing key count-1 drops the value that
                    // was just copied.
                    last.Values.Remove(last.Values.Count - 1);
                    list.Add(list.Count, added);
                }
            }
            if (LastSeg == SegmentKind2.CubicCurveToRelative || LastSeg == SegmentKind2.CubicCurveTo)
            {
                if (last.Values.Count > 6)
                {
                    PathSegment added = new PathSegment(LastSeg, new Dictionary<int, float>());
                    if (LastSeg == SegmentKind2.CubicCurveToRelative)
                    {
                        added.Kind = SegmentKind2.CubicCurveToRelative;
                    }
                    if (LastSeg == SegmentKind2.CubicCurveTo)
                    {
                        added.Kind = SegmentKind2.CubicCurveTo;
                    }
                    LastSeg = added.Kind;
                    added.Values.Add(added.Values.Count, last.Values[last.Values.Count - 1]);
                    last.Values.Remove(last.Values.Count - 1);
                    list.Add(list.Count, added);
                }
            }
            if (LastSeg == SegmentKind2.QuadraticCurveToRelative || LastSeg == SegmentKind2.QuadraticCurveTo)
            {
                if (last.Values.Count > 4)
                {
                    PathSegment added = new PathSegment(LastSeg, new Dictionary<int, float>());
                    if (LastSeg == SegmentKind2.QuadraticCurveToRelative)
                    {
                        added.Kind = SegmentKind2.QuadraticCurveToRelative;
                    }
                    if (LastSeg == SegmentKind2.QuadraticCurveTo)
                    {
                        added.Kind = SegmentKind2.QuadraticCurveTo;
                    }
                    LastSeg = added.Kind;
                    added.Values.Add(added.Values.Count, last.Values[last.Values.Count - 1]);
                    last.Values.Remove(last.Values.Count - 1);
                    list.Add(list.Count, added);
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Renders an element through ShapeFactory.CreateShape. The path is added to the group before
    /// its content is built, so the group keeps it even if a later step throws. Clip, then
    /// transform (only with "style"), then style are applied.
    /// </summary>
    internal void RenderFilledShape(ElementNode7 prm0, GroupElement2 prm1, SizeF prm2, bool prm3)
    {
        try
        {
            PathElement gte0 = new PathElement();
            prm1.Add(gte0);
            gte0.Add(shapeFactory.CreateShape(prm0, prm3, prm2));

            if (prm0.Attributes.ContainsKey("mask") || prm0.Attributes.ContainsKey("filter"))
            {
                gte0.SetClipPath(BuildClipPath(prm2, prm0));
            }
            if (prm0.Attributes.ContainsKey("style"))
            {
                transformer.ApplyTransform(prm0, gte0, prm2);
            }
            styleApplier.ApplyStyle(gte0, prm0, prm2, prm1);
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Renders a polygon with winding fill. It is styled before it is added, and left out entirely
    /// when styling leaves neither a fill nor a stroke. The clip path is attached after adding.
    /// </summary>
    internal void RenderPolygon(ElementNode7 prm0, GroupElement2 prm1, SizeF prm2, bool prm3)
    {
        try
        {
            PathElement gte0 = new PathElement();
            gte0.SetFillMode(FillMode.Winding);
            gte0.Add(shapeFactory.CreatePolygon(prm0, prm2));

            if (prm0.Attributes.ContainsKey("style"))
            {
                transformer.ApplyTransform(prm0, gte0, prm2);
            }
            styleApplier.ApplyStyle(gte0, prm0, prm2, prm1);

            if (gte0.GetFill() == null && gte0.GetStroke() == null)
            {
                return;
            }
            prm1.Add(gte0);
            if (prm0.Attributes.ContainsKey("mask") || prm0.Attributes.ContainsKey("filter"))
            {
                gte0.SetClipPath(BuildClipPath(prm2, prm0));
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Renders an element through ShapeFactory.CreateEllipse. The clip and style are applied, then
    /// the same three decorators that RenderElement uses.
    /// </summary>
    internal void RenderPathGroup(ElementNode7 prm0, GroupElement2 prm1, SizeF prm2, bool prm3)
    {
        try
        {
            PathElement gte0 = shapeFactory.CreateEllipse(prm0, prm2, prm3);

            if (prm0.Attributes.ContainsKey("mask") || prm0.Attributes.ContainsKey("filter"))
            {
                gte0.SetClipPath(BuildClipPath(prm2, prm0));
            }
            styleApplier.ApplyStyle(gte0, prm0, prm2, prm1);
            prm1.Add(gte0);
            new StrokeDecorator().ApplyMarkers(prm0, gte0, prm1, prm2, this);
            new MaskDecorator().ApplyMarkers(prm0, gte0, prm1, prm2, this);
            new TransformDecorator().ApplyMarkers(prm0, gte0, prm1, prm2, this);
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Renders an element through ShapeFactory.CreateBasicShape, with clip, then transform (only
    /// with "style"), then style.
    /// </summary>
    internal void RenderLine(ElementNode7 prm0, GroupElement2 prm1, SizeF prm2)
    {
        try
        {
            PathElement gte0 = new PathElement();
            gte0.Add(shapeFactory.CreateBasicShape(prm0, prm2));


            if (prm0.Attributes.ContainsKey("mask") || prm0.Attributes.ContainsKey("filter"))
            {
                gte0.SetClipPath(BuildClipPath(prm2, prm0));
            }
            if (prm0.Attributes.ContainsKey("style"))
            {
                transformer.ApplyTransform(prm0, gte0, prm2);
            }
            styleApplier.ApplyStyle(gte0, prm0, prm2, prm1);
            prm1.Add(gte0);
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Builds a rectangle from x, y, width and height converted as lengths; any of these that is
    /// missing stays 0. Attribute names must match exactly. The four values go to a BitmapElement
    /// in index order 0–3.
    /// </summary>
    internal void RenderRectangleElement(ElementNode7 prm0, GroupElement2 prm1, SizeF prm2)
    {
        try
        {
            PathElement gte0 = new PathElement();
            float[] number = new float[4];
            foreach (var kp in prm0.Attributes)
            {
                var str0 = kp.Key.ToString();
                switch (str0)
                {
                    case "x":
                        number[0] = lengthConverter.ConvertLength(prm0.Attributes["x"].ToString(), "x", prm0);
                        break;
                    case "y":
                        number[1] = lengthConverter.ConvertLength(prm0.Attributes["y"].ToString(), "y", prm0);
                        break;
                    case "width":
                        number[2] = lengthConverter.ConvertLength(prm0.Attributes["width"].ToString(), "width", prm0);
                        break;
                    case "height":
                        number[3] = lengthConverter.ConvertLength(prm0.Attributes["height"].ToString(), "height", prm0);
                        break;
                    default:
                        break;
                }
            }
            BitmapElement num = new BitmapElement(number);
            PathBuilder7 jl = new PathBuilder7();
            jl.Add(num);
            gte0.Add(jl);

            if (prm0.Attributes.ContainsKey("style"))
            {
                transformer.ApplyTransform(prm0, gte0, prm2);
            }
            if (prm0.Attributes.ContainsKey("mask") || prm0.Attributes.ContainsKey("filter"))
            {
                gte0.SetClipPath(BuildClipPath(prm2, prm0));
            }
            styleApplier.ApplyStyle(gte0, prm0, prm2, prm1);

            prm1.Add(gte0);
        }
        catch
        {

        }
    }




    /// <summary>
    /// Returns the id inside the first "(#…)" of prm0, or an empty string when there is none.
    /// </summary>
    internal string ExtractReferenceId(string prm0)
    {
        Match match0 = ReferencePattern.Match(prm0);
        if (match0.Success)
        {
            return match0.Groups["outcome"].Value;
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a clip path from the definitions referenced by the "mask" attribute; "filter" is not
    /// read here. Each matching definition starts a new PathElement, so the last match wins.
    /// Returns null when nothing matched or the result holds no items.
    /// </summary>
    internal PathElement BuildClipPath(SizeF prm0, ElementNode7 prm1)
    {
        List<string> styles = new List<string>
        {
            "path",
            "rect",
            "circle",
            "ellipse",
            "polygon"
        };

        PathElement gte0 = null;

        if (prm1.Attributes.ContainsKey("mask"))
        {
            // Splitting on "url" handles several references: "url(#a) url(#b)" gives pieces for
            // ids a and b.
            string[] masks = prm1.Attributes["mask"].ToString().Split(new[] { "url" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string mask in masks)
            {
                string key = ExtractReferenceId(mask);
                if (definitions.ContainsKey(key))
                {
                    var def = definitions[key];

                    // With objectBoundingBox units, the child's sizes are fractions of the masked
                    // element's measured size.
                    bool needAdjusting = def.Attributes.ContainsKey("clipPathUnits")
                                         && def.Attributes["clipPathUnits"].ToString() == "objectBoundingBox";

                    RectangleF rect = RectangleF.Empty;
                    if (needAdjusting) rect = MeasureElement(prm1, prm0);


                    gte0 = new PathElement();
                    gte0.SetFillMode(FillMode.Winding);

                    foreach (ElementNode7 def2 in def.GetChildren())
                    {
                        // Rewrites the definition's child for this use; its attributes are restored afterwards.
                        var originalAttributes = def2.Attributes;
                        // AdjustToBoundingBox replaces the child's dictionary rather than editing
                        // it, so restoring the saved reference below returns the shared definition
                        // to its original attributes.
                        if (needAdjusting && styles.Contains(def2.Name)) AdjustToBoundingBox(def2, rect); // handle bounding box

                        switch (def2.Name)
                        {
                            case "path":
                                gte0.Add(GetShapeFactory().CreateShape(def2, true, prm0));
                                break;
                            case "rect":
                                gte0.Add(GetShapeFactory().CreateBasicShape(def2, prm0));
                                break;
                            case "circle":
                                // Circles are built through BuildPath, which reads the child's "d"
                                // attribute.
                                gte0.Add(BuildPath(def2, prm0));
                                break;
                            case "ellipse":
                                // An ellipse replaces the whole clip path instead of being added
                                // to it.
                                gte0 = GetShapeFactory().CreateEllipse(def2, prm0, true);
                                break;
                            case "polygon":
                                gte0.Add(GetShapeFactory().CreatePolygon(def2, prm0));
                                break;
                            default:
                                break;
                        }
                        def2.Attributes = originalAttributes;
                    }
                }
            }
        }

        if (gte0 == null || gte0.GetCount() == 0)
            return null;

        return gte0;
    }

    /// <summary>
    /// Replaces prm0's attributes with scaled copies of only its size attributes; all others,
    /// including x, y and d, are dropped. Horizontal ones (rx, width, cx, r) are multiplied by the
    /// box width and vertical ones (ry, height, cy) by its height, with "%" appended. Width "0.5"
    /// with a box width of 200 becomes "100%".
    /// </summary>
    private void AdjustToBoundingBox(ElementNode7 prm0, RectangleF prm1)
    {
        List<string> valueLst = new List<string>()
        {
            "rx",
            "width",
            "cx",
            "r"
        };

        List<string> yValueLst = new List<string>()
        {
            "ry",
            "height",
            "cy"
        };

        Dictionary<string, string> def2 = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> kp in prm0.Attributes)
        {
            if (valueLst.Contains(kp.Key.ToString()) || yValueLst.Contains(kp.Key.ToString()))
            {
                // Values are parsed as invariant-culture decimals; a value that is not a plain
                // number throws.
                var temp = (float)Convert.ToDecimal(kp.Value.ToString(), CultureInfo.InvariantCulture);

                if (valueLst.Contains(kp.Key.ToString())) temp *= prm1.Width;
                if (yValueLst.Contains(kp.Key.ToString())) temp *= prm1.Height;


                def2.Add(kp.Key.ToString(), temp + "%");
            }
        }
        prm0.Attributes = new Dictionary<string, string>(def2);
    }


    /// <summary>
    /// Measures an element by building its shape and taking its untransformed bounds. Only the size
    /// is filled in; the location stays at (0,0). Names with no case here give an empty rectangle.
    /// </summary>
    internal RectangleF MeasureElement(ElementNode7 prm0, SizeF prm1)
    {
        RectangleF rect = new RectangleF();

        switch (prm0.Name)
        {
            case "path":

                PathElement gte0 = new PathElement();
                gte0.Add(GetShapeFactory().CreateShape(prm0, true, prm1));

                RectangleF pathBounds = GetPathBounds(gte0);
                rect.Size = pathBounds.Size;
                break;
            case "rect":

                PathElement gte1 = new PathElement();
                gte1.Add(GetShapeFactory().CreateBasicShape(prm0, prm1));

                RectangleF rectBounds = GetPathBounds(gte1);
                rect.Size = rectBounds.Size;

                break;
            case "circle":

                PathElement gte2 = BuildPath(prm0, prm1);

                RectangleF rectangleF1 = GetPathBounds(gte2);
                rect.Size = rectangleF1.Size;
                break;
            case "ellipse":

                PathElement gte3 = GetShapeFactory().CreateEllipse(prm0, prm1, true);

                RectangleF rectangleF2 = GetPathBounds(gte3);
                rect.Size = rectangleF2.Size;

                break;
            case "polygon":

                PathBuilder7 jl = GetShapeFactory().CreatePolygon(prm0, prm1);

                PathElement gte4 = new PathElement();
                gte4.Add(jl);
                rect.Size = GetPathBounds(gte4).Size;

                break;
            default:
                // One further element name, taken from the string table, is measured as an
                // ellipse.
                if (prm0.Name != null && prm0.Name == StringTable5.Lookup(-844942542))
                {
                    PathElement gte5 = GetShapeFactory().CreateEllipse(prm0, prm1, true);

                    RectangleF rectangleF3 = GetPathBounds(gte5);
                    rect.Size = rectangleF3.Size;
                }
                break;
        }

        return rect;
    }

    /// <summary>
    /// Bounds ignore the path's transform, unlike the transformed bounds used in RenderBlurredMask.
    /// </summary>
    internal RectangleF GetPathBounds(PathElement prm0)
    {
        BoundsCalculator3 ww0 = new BoundsCalculator3();
        prm0.Accept(ww0);

        return ww0.GetPath().GetBounds();
    }

}
