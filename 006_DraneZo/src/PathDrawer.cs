/*
 * Turns parsed document nodes into GraphicsPath2 trees and adds them to a parent StyledElement3.
 * ParsePathData works in two passes: it splits a path-data string of SVG command letters and
 * numbers into RenderSettings8 segments, using NormalizeSegments to split over-long segments, then
 * walks those segments with a current point and a flat coordinate buffer that is flushed into
 * ClosedPath figures through PathComposer. Each Render method builds one path, through
 * ParsePathData or a PathComposer builder, then attaches the BuildGroupElement result, applies the
 * transform and styles, and adds the path to the parent. RenderElement can instead emit a filtered
 * bitmap through ApplyFilter and RenderBlur. BuildGroupElement resolves references against the
 * shared definitions map, and the coordinate buffer is instance state, so calls on one instance
 * must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class PathDrawer
{
    /// <summary>
    /// Used only by ExtractId, which reads one named group of the first match as the id.
    /// </summary>
    private static readonly Regex idPattern;
    /// <summary>
    /// Characters the tokenizer in ParsePathData treats as command letters: each listed character
    /// ends up as a token of its own, apart from the numbers around it, and it also ends the number
    /// being read.
    /// </summary>
    private static List<char> commandChars;
    private FontSizeResolver fontSizeResolver;
    private PathComposer pathComposer;
    private readonly TransformParser transformParser;
    private readonly Dictionary<int, float> scratchValues = new Dictionary<int, float>();
    /// <summary>
    /// Referenced nodes looked up by id in BuildGroupElement; this class only reads it, and
    /// GetDefinitions hands out this same instance so other code can fill it.
    /// </summary>
    private readonly Dictionary<string, TreeNode9> definitions = new Dictionary<string, TreeNode9>();
    private SvgStyleApplier styleApplier;
    private DocumentLayout layout;
    /// <summary>
    /// Flat coordinate buffer x0, y0, x1, y1, ... keyed 0..n-1 in insertion order, holding the
    /// polyline under construction in ParsePathData; it is flushed into the current figure through
    /// PathComposer.BuildValues and replaced by a new dictionary after moves, arcs, curves and
    /// closes.
    /// </summary>
    private Dictionary<int, float> currentValues = new Dictionary<int, float>();
    /// <summary>
    /// CommandKind values, compared as ints, that ParsePathData hands to PathComposer.MakeCurve
    /// instead of collecting them in the point buffer.
    /// </summary>
    private readonly List<int> curveKinds = new List<int>{ 9, 10, 11, 12, 13, 14, 15, 16 };
    /// <summary>
    /// CommandKind values, compared as ints, that ParsePathData treats as moves when it decides
    /// whether a curve ends its figure and whether a close adds a return point.
    /// </summary>
    private readonly List<int> moveKinds = new List<int>{ 0, 1 };
    private readonly List<int> relativeKinds = new List<int>{ 10, 18, 6, 4, 1, 14, 12, 16, 8 };

    /// <summary>
    /// The same resolver and parser are shared with the PathComposer and SvgStyleApplier created
    /// here; the style applier also receives this instance, so it can call back into it.
    /// </summary>
    internal PathDrawer(DocumentLayout documentLayout, FontSizeResolver resolver, TransformParser parser)
    {
        layout = documentLayout;
        fontSizeResolver = resolver;
        pathComposer = new PathComposer(resolver, parser);
        transformParser = parser;
        styleApplier = new SvgStyleApplier(this, fontSizeResolver, transformParser);
    }

    internal FontSizeResolver GetValueResolver()
    {
        return fontSizeResolver;
    }

    public PathComposer GetElementBuilder()
    {
        return pathComposer;
    }

    public SvgStyleApplier GetShapeTransformer()
    {
        return styleApplier;
    }

    public DocumentLayout GetRenderContext()
    {
        return layout;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so entries added by callers are what
    /// BuildGroupElement resolves references against.
    /// </summary>
    public Dictionary<string, TreeNode9> GetDefinitions()
    {
        return definitions;
    }

    /// <summary>
    /// Reads the node's path-data attribute and returns one GraphicsPath2 whose children are
    /// ClosedPath figures, one for each subpath or curve-delimited run. The first pass groups
    /// tokens into numbered segments, and the second pass turns each segment into geometry, keeping
    /// the current point between segments.
    /// </summary>
    internal GraphicsPath2 ParsePathData(TreeNode9 node, SizeF viewport)
    {
        // True once the number being read has a decimal point; a second point then starts a new
        // number, so "1.5.5" yields "1.5" and ".5".
        bool hasDot = false;
        string data = node.Attributes[StringDecoder2.GetString(1580565523)].ToString();
        StringBuilder sb = new StringBuilder();
        foreach (char c in data)
        {
            string part = c.ToString();
            // A minus is replaced by another decoded string unless the text built so far ends with
            // a decoded suffix, compared ignoring case; the check runs on the whole builder, so it
            // sees what earlier characters were turned into.
            if (c == '-')
            {
                if (!sb.ToString().EndsWith(StringDecoder2.GetString(1580565547), ignoreCase: true, CultureInfo.InvariantCulture))
                {
                    part = StringDecoder2.GetString(1580836868);
                }
            }

            // A minus, comma or whitespace ends the current number, so the number after it may
            // have its own decimal point.
            if (c == '-' || c == ',' || char.IsWhiteSpace(c))
            {
                hasDot = false;
            }

            if (c == '.')
            {
                if (!hasDot)
                {
                    hasDot = true;
                }
                else
                {
                    // The prefix is the first of the split strings below, so the second point
                    // starts a new token.
                    part = StringDecoder2.GetString(1580706615) + part;
                }
            }

            bool isCommand = commandChars.IndexOf(c) > -1;
            if (isCommand)
            {
                hasDot = false;
            }

            // Wrapping a command letter in the first split string on both sides makes it a
            // separate token, with the number after it as the next token.
            sb.Append(isCommand ? (StringDecoder2.GetString(1580706615) + part + StringDecoder2.GetString(1580706615)) : part);
        }

        // RemoveEmptyEntries drops the empty pieces left where two separators meet, such as a
        // command letter next to a separator that was already there.
        string[] tokens = sb.ToString().Split(new string[5]
        {
            StringDecoder2.GetString(1580706615),
            StringDecoder2.GetString(1580709144),
            StringDecoder2.GetString(1580706482),
            StringDecoder2.GetString(1580706464),
            StringDecoder2.GetString(1580709212)
        }, StringSplitOptions.RemoveEmptyEntries);
        // Segments are keyed 0..n-1 in the order read and used as a list; every number is appended
        // to the segment with the highest key.
        Dictionary<int, RenderSettings8> segments = new Dictionary<int, RenderSettings8>();
        CommandKind lastKind = CommandKind.None;
        bool pairPending = false;
        // Set when the path opens with a relative move, which is stored as an absolute MoveTo;
        // tokenIndex is then used to spot a number following that move's pair.
        bool implicitLine = false;
        int tokenIndex = 0;
        foreach (string token in tokens)
        {
            CommandKind kind = ParseCommand(token);
            // Token 0 is the move command and tokens 1 and 2 its pair, so a number at index 3
            // means more pairs follow; they go into a new LineToRelative segment. "m 5 5 10 0"
            // becomes MoveTo (5,5) then LineToRelative (10,0).
            if (implicitLine && tokenIndex == 3 && kind == CommandKind.None)
            {
                segments.Add(segments.Count, new RenderSettings8(CommandKind.LineToRelative, new Dictionary<int, float>()));
                lastKind = CommandKind.LineToRelative;
                implicitLine = false;
            }

            if (kind != CommandKind.None)
            {
                // With the current point still at (0,0), relative and absolute give the same
                // point, so the first move is stored as MoveTo.
                if (segments.Count == 0 && kind == CommandKind.MoveToRelative)
                {
                    kind = CommandKind.MoveTo;
                    implicitLine = true;
                }

                segments.Add(segments.Count, new RenderSettings8(kind, new Dictionary<int, float>()));
                lastKind = kind;
                pairPending = false;
            }
            else
            {
                // count is the next free key of the last segment's values; each number is
                // converted through fontSizeResolver.ToPoints with an empty second argument and
                // the node.
                int count = segments[segments.Count - 1].Values.Count;
                if (pairPending)
                {
                    segments[segments.Count - 1].Values.Add(count, fontSizeResolver.ToPoints(token, string.Empty, node));
                    pairPending = false;
                }
                else
                {
                    segments[segments.Count - 1].Values.Add(count, fontSizeResolver.ToPoints(token, string.Empty, node));
                    if (lastKind != CommandKind.ArcTo && lastKind != CommandKind.ArcToRelative)
                    {
                        pairPending = true;
                    }
                }
            }

            // Runs after every token, so an over-long segment is split as soon as its extra number
            // arrives; lastKind may come back changed to LineTo or LineToRelative.
            NormalizeSegments(ref segments, ref lastKind);
            tokenIndex++;
        }

        // Second pass: currentX and currentY hold the current point, and the buffer starts empty
        // for this path.
        currentValues.Clear();
        float currentX = 0f;
        float currentY = 0f;
        // Index of the latest move segment that is not the last segment; ClosePath reads the first
        // absolute pair of this segment to return to the subpath start.
        int moveIndex = 0;
        GraphicsPath2 result = new GraphicsPath2();
        // figure is the ClosedPath that receives geometry; it is already a child of result, so
        // anything added to it later appears in the output.
        ClosedPath figure = new ClosedPath();
        result.AddChild(figure);
        // Each segment is handled inside its own try, so a segment that throws, for example one
        // with too few numbers for its loop, is skipped and the loop goes on with the next.
        for (int j = 0; j < segments.Count; j++)
        {
            scratchValues.Clear();
            RenderSettings8 previous = null;
            try
            {
                RenderSettings8 segment = segments[j];
                RenderSettings8 next = null;
                if (j < segments.Count - 1)
                {
                    next = segments[j + 1];
                }

                if (j > 0)
                {
                    previous = segments[j - 1];
                }

                // A new move flushes any pending point buffer into the current figure and opens a
                // new figure, so each subpath gets its own ClosedPath.
                if (segment.Kind == CommandKind.MoveTo)
                {
                    if (currentValues.Count >= 2)
                    {
                        figure.AddChild(pathComposer.BuildValues(node, currentValues, false));
                        currentValues = new Dictionary<int, float>();
                        result.AddChild((figure = new ClosedPath()));
                    }

                    // Absolute move values are copied as they are; AbsoluteValues keeps them so a
                    // later close can return to this point.
                    for (int k = 0; k < segment.Values.Count; k++)
                    {
                        currentValues.Add(currentValues.Count, segment.Values[k]);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                    }

                    currentX = currentValues[currentValues.Count - 2];
                    currentY = currentValues[currentValues.Count - 1];
                    // A move that is the last segment starts nothing, so moveIndex keeps pointing
                    // at the previous move.
                    if (j < segments.Count - 1)
                    {
                        moveIndex = j;
                    }
                }
                else if (segment.Kind == CommandKind.MoveToRelative)
                {
                    if (currentValues.Count >= 2)
                    {
                        figure.AddChild(pathComposer.BuildValues(node, currentValues, false));
                        currentValues = new Dictionary<int, float>();
                        result.AddChild((figure = new ClosedPath()));
                    }

                    // After NormalizeSegments a move carries one pair, which is offset by the
                    // current point: from (10,10), "m 5 -5" gives (15,5).
                    for (int k = 0; k < segment.Values.Count; k += 2)
                    {
                        currentValues.Add(currentValues.Count, currentX + segment.Values[k]);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                        currentValues.Add(currentValues.Count, currentY + segment.Values[k + 1]);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                    }

                    currentX = currentValues[currentValues.Count - 2];
                    currentY = currentValues[currentValues.Count - 1];
                    if (j < segments.Count - 1)
                    {
                        moveIndex = j;
                    }
                }
                else if (segment.Kind == CommandKind.LineTo)
                {
                    // After a move, the start point is already in currentValues. After a curve,
                    // arc or close, the buffer was reset, so the current point is pushed back as
                    // the first vertex. After another line it is pushed again, which repeats the
                    // last vertex.
                    if (previous != null && previous.Kind != CommandKind.MoveTo && previous.Kind != CommandKind.MoveToRelative)
                    {
                        currentValues.Add(currentValues.Count, currentX);
                        currentValues.Add(currentValues.Count, currentY);
                    }

                    for (int k = 0; k < segment.Values.Count; k++)
                    {
                        currentValues.Add(currentValues.Count, segment.Values[k]);
                        segment.AbsoluteValues.Add(currentValues.Count - 1, currentValues[currentValues.Count - 1]);
                    }

                    currentX = currentValues[currentValues.Count - 2];
                    currentY = currentValues[currentValues.Count - 1];
                }
                else if (segment.Kind == CommandKind.LineToRelative)
                {
                    float startX = currentX;
                    float startY = currentY;
                    if (previous != null && previous.Kind != CommandKind.MoveTo && previous.Kind != CommandKind.MoveToRelative)
                    {
                        currentValues.Add(currentValues.Count, currentX);
                        currentValues.Add(currentValues.Count, currentY);
                    }

                    // Each pair is relative to the end of the previous pair: from (10,10), "l 5 0
                    // 0 5" gives (15,10) then (15,15).
                    for (int k = 0; k < segment.Values.Count; k += 2)
                    {
                        currentValues.Add(currentValues.Count, startX + segment.Values[k]);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                        currentValues.Add(currentValues.Count, startY + segment.Values[k + 1]);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                        startX = currentValues[currentValues.Count - 2];
                        startY = currentValues[currentValues.Count - 1];
                    }

                    currentX = currentValues[currentValues.Count - 2];
                    currentY = currentValues[currentValues.Count - 1];
                }
                else if (segment.Kind == CommandKind.HorizontalLineTo)
                {
                    if (previous != null && previous.Kind != CommandKind.MoveTo && previous.Kind != CommandKind.MoveToRelative)
                    {
                        currentValues.Add(currentValues.Count, currentX);
                        currentValues.Add(currentValues.Count, currentY);
                    }

                    // Each value is an x paired with the unchanged current y: from (10,20), "H 50
                    // 70" adds (50,20) and (70,20).
                    for (int k = 0; k < segment.Values.Count; k++)
                    {
                        currentValues.Add(currentValues.Count, segment.Values[k]);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                        currentValues.Add(currentValues.Count, currentY);
                        segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                    }

                    currentX = currentValues[currentValues.Count - 2];
                    currentY = currentValues[currentValues.Count - 1];
                }
                else if (segment.Kind == CommandKind.HorizontalLineToRelative)
                {
                    // This branch and both vertical branches do nothing when the segment is the
                    // first one, leaving the current point unchanged.
                    if (previous != null)
                    {
                        float baseY = currentY;
                        float baseX = currentX;
                        if (previous.Kind != CommandKind.MoveTo && previous.Kind != CommandKind.MoveToRelative)
                        {
                            currentValues.Add(currentValues.Count, currentX);
                            currentValues.Add(currentValues.Count, currentY);
                        }

                        // x accumulates over the values: from (10,20), "h 5 5" adds (15,20) and
                        // (20,20).
                        for (int k = 0; k < segment.Values.Count; k++)
                        {
                            baseX += segment.Values[k];
                            currentValues.Add(currentValues.Count, baseX);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                            currentValues.Add(currentValues.Count, baseY);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                            baseX = currentValues[currentValues.Count - 2];
                            baseY = currentValues[currentValues.Count - 1];
                        }

                        currentX = currentValues[currentValues.Count - 2];
                        currentY = currentValues[currentValues.Count - 1];
                    }
                }
                else if (segment.Kind == CommandKind.VerticalLineTo)
                {
                    if (previous != null)
                    {
                        if (previous.Kind != CommandKind.MoveTo && previous.Kind != CommandKind.MoveToRelative)
                        {
                            currentValues.Add(currentValues.Count, currentX);
                            currentValues.Add(currentValues.Count, currentY);
                        }

                        // Each value is a y paired with the unchanged current x.
                        for (int k = 0; k < segment.Values.Count; k++)
                        {
                            currentValues.Add(currentValues.Count, currentX);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                            currentValues.Add(currentValues.Count, segment.Values[k]);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                        }

                        currentX = currentValues[currentValues.Count - 2];
                        currentY = currentValues[currentValues.Count - 1];
                    }
                }
                else if (segment.Kind == CommandKind.VerticalLineToRelative)
                {
                    if (previous != null)
                    {
                        float baseY = currentY;
                        float baseX = currentX;
                        if (previous.Kind != CommandKind.MoveTo && previous.Kind != CommandKind.MoveToRelative)
                        {
                            currentValues.Add(currentValues.Count, currentX);
                            currentValues.Add(currentValues.Count, currentY);
                        }

                        // y accumulates the same way: from (10,20), "v 5 -10" adds (10,25) and
                        // then (10,15).
                        for (int k = 0; k < segment.Values.Count; k++)
                        {
                            baseY += segment.Values[k];
                            currentValues.Add(currentValues.Count, baseX);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                            currentValues.Add(currentValues.Count, baseY);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                            baseX = currentValues[currentValues.Count - 2];
                            baseY = currentValues[currentValues.Count - 1];
                        }

                        currentX = currentValues[currentValues.Count - 2];
                        currentY = currentValues[currentValues.Count - 1];
                    }
                }
                else if (segment.Kind == CommandKind.ArcTo || segment.Kind == CommandKind.ArcToRelative)
                {
                    // A polyline of two or more points is drawn before the arc, so the figure
                    // keeps the order of the path; a lone start point is not flushed and is
                    // dropped when the buffer is reset below.
                    if (currentValues.Count >= 4)
                    {
                        figure.AddChild(pathComposer.BuildValues(node, currentValues, false));
                    }

                    // Each arc takes seven numbers: radii at k and k+1, an angle at k+2, two flags
                    // at k+3 and k+4 where any nonzero value counts as true, and the end point at
                    // k+5 and k+6. A relative end point is offset by the point that arc starts
                    // from, so chained arcs follow each other.
                    for (int k = 0; k < segment.Values.Count; k += 7)
                    {
                        float offsetX = 0f;
                        float offsetY = 0f;
                        if (segment.Kind == CommandKind.ArcToRelative)
                        {
                            offsetX = currentX;
                            offsetY = currentY;
                        }

                        ArcConverter.AppendArc(new PointF(currentX, currentY), new PointF(segment.Values[k + 5] + offsetX, segment.Values[k + 6] + offsetY), new SizeF(segment.Values[k], segment.Values[k + 1]), segment.Values[k + 2], segment.Values[k + 3] != 0f, segment.Values[k + 4] != 0f, figure);
                        currentX = segment.Values[k + 5] + offsetX;
                        currentY = segment.Values[k + 6] + offsetY;
                    }

                    // The buffer is reset, not flushed, so the next line pushes the arc's end
                    // point as its first vertex.
                    currentValues = new Dictionary<int, float>();
                }
                else if (curveKinds.Contains((int)segment.Kind))
                {
                    // Same flush rule as for arcs, so line and curve parts are added to the figure
                    // in path order.
                    if (currentValues.Count >= 4)
                    {
                        figure.AddChild(pathComposer.BuildValues(node, currentValues, false));
                    }

                    // segment is passed by ref together with the previous segment and the current
                    // point; the returned PathShape3 is added to the figure as one child.
                    PathShape3 curve = pathComposer.MakeCurve(ref segment, previous, true, currentX, currentY);
                    figure.AddChild(curve);
                    // A curve directly followed by a move or a close ends the figure here; the
                    // closed flag is set only for a close, and a fresh figure is opened for what
                    // follows.
                    if (next != null && (moveKinds.Contains((int)next.Kind) || next.Kind == CommandKind.ClosePath))
                    {
                        figure.SetClosed(next.Kind == CommandKind.ClosePath);
                        result.AddChild(figure = new ClosedPath());
                    }

                    currentValues = new Dictionary<int, float>();
                    // The current point is taken from the geometry MakeCurve produced rather than
                    // from the segment values, whatever the curve kind.
                    currentX = curve.GetGeometry().GetLastPoint().X;
                    currentY = curve.GetGeometry().GetLastPoint().Y;
                }
                else if (segment.Kind == CommandKind.ClosePath)
                {
                    // A close right after a move draws nothing and only sets the current point to
                    // that move's pair.
                    if (!moveKinds.Contains((int)previous.Kind))
                    {
                        // The pending polyline is drawn as a closed figure, and a new figure is
                        // opened for what follows.
                        if (currentValues.Count >= 2)
                        {
                            figure.AddChild(pathComposer.BuildValues(node, currentValues, false));
                            figure.SetClosed(true);
                            result.AddChild((figure = new ClosedPath()));
                            currentValues = new Dictionary<int, float>();
                        }

                        // The buffer now holds fewer than four values, so the start of the last
                        // move is added and the current point returns there. For M 0 0 L 10 0 L 10
                        // 10 Z, the closed figure is drawn and the current point ends at (0,0).
                        if (currentValues.Count < 4)
                        {
                            currentValues.Add(currentValues.Count, segments[moveIndex].AbsoluteValues[0]);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                            currentValues.Add(currentValues.Count, segments[moveIndex].AbsoluteValues[1]);
                            segment.AbsoluteValues.Add(segment.AbsoluteValues.Count, currentValues[currentValues.Count - 1]);
                        }
                    }

                    if (currentValues.Count > 0)
                    {
                        currentX = currentValues[currentValues.Count - 2];
                        currentY = currentValues[currentValues.Count - 1];
                    }

                    // Whatever was added is discarded, so only the current point survives; the
                    // next line pushes it as its first vertex.
                    currentValues = new Dictionary<int, float>();
                }
            }
            catch (Exception)
            {
            }
        }

        // A trailing polyline of two or more points is added to the last figure, which stays open;
        // a lone trailing point is dropped.
        if (currentValues.Count >= 4)
        {
            figure.AddChild(pathComposer.BuildValues(node, currentValues, false));
        }

        // When the node has the decoded key that RenderElement also writes,
        // transformParser.ApplyTransform is applied to the whole result.
        if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
        {
            transformParser.ApplyTransform(node, result, viewport);
        }

        return result;
    }

    /// <summary>
    /// Renders one path node into parent. It folds two optional attributes, converted with
    /// fontSizeResolver.ToPoints, into the attribute that ParsePathData checks, then parses the
    /// path and attaches the BuildGroupElement result. It then applies styles and either lets
    /// ApplyFilter replace the path or adds the path with three decorator renderers. Any exception
    /// ends the call quietly, and children already added to parent stay there.
    /// </summary>
    internal void RenderElement(TreeNode9 node, StyledElement3 parent, SizeF viewport)
    {
        try
        {
            string translation = string.Empty;
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580719855)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580719866)))
            {
                // A missing one of the two attributes stays 0, so a single attribute still yields
                // text with both numbers.
                float x = 0f;
                float y = 0f;
                if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580719855)))
                {
                    x = fontSizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580719855)].ToString(), StringDecoder2.GetString(1580719855), node);
                }

                if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580719866)))
                {
                    y = fontSizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580719866)].ToString(), StringDecoder2.GetString(1580719866), node);
                }

                // Invariant culture keeps a point as the decimal separator whatever the thread
                // culture, so 1.5 is never written as 1,5. The node's attributes are changed in
                // place, so rendering the same node again appends the text once more.
                translation = StringDecoder2.GetString(1580836895) + x.ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580704150) + y.ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580704161);
                if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
                {
                    node.Attributes[StringDecoder2.GetString(1580706934)] = node.Attributes[StringDecoder2.GetString(1580706934)] + translation;
                }
                else
                {
                    node.Attributes.Add(StringDecoder2.GetString(1580706934), translation);
                }
            }

            // ParsePathData sees the updated attribute and passes it to transformParser.
            GraphicsPath2 path = ParsePathData(node, viewport);
            path.SetFillRule(FillMode.Winding);
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580836905)))
            {
                path.SetNode(BuildGroupElement(viewport, node));
            }

            // The stroke is checked only after ApplyStyles; a width of exactly 0 is set to 1.
            styleApplier.ApplyStyles(path, node, viewport, parent);
            if (path.GetStroke() != null && path.GetStroke().GetWidth() == 0f)
            {
                path.GetStroke().SetWidth(1f);
            }

            // When ApplyFilter returns true, an image has already been added in place of the path,
            // so neither the path nor its decorators are added.
            if (ApplyFilter(node.Attributes, parent, path))
            {
                return;
            }

            // The path is added before the decorators run, and each decorator receives this
            // instance and the same path.
            parent.AddChild(path);
            new ArcSymbolRenderer().Render(node, path, parent, viewport, this);
            new ArrowCapRenderer().Render(node, path, parent, viewport, this);
            new ArrowTipRenderer().Render(node, path, parent, viewport, this);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns false, leaving normal rendering to the caller, when the attribute read into filter
    /// is missing, does not start with the decoded prefix, or names no entry in
    /// styleApplier.GetNamedStyles(). Otherwise the first child with the decoded tag decides
    /// through RenderBlur, and if no child has that tag the result is false.
    /// </summary>
    private bool ApplyFilter(Dictionary<string, string> attributes, StyledElement3 parent, GraphicsPath2 path)
    {
        if (!attributes.ContainsKey(StringDecoder2.GetString(1580726249)))
        {
            return false;
        }

        string filter = attributes[StringDecoder2.GetString(1580726249)];
        if (!filter.StartsWith(StringDecoder2.GetString(1580836922)))
        {
            return false;
        }

        string key = ExtractId(filter);
        if (!styleApplier.GetNamedStyles().ContainsKey(key))
        {
            return false;
        }

        foreach (TreeNode9 child in styleApplier.GetNamedStyles()[key].GetChildren())
        {
            if (child.TagName == StringDecoder2.GetString(1580374881))
            {
                return RenderBlur(attributes, child.Attributes, parent, path);
            }
        }

        return false;
    }

    /// <summary>
    /// Rasterizes the path into a bitmap and filters it with ConvolutionFilter2, using a Gaussian
    /// kernel built from the deviation attribute and the node's opacity. It adds the result to
    /// parent as an EditableImage over the padded bounds and returns true, or it returns false
    /// without adding anything for very large paths.
    /// </summary>
    private bool RenderBlur(Dictionary<string, string> attributes, Dictionary<string, string> filterAttributes, StyledElement3 parent, GraphicsPath2 path)
    {
        PathRecorder3 recorder = new PathRecorder3();
        path.Accept(recorder);
        // Bounds are measured on the outline recorded by PathRecorder3, under the matrix built
        // from the path's tree.
        RectangleF bounds = recorder.GetPath().GetBounds(MatrixConverter.ToMatrix(path.GetTree()));
        RectangleF region = bounds;
        float area = bounds.Width * bounds.Height;
        // Paths larger than 4,000,000 square units are not rasterized, and false sends them back
        // to normal rendering: 2000 by 2000 is still rasterized, 2001 by 2000 is not.
        if (area > 4000000f)
        {
            return false;
        }

        ElementRenderer4 renderer = new ElementRenderer4(null);
        // Deviation defaults to 1 and is parsed as a decimal with invariant culture; text that is
        // not a plain number throws, and RenderElement's catch then drops the element.
        float deviation = 1f;
        if (filterAttributes.ContainsKey(StringDecoder2.GetString(1580336259)))
        {
            deviation = (float)decimal.Parse(filterAttributes[StringDecoder2.GetString(1580336259)], CultureInfo.InvariantCulture);
        }

        // The region grows by the deviation on every side: 100 by 40 with deviation 2 becomes 104
        // by 44, and its corner moves by (-2,-2). bounds keeps the unpadded size for the kernel
        // choice below.
        region.Inflate(deviation, deviation);
        // The bitmap is 1.25 times the region in each direction, truncated to whole pixels: 104 by
        // 44 gives 130 by 55.
        using (Bitmap bitmap = new Bitmap((int)(region.Width * 1.25f), (int)(region.Height * 1.25f), PixelFormat.Format32bppArgb))
        {
            bitmap.SetResolution(120f, 120f);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The background defaults to white with alpha 1 out of 255.
                Brush brush = new SolidBrush(Color.FromArgb(1, 255, 255, 255));
                // A solid stroke paint replaces the background with the same colour at alpha 1.
                if (path.GetStrokePaint() is SolidFillBrush solidFill)
                {
                    SolidBrush solidBrush = (SolidBrush)BrushFactory.CreateBrush(solidFill, true);
                    solidBrush.Color = Color.FromArgb(1, solidBrush.Color.R, solidBrush.Color.G, solidBrush.Color.B);
                    brush.Dispose();
                    brush = solidBrush;
                }
                else
                {
                    LinearGradientSource gradient = path.GetStrokePaint() as LinearGradientSource;
                    if (gradient != null)
                    {
                        // Stop alphas are saved, set to 0 while BrushFactory.CreateBrush builds
                        // the gradient brush, then written back, so the stops of the path's paint
                        // keep their alpha after this call.
                        int[] alphas = new int[gradient.GetStops().Length];
                        for (int i = 0; i < gradient.GetStops().Length; i++)
                        {
                            LineStyle3 stop = gradient.GetStops()[i];
                            alphas[i] = stop.GetLineCap().GetAlpha();
                            stop.SetLineCap(ColorValue9.FromArgb(0, stop.GetLineCap().GetRed(), stop.GetLineCap().GetGreen(), stop.GetLineCap().GetBlue()));
                        }

                        brush.Dispose();
                        brush = (LinearGradientBrush)BrushFactory.CreateBrush(gradient, true);
                        for (int j = 0; j < gradient.GetStops().Length; j++)
                        {
                            LineStyle3 stop = gradient.GetStops()[j];
                            stop.SetLineCap(ColorValue9.FromArgb(alphas[j], stop.GetLineCap().GetRed(), stop.GetLineCap().GetGreen(), stop.GetLineCap().GetBlue()));
                        }
                    }
                }

                // The whole bitmap is filled before the transform is set, so the fill covers every
                // pixel.
                graphics.FillRectangle(brush, new RectangleF(0f, 0f, bitmap.Width, bitmap.Height));
                brush.Dispose();
                // Scales drawing by 0.75 and shifts it so the region's top-left corner lands at
                // pixel (0,0); a point at region.X + 100 lands at x = 75.
                graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, (0f - region.X) * 0.75f, (0f - region.Y) * 0.75f);
                renderer.Render(path, graphics, bitmap);
            }

            // Opacity defaults to 1 and is parsed the same way as the deviation.
            float opacity = 1f;
            if (attributes.ContainsKey(StringDecoder2.GetString(1580378549)))
            {
                opacity = (float)decimal.Parse(attributes[StringDecoder2.GetString(1580378549)], CultureInfo.InvariantCulture);
            }

            // Kernel size 3 is used when either side of the unpadded bounds is under 10 or the
            // area exceeds 1,000,000, and 17 otherwise: 200 by 300 (60,000) gives 17, 1500 by 800
            // (1,200,000) gives 3, and 8 by 500 gives 3.
            int kernelSize = ((!(bounds.Width < 10f) && !(bounds.Height < 10f)) ? ((!(area > 1000000f)) ? ((!(area > 5000000f)) ? 17 : 15) : 3) : 3);
            Bitmap blurred = ConvolutionFilter2.ApplyConvolution(bitmap, ConvolutionFilter2.CreateGaussianKernel(kernelSize, deviation), opacity, 1d, 0);
            // The image takes the padded region's position and size, not the bitmap's pixel size.
            parent.AddChild(new EditableImage(region.Location, region.Size, blurred));
        }

        return true;
    }

    /// <summary>
    /// Maps a one-character token to its CommandKind: uppercase SVG letters give absolute kinds,
    /// lowercase letters give relative ones, and Z and z both give ClosePath. Longer tokens,
    /// numbers, other characters and null give None, which ParsePathData reads as a number.
    /// </summary>
    private CommandKind ParseCommand(string token)
    {
        if (token != null)
        {
            switch (token.Length)
            {
                case 1:
                    switch (token[0])
                    {
                        case 'M':
                            return CommandKind.MoveTo;
                        case 'Z':
                            return CommandKind.ClosePath;
                        case 'L':
                            return CommandKind.LineTo;
                        case 'H':
                            return CommandKind.HorizontalLineTo;
                        case 'V':
                            return CommandKind.VerticalLineTo;
                        case 'C':
                            return CommandKind.CurveTo;
                        case 'S':
                            return CommandKind.SmoothCurveTo;
                        case 'Q':
                            return CommandKind.QuadraticCurveTo;
                        case 'T':
                            return CommandKind.SmoothQuadraticCurveTo;
                        case 'A':
                            return CommandKind.ArcTo;
                        case 'm':
                            return CommandKind.MoveToRelative;
                        case 'z':
                            return CommandKind.ClosePath;
                        case 'l':
                            return CommandKind.LineToRelative;
                        case 'h':
                            return CommandKind.HorizontalLineToRelative;
                        case 'v':
                            return CommandKind.VerticalLineToRelative;
                        case 'c':
                            return CommandKind.CurveToRelative;
                        case 's':
                            return CommandKind.SmoothCurveToRelative;
                        case 'q':
                            return CommandKind.QuadraticCurveToRelative;
                        case 't':
                            return CommandKind.SmoothQuadraticCurveToRelative;
                        case 'a':
                            return CommandKind.ArcToRelative;
                        default:
                            return CommandKind.None;
                    }
            }
        }

        return CommandKind.None;
    }

    /// <summary>
    /// Splits the last segment when its numbers go past one coordinate group: a move with a third
    /// number, a curve with a seventh, or a smooth curve with a fifth. The extra number moves into
    /// a new segment at the end, so the numbers that follow land in it. Because it runs after every
    /// token, at most one number moves per call.
    /// </summary>
    internal static void NormalizeSegments(ref Dictionary<int, RenderSettings8> segments, ref CommandKind kind)
    {
        try
        {
            RenderSettings8 last = segments[segments.Count - 1];
            if (kind == CommandKind.MoveToRelative || kind == CommandKind.MoveTo)
            {
                // A move keeps its first pair, and further numbers go to a line of the matching
                // kind. kind is switched to that line so later numbers are not checked as a move
                // again: for "M 1 2 3 4 5 6", the move keeps (1,2) and the line gets 3, 4, 5, 6.
                if (last.Values.Count > 2)
                {
                    RenderSettings8 lineSegment = new RenderSettings8(kind, new Dictionary<int, float>());
                    if (kind == CommandKind.MoveToRelative)
                    {
                        lineSegment.Kind = CommandKind.LineToRelative;
                    }

                    if (kind == CommandKind.MoveTo)
                    {
                        lineSegment.Kind = CommandKind.LineTo;
                    }

                    kind = lineSegment.Kind;
                    lineSegment.Values.Add(lineSegment.Values.Count, last.Values[last.Values.Count - 1]);
                    // Removing the highest key keeps the keys of last contiguous from 0.
                    last.Values.Remove(last.Values.Count - 1);
                    segments.Add(segments.Count, lineSegment);
                }
            }

            if (kind == CommandKind.CurveToRelative || kind == CommandKind.CurveTo)
            {
                // Curve segments keep their kind, so a curve with twelve numbers becomes two
                // segments of six, the split happening when the seventh number arrives.
                if (last.Values.Count > 6)
                {
                    RenderSettings8 curveSegment = new RenderSettings8(kind, new Dictionary<int, float>());
                    if (kind == CommandKind.CurveToRelative)
                    {
                        curveSegment.Kind = CommandKind.CurveToRelative;
                    }

                    if (kind == CommandKind.CurveTo)
                    {
                        curveSegment.Kind = CommandKind.CurveTo;
                    }

                    kind = curveSegment.Kind;
                    curveSegment.Values.Add(curveSegment.Values.Count, last.Values[last.Values.Count - 1]);
                    last.Values.Remove(last.Values.Count - 1);
                    segments.Add(segments.Count, curveSegment);
                }
            }

            if (kind != CommandKind.SmoothCurveToRelative && kind != CommandKind.SmoothCurveTo)
            {
                return;
            }

            // Smooth curves are cut every four numbers the same way; other kinds, such as arcs and
            // quadratic curves, are never split here and keep all their numbers in one segment.
            if (last.Values.Count > 4)
            {
                RenderSettings8 smoothSegment = new RenderSettings8(kind, new Dictionary<int, float>());
                if (kind == CommandKind.SmoothCurveToRelative)
                {
                    smoothSegment.Kind = CommandKind.SmoothCurveToRelative;
                }

                if (kind == CommandKind.SmoothCurveTo)
                {
                    smoothSegment.Kind = CommandKind.SmoothCurveTo;
                }

                kind = smoothSegment.Kind;
                smoothSegment.Values.Add(smoothSegment.Values.Count, last.Values[last.Values.Count - 1]);
                last.Values.Remove(last.Values.Count - 1);
                segments.Add(segments.Count, smoothSegment);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds a path from PathComposer.BuildCurvePath with the closed flag, then attaches the
    /// BuildGroupElement result, the transform and the styles. The path is added to parent before
    /// it is filled, so an exception part way through leaves a partly built path in parent.
    /// </summary>
    internal void RenderGeometry(TreeNode9 node, StyledElement3 parent, SizeF viewport, bool closed)
    {
        try
        {
            GraphicsPath2 path = new GraphicsPath2();
            parent.AddChild(path);
            path.AddChild(pathComposer.BuildCurvePath(node, closed, viewport));
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580836905)))
            {
                path.SetNode(BuildGroupElement(viewport, node));
            }

            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
            {
                transformParser.ApplyTransform(node, path, viewport);
            }

            styleApplier.ApplyStyles(path, node, viewport, parent);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds a path from PathComposer.BuildArcPath with the Winding fill rule. After styling, a
    /// path with neither a stroke paint nor a stroke is not added, and the BuildGroupElement result
    /// is attached only after the path is in parent.
    /// </summary>
    internal void RenderShape(TreeNode9 node, StyledElement3 parent, SizeF viewport, bool closed)
    {
        try
        {
            GraphicsPath2 path = new GraphicsPath2();
            path.SetFillRule(FillMode.Winding);
            path.AddChild(pathComposer.BuildArcPath(node, viewport));
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
            {
                transformParser.ApplyTransform(node, path, viewport);
            }

            styleApplier.ApplyStyles(path, node, viewport, parent);
            if (path.GetStrokePaint() == null && path.GetStroke() == null)
            {
                return;
            }

            parent.AddChild(path);
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580836905)))
            {
                path.SetNode(BuildGroupElement(viewport, node));
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Uses PathComposer.BuildLayer for the path and, like RenderElement, adds it and then runs the
    /// three decorator renderers; no transform step is run here.
    /// </summary>
    internal void RenderWithDecorators(TreeNode9 node, StyledElement3 parent, SizeF viewport, bool closed)
    {
        try
        {
            GraphicsPath2 path = pathComposer.BuildLayer(node, viewport, closed);
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580836905)))
            {
                path.SetNode(BuildGroupElement(viewport, node));
            }

            styleApplier.ApplyStyles(path, node, viewport, parent);
            parent.AddChild(path);
            new ArcSymbolRenderer().Render(node, path, parent, viewport, this);
            new ArrowCapRenderer().Render(node, path, parent, viewport, this);
            new ArrowTipRenderer().Render(node, path, parent, viewport, this);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same steps as RenderGeometry but with BuildRoundedPath, and the path is added to parent only
    /// after styling, so an exception leaves parent unchanged.
    /// </summary>
    internal void RenderSimpleShape(TreeNode9 node, StyledElement3 parent, SizeF viewport)
    {
        try
        {
            GraphicsPath2 path = new GraphicsPath2();
            path.AddChild(pathComposer.BuildRoundedPath(node, viewport));
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580836905)))
            {
                path.SetNode(BuildGroupElement(viewport, node));
            }

            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
            {
                transformParser.ApplyTransform(node, path, viewport);
            }

            styleApplier.ApplyStyles(path, node, viewport, parent);
            parent.AddChild(path);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reads four attributes through fontSizeResolver.ToPoints into a four-value array, each
    /// decoded key filling a fixed slot; a missing attribute leaves its slot at 0. The values
    /// become one PointPath inside one ClosedPath.
    /// </summary>
    internal void RenderViewBox(TreeNode9 node, StyledElement3 parent, SizeF viewport)
    {
        try
        {
            GraphicsPath2 path = new GraphicsPath2();
            float[] coordinates = new float[4];
            // Every attribute is visited but only the four keys are read, so attribute order does
            // not matter.
            foreach (KeyValuePair<string, string> item in node.Attributes)
            {
                string key = item.Key.ToString();
                if (!(key == StringDecoder2.GetString(1580455716)))
                {
                    if (!(key == StringDecoder2.GetString(1580455743)))
                    {
                        if (!(key == StringDecoder2.GetString(1580695955)))
                        {
                            if (!(key == StringDecoder2.GetString(1580453909)))
                            {
                                continue;
                            }

                            coordinates[3] = fontSizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580453909)].ToString(), StringDecoder2.GetString(1580453909), node);
                        }
                        else
                        {
                            coordinates[2] = fontSizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580695955)].ToString(), StringDecoder2.GetString(1580695955), node);
                        }

                        continue;
                    }

                    coordinates[1] = fontSizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580455743)].ToString(), StringDecoder2.GetString(1580455743), node);
                }
                else
                {
                    coordinates[0] = fontSizeResolver.ToPoints(node.Attributes[StringDecoder2.GetString(1580455716)].ToString(), StringDecoder2.GetString(1580455716), node);
                }
            }

            PointPath line = new PointPath(coordinates);
            ClosedPath figure = new ClosedPath();
            figure.AddChild(line);
            path.AddChild(figure);
            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580706934)))
            {
                transformParser.ApplyTransform(node, path, viewport);
            }

            if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)) || node.Attributes.ContainsKey(StringDecoder2.GetString(1580836905)))
            {
                path.SetNode(BuildGroupElement(viewport, node));
            }

            styleApplier.ApplyStyles(path, node, viewport, parent);
            parent.AddChild(path);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the named group of the first idPattern match, or string.Empty when nothing matches;
    /// callers use the result directly as a dictionary key.
    /// </summary>
    internal string ExtractId(string reference)
    {
        Match match = idPattern.Match(reference);
        if (match.Success)
        {
            return match.Groups[StringDecoder2.GetString(1580704294)].Value;
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds the path that the Render methods attach with SetNode. The node's reference attribute
    /// is split into references, and each one found in definitions yields a new Winding path built
    /// from that definition's children. The children are dispatched on five decoded tag names to
    /// the same builders the Render methods use. Returns null when no reference resolves or the
    /// result has no children.
    /// </summary>
    internal GraphicsPath2 BuildGroupElement(SizeF viewport, TreeNode9 node)
    {
        GraphicsPath2 result = null;
        // The tags whose attributes ScaleToBounds may rewrite; they are also the tags dispatched
        // below.
        List<string> scalableTags = new List<string>
        {
            StringDecoder2.GetString(1580584386),
            StringDecoder2.GetString(1580454141),
            StringDecoder2.GetString(1580455488),
            StringDecoder2.GetString(1580374483),
            StringDecoder2.GetString(1580453923)
        };
        if (node.Attributes.ContainsKey(StringDecoder2.GetString(1580376289)))
        {
            string[] references = node.Attributes[StringDecoder2.GetString(1580376289)].ToString().Split(new string[1] { StringDecoder2.GetString(1580697006) }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string reference in references)
            {
                string key = ExtractId(reference);
                if (!definitions.ContainsKey(key))
                {
                    continue;
                }

                TreeNode9 clipNode = definitions[key];
                // When the definition carries the decoded attribute with the decoded value, the
                // listed coordinates of its children are read as fractions of the referencing
                // node's size.
                bool boundingBoxUnits = clipNode.Attributes.ContainsKey(StringDecoder2.GetString(1580387202)) && clipNode.Attributes[StringDecoder2.GetString(1580387202)].ToString() == StringDecoder2.GetString(1580337004);
                RectangleF bounds = default(RectangleF);
                if (boundingBoxUnits)
                {
                    // MeasureBounds fills only the size, so scaled values are not offset by the
                    // node's position.
                    bounds = MeasureBounds(node, viewport);
                }

                result = new GraphicsPath2();
                result.SetFillRule(FillMode.Winding);
                foreach (TreeNode9 child in clipNode.GetChildren())
                {
                    Dictionary<string, string> originalAttributes = child.Attributes;
                    if (boundingBoxUnits && scalableTags.Contains(child.TagName))
                    {
                        // This replaces the definition's child attributes with scaled values, and
                        // the originals are put back once the child has been built.
                        ScaleToBounds(child, bounds);
                    }

                    string tagName = child.TagName;
                    if (tagName == StringDecoder2.GetString(1580584386))
                    {
                        result.AddChild(GetElementBuilder().BuildCurvePath(child, true, viewport));
                    }
                    else if (tagName == StringDecoder2.GetString(1580454141))
                    {
                        result.AddChild(GetElementBuilder().BuildRoundedPath(child, viewport));
                    }
                    else if (tagName == StringDecoder2.GetString(1580455488))
                    {
                        result.AddChild(ParsePathData(child, viewport));
                    }
                    else if (tagName == StringDecoder2.GetString(1580374483))
                    {
                        result = GetElementBuilder().BuildLayer(child, viewport, true);
                    }
                    else if (tagName == StringDecoder2.GetString(1580453923))
                    {
                        result.AddChild(GetElementBuilder().BuildArcPath(child, viewport));
                    }

                    child.Attributes = originalAttributes;
                }
            }
        }

        // null, rather than an empty path, tells callers there is nothing to attach.
        if (result == null || result.GetChildCount() == 0)
        {
            return null;
        }

        return result;
    }

    /// <summary>
    /// Scales fractional coordinates by the bounds. 0.5 on a horizontal key with a width of 200
    /// becomes 100. Only the listed keys are scaled. All other attributes of the node are kept.
    /// </summary>
    private void ScaleToBounds(TreeNode9 node, RectangleF bounds)
    {
        // Keys in horizontalKeys are multiplied by the width, and keys in verticalKeys by the
        // height.
        List<string> horizontalKeys = new List<string>
        {
            StringDecoder2.GetString(1580719855),
            StringDecoder2.GetString(1580377695),
            StringDecoder2.GetString(1580717644),
            StringDecoder2.GetString(1580724628)
        };
        List<string> verticalKeys = new List<string>
        {
            StringDecoder2.GetString(1580719866),
            StringDecoder2.GetString(1580630770),
            StringDecoder2.GetString(1580725828)
        };
        // Scaled values go into a copy, so the dictionary that BuildGroupElement saved is never
        // written to.
        Dictionary<string, string> scaled = new Dictionary<string, string>(node.Attributes);
        foreach (KeyValuePair<string, string> item in node.Attributes)
        {
            if (horizontalKeys.Contains(item.Key.ToString()) || verticalKeys.Contains(item.Key.ToString()))
            {
                // The value must be a plain number for Convert.ToDecimal under invariant culture;
                // text with a unit throws, and the exception propagates out of BuildGroupElement.
                float value = (float)Convert.ToDecimal(item.Value.ToString(), CultureInfo.InvariantCulture);
                if (horizontalKeys.Contains(item.Key.ToString()))
                {
                    value *= bounds.Width;
                }

                if (verticalKeys.Contains(item.Key.ToString()))
                {
                    value *= bounds.Height;
                }

                // Each scaled value is written back in invariant formatting, with a decoded suffix
                // appended.
                scaled[item.Key.ToString()] = value.ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580709982);
            }
        }

        node.Attributes = new Dictionary<string, string>(scaled);
    }

    /// <summary>
    /// Builds the node's geometry with the builder used for its tag and returns only the size of
    /// its bounds. Location stays (0,0), and a tag outside the six handled gives an empty
    /// rectangle.
    /// </summary>
    internal RectangleF MeasureBounds(TreeNode9 node, SizeF viewport)
    {
        RectangleF result = default(RectangleF);
        string tagName = node.TagName;
        if (tagName == StringDecoder2.GetString(1580584386))
        {
            GraphicsPath2 path = new GraphicsPath2();
            path.AddChild(GetElementBuilder().BuildCurvePath(node, true, viewport));
            result.Size = GetPathBounds(path).Size;
        }
        else if (tagName == StringDecoder2.GetString(1580454141))
        {
            GraphicsPath2 path = new GraphicsPath2();
            path.AddChild(GetElementBuilder().BuildRoundedPath(node, viewport));
            result.Size = GetPathBounds(path).Size;
        }
        else if (tagName == StringDecoder2.GetString(1580455488))
        {
            GraphicsPath2 path = ParsePathData(node, viewport);
            result.Size = GetPathBounds(path).Size;
        }
        else if (tagName == StringDecoder2.GetString(1580374483))
        {
            GraphicsPath2 path = GetElementBuilder().BuildLayer(node, viewport, true);
            result.Size = GetPathBounds(path).Size;
        }
        else if (tagName == StringDecoder2.GetString(1580374497))
        {
            GraphicsPath2 path = GetElementBuilder().BuildLayer(node, viewport, true);
            result.Size = GetPathBounds(path).Size;
        }
        else if (tagName == StringDecoder2.GetString(1580453923))
        {
            ClosedPath arc = GetElementBuilder().BuildArcPath(node, viewport);
            GraphicsPath2 path = new GraphicsPath2();
            path.AddChild(arc);
            result.Size = GetPathBounds(path).Size;
        }

        return result;
    }

    /// <summary>
    /// Records the path with PathRecorder3 and measures the recorded outline; unlike RenderBlur, no
    /// matrix from the path's tree is passed to GetBounds.
    /// </summary>
    internal RectangleF GetPathBounds(GraphicsPath2 path)
    {
        PathRecorder3 recorder = new PathRecorder3();
        path.Accept(recorder);
        return recorder.GetPath().GetBounds();
    }
}
