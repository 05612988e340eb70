/*
 * Turns SVG path data into MoveTo, LineTo, CurveTo and ClosePath segments appended to a glyph's
 * Path. Parse scans the text one character at a time, collecting digits, signs, dots, commas and
 * whitespace into a pending argument string. Each command letter first runs the previous command's
 * handler on that string, then links a new PathCommandNode to the previous node. Handlers split
 * the string with separatorRegex, parse numbers with numberFormat, and update the shared current
 * point and subpath start. Quadratic commands become cubic curves, and smooth commands reflect the
 * control point saved on the previous node. Any SvgConversionException ends parsing quietly, and
 * the segments already added stay in the Path.
 */
using System;
using System.Text.RegularExpressions;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.RenderingPath;

internal sealed class SvgPathParser
{
    #region workers

    /// <summary>
    /// Start holds only before the first command letter, Value holds after an argument character,
    /// and Command holds right after a letter; FlushCommand uses Command to detect two letters in a
    /// row.
    /// </summary>
    private enum PathParseState
    {
        Start = 0,
        Command = 1,
        Value = 2
    }

    private enum PathCommand
    {
        MoveTo = 0,
        MoveToRelative = 1,
        ClosePath = 2,
        LineTo = 3,
        LineToRelative = 4,
        HorizontalLineTo = 5,
        HorizontalLineToRelative = 6,
        VerticalLineTo = 7,
        VerticalLineToRelative = 8,
        CurveTo = 9,
        CurveToRelative = 10,
        SmoothCurveTo = 11,
        SmoothCurveToRelative = 12,
        QuadraticCurveTo = 13,
        QuadraticCurveToRelative = 14,
        SmoothQuadraticCurveTo = 15,
        SmoothQuadraticCurveToRelative = 16
    }

    private delegate void ValueAction(double p0);
    private delegate void PointAction(double p0, double p1);
    private delegate void CommandHandler(string p0, PathCommandNode p1);
    private delegate void NoArgAction();
    /// <summary>
    /// Lets GetReflectedControlPoint test which family the previous node's command belongs to.
    /// </summary>
    private delegate bool CommandPredicate(PathCommand p0);

    /// <summary>
    /// Pairs a coordinate update with an action that runs after each value or pair; the line
    /// commands pass AddLineToCurrent, so each value or pair yields one LineTo. Only the delegate
    /// that matches the chosen constructor is set, so callers must use the matching Dispatch method
    /// or they will call a null delegate.
    /// </summary>
    private sealed class CoordinateDispatcher
    {
        private ValueAction valueAction;
        private PointAction pointAction;
        private NoArgAction afterAction;

        public CoordinateDispatcher(ValueAction valueAction, NoArgAction afterAction)
        {
            this.valueAction = valueAction;
            this.afterAction = afterAction;
        }

        public CoordinateDispatcher(PointAction pointAction, NoArgAction afterAction)
        {
            this.pointAction = pointAction;
            this.afterAction = afterAction;
        }

        public void DispatchValue(double value)
        {
            this.valueAction(value);
            this.afterAction();
        }

        public void DispatchPoint(double x, double y)
        {
            this.pointAction(x, y);
            this.afterAction();
        }
    }

    /// <summary>
    /// One node is created for each command letter and linked back through Previous. Curve handlers
    /// store their last control point here for the next smooth command to reflect, and nodes whose
    /// handler never calls SetLastControl keep 0, 0.
    /// </summary>
    private sealed class PathCommandNode
    {
        public PathCommand Command;
        public double LastControlX;
        public double LastControlY;
        public CommandHandler Handler;
        public PathCommandNode Previous;

        public PathCommandNode(PathCommand command, CommandHandler handler, PathCommandNode previous)
        {
            this.Command = command;
            this.Handler = handler;
            this.Previous = previous;
        }

        public void SetLastControl(double x, double y)
        {
            this.LastControlX = x;
            this.LastControlY = y;
        }
    }

    #endregion

    private string pathData;
    private Glyph glyph;
    private PathParseState state;

    /// <summary>
    /// The current point starts at 0, 0, so a relative m at the start of the data is measured from
    /// the origin.
    /// </summary>
    private double currentX;

    private double currentY;

    /// <summary>
    /// Set by each move command; ClosePathCommand returns the current point to this spot.
    /// </summary>
    private double subpathStartX;

    private double subpathStartY;

    /// <summary>
    /// The pattern comes from StringDecoder, and every Split helper uses it to cut argument strings
    /// into number tokens.
    /// </summary>
    private Regex separatorRegex = new Regex(StringDecoder.GetString(1905193505));
    /// <summary>
    /// A fresh NumberFormatInfo, not the thread culture, is used here, with its decimal separator
    /// set in the constructor, so parsing does not change with the culture.
    /// </summary>
    private readonly System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();

    public SvgPathParser(string a, Glyph b)
    {
        // The data is trimmed once here; Parse walks this trimmed text, and error messages include
        // it.
        this.pathData = a.Trim();
        this.numberFormat.NumberDecimalSeparator = StringDecoder.GetString(1905222541);
        this.glyph = b;
    }

    public void Parse()
    {
        char c;
        int i = 0;
        // Starting in Start lets the first command letter pass FlushCommand with no previous node.
        this.SetState(PathParseState.Start);
        string numberString = string.Empty;
        // Holds the command whose arguments are still being collected; its handler runs only when
        // the next letter arrives or the data ends.
        PathCommandNode currentCommand = null;
        try
        {
            while (i < this.pathData.Length)
            {
                c = this.pathData[i];

                // Argument characters are only collected here; nothing is parsed until the next
                // command letter or the end of the data.
                if ((char.IsDigit(c)) || (c == '+' || c == '-' || c == '.' || c == ',' || Char.IsWhiteSpace(c)))
                {
                    this.SetState(PathParseState.Value);
                    numberString += c;
                    i++;
                    continue;
                }
                else if ((c == '\r') || (c == '\n'))
                {
                    this.SetState(PathParseState.Value);
                    i = i + 1;
                    continue;
                }
                else
                {
                    // Any other character counts as a command. FlushCommand runs the pending
                    // handler, clears numberString and moves i past the letter, and it is the only
                    // place the loop moves past it.
                    this.FlushCommand(currentCommand, ref numberString, ref i);
                }
                
                switch (c)
                {

                    #region commands

                    case 'M':
                        currentCommand = new PathCommandNode(PathCommand.MoveTo, MoveToAbsolute, currentCommand);
                        break;

                    case 'm':
                        currentCommand = new PathCommandNode(PathCommand.MoveToRelative, this.MoveToRelative, currentCommand);
                        break;

                    case 'L':
                        currentCommand = new PathCommandNode(PathCommand.LineTo, this.LineToAbsolute, currentCommand);
                        break;

                    case 'l':
                        currentCommand = new PathCommandNode(PathCommand.LineToRelative, this.LineToRelative, currentCommand);
                        break;

                    case 'H':
                        currentCommand = new PathCommandNode(PathCommand.HorizontalLineTo, this.HorizontalLineToAbsolute, currentCommand);
                        break;

                    case 'h':
                        currentCommand = new PathCommandNode(PathCommand.HorizontalLineToRelative, this.HorizontalLineToRelative, currentCommand);
                        break;

                    case 'V':
                        currentCommand = new PathCommandNode(PathCommand.VerticalLineTo, this.VerticalLineToAbsolute, currentCommand);
                        break;

                    case 'v':
                        currentCommand = new PathCommandNode(PathCommand.VerticalLineToRelative, this.VerticalLineToRelative, currentCommand);
                        break;

                    case 'C':
                        currentCommand = new PathCommandNode(
                            PathCommand.CurveTo,
                            delegate(string data, PathCommandNode node)
                                {
                                    string[] strArray = this.SplitCurveValues(data);
                                    if ((strArray.Length % 6) != 0)
                                    {
                                        this.ThrowInvalidFormat();
                                    }

                                    double dX2 = 0;
                                    double dY2 = 0;

                                    for (int index = 0; index < strArray.Length; index += 6)
                                    {
                                        double value = this.ParseDouble(strArray[index + 0]);
                                        double y = this.ParseDouble(strArray[index + 1]);
                                        dX2 = this.ParseDouble(strArray[index + 2]);
                                        dY2 = this.ParseDouble(strArray[index + 3]);
                                        double dX3 = this.ParseDouble(strArray[index + 4]);
                                        double dY3 = this.ParseDouble(strArray[index + 5]);
                                        this.glyph.Path.Segments.Add(new CurveTo(value, y, dX2, dY2, dX3, dY3));
                                        this.currentX = dX3;
                                        this.currentY = dY3;
                                    }

                                    // Only the last group's second control point is stored, for a
                                    // following S or s to reflect.
                                    node.SetLastControl(dX2, dY2);
                                },
                            currentCommand);
                        break;

                    case 'c':
                        currentCommand = new PathCommandNode(PathCommand.CurveToRelative, this.CurveToRelative, currentCommand);
                        break;

                    case 'Q':
                        currentCommand = new PathCommandNode(PathCommand.QuadraticCurveTo, this.QuadraticToAbsolute, currentCommand);
                        break;

                    case 'q':
                        currentCommand = new PathCommandNode(PathCommand.QuadraticCurveToRelative, this.QuadraticToRelative, currentCommand);
                        break;

                    case 'S':
                        currentCommand = new PathCommandNode(PathCommand.SmoothCurveTo, this.SmoothCurveToAbsolute, currentCommand);
                        break;

                    case 's':
                        currentCommand = new PathCommandNode(PathCommand.SmoothCurveToRelative, this.SmoothCurveToRelative, currentCommand);
                        break;

                    case 'T':
                        currentCommand = new PathCommandNode(PathCommand.SmoothQuadraticCurveTo, this.SmoothQuadraticToAbsolute, currentCommand);
                        break;

                    case 't':
                        currentCommand = new PathCommandNode(PathCommand.SmoothQuadraticCurveToRelative, this.SmoothQuadraticToRelative, currentCommand);
                        break;

                    case 'Z':
                    case 'z':
                        currentCommand = new PathCommandNode(PathCommand.ClosePath, this.ClosePathCommand, currentCommand);
                        break;

                    case 'A':
                    case 'a':
                        // Arcs are not converted. With no node, the arc's numbers are dropped at
                        // the next flush, a letter right after A throws, and a smooth command that
                        // follows finds no Previous node to reflect.
                        currentCommand = null;
                        break;

                    default:
                        // The data is not in a valid format;
                        this.ThrowInvalidFormat();
                        break;

                    #endregion

                }
            }

            // The last command runs here because no later letter flushes it. It runs only for a
            // close-path or when numbers are pending, so a trailing L with no numbers adds
            // nothing.
            if (currentCommand != null
                && ((currentCommand.Command == PathCommand.ClosePath) || !string.IsNullOrEmpty(numberString)))
            {
                currentCommand.Handler(numberString, currentCommand);
            }
        }
        catch (SvgConversionException)
        {
            // Do nothing, such cases are just skipped
        }
    }

    private void SetState(PathParseState newState)
    {
        this.state = newState;
    }

    /// <summary>
    /// Two letters in a row are allowed only after a close-path, so "zm" passes and "ML" throws. A
    /// null node skips the handler, which drops any numbers collected before the first letter or
    /// after an arc.
    /// </summary>
    private void FlushCommand(PathCommandNode node, ref string numberString, ref int index)
    {
        if (this.state == PathParseState.Command)
        {
            if (node == null || node.Command != PathCommand.ClosePath)
            {
                this.ThrowInvalidFormat();
            }
        }

        if (node != null)
        {
            node.Handler(numberString, node);
        }

        this.SetState(PathParseState.Command);
        numberString = string.Empty;
        ++index;
    }

    private void MoveToAbsolute(string data, PathCommandNode node)
    {
        // SplitPairs rejects an odd token count. Pairs after the first become absolute lines, so
        // "M 10 20 30 40" adds MoveTo(10, 20) and then LineTo(30, 40).
        string[] strArray = this.SplitPairs(data);
        this.currentX = this.ParseDouble(strArray[0]);
        this.currentY = this.ParseDouble(strArray[1]);
        this.glyph.Path.Segments.Add(new MoveTo(this.currentX, this.currentY));
        this.subpathStartX = this.currentX;
        this.subpathStartY = this.currentY;

        if (strArray.Length > 2)
        {
            this.LineToAbsolute(strArray, 2);
        }
    }

    private void MoveToRelative(string data, PathCommandNode node)
    {
        // From (5, 5), "m 10 20 1 1" moves to (15, 25) and then draws to (16, 26), because extra
        // pairs become relative lines.
        string[] strArray = this.SplitPairs(data);
        double num = this.ParseDouble(strArray[0]);
        double num2 = this.ParseDouble(strArray[1]);
        this.currentX += num;
        this.currentY += num2;
        this.glyph.Path.Segments.Add(new MoveTo(this.currentX, this.currentY));
        this.subpathStartX = this.currentX;
        this.subpathStartY = this.currentY;

        if (strArray.Length > 2)
        {
            this.LineToRelative(strArray, 2);
        }
    }

    private void ClosePathCommand(string data, PathCommandNode node)
    {
        // The ClosePath segment carries the point reached before closing. The current point then
        // returns to the subpath start, so following relative commands are measured from there.
        this.glyph.Path.Segments.Add(new ClosePath(this.currentX, this.currentY));
        this.currentX = this.subpathStartX;
        this.currentY = this.subpathStartY;
    }

    private void LineToAbsolute(string data, PathCommandNode node)
    {
        this.LineToAbsolute(this.SplitPairs(data), 0);
    }

    private void LineToAbsolute(string[] values, int start)
    {
        // Each pair replaces the current point and appends a LineTo to it.
        this.ForEachPair(values, start, new CoordinateDispatcher(new PointAction(this.SetPoint), new NoArgAction(this.AddLineToCurrent)));
    }

    private void LineToRelative(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitPairs(data);
        this.LineToRelative(strArray, 0);
    }

    private void LineToRelative(string[] values, int start)
    {
        this.ForEachPair(values, start, new CoordinateDispatcher(new PointAction(this.OffsetPoint), new NoArgAction(this.AddLineToCurrent)));
    }

    private void HorizontalLineToAbsolute(string data, PathCommandNode node)
    {
        // Each value replaces only X, keeps Y, and appends its own LineTo.
        this.ForEachValue(this.SplitValues(data), new CoordinateDispatcher(new ValueAction(this.SetX), new NoArgAction(this.AddLineToCurrent)));
    }

    private void HorizontalLineToRelative(string data, PathCommandNode node)
    {
        // Each value shifts only X and appends its own LineTo: from (0, 0), "h 5 5" adds lines to
        // (5, 0) and (10, 0).
        this.ForEachValue(this.SplitValues(data), new CoordinateDispatcher(delegate(double offset) { this.currentX += offset; }, new NoArgAction(this.AddLineToCurrent)));
    }

    private void VerticalLineToAbsolute(string data, PathCommandNode node)
    {
        this.ForEachValue(this.SplitValues(data), new CoordinateDispatcher(new ValueAction(this.SetY), new NoArgAction(this.AddLineToCurrent)));
    }

    private void VerticalLineToRelative(string data, PathCommandNode node)
    {
        this.ForEachValue(this.SplitValues(data), new CoordinateDispatcher(new ValueAction(this.OffsetY), new NoArgAction(this.AddLineToCurrent)));
    }

    private void AddLineToCurrent()
    {
        this.glyph.Path.Segments.Add(new LineTo(this.currentX, this.currentY));
    }

    /// <summary>
    /// Regex.Split never returns an empty array, so an empty argument string yields one empty
    /// token, which ParseDouble then rejects.
    /// </summary>
    private string[] SplitValues(string data)
    {
        data = data.Trim();
        string[] strArray = this.separatorRegex.Split(data);
        if (strArray.Length == 0)
        {
            this.ThrowInvalidFormat();
        }

        return strArray;
    }

    /// <summary>
    /// An even token count is required, so a missing Y rejects the whole command.
    /// </summary>
    private string[] SplitPairs(string data)
    {
        data = data.Trim();
        string[] strArray = this.separatorRegex.Split(data);
        if (strArray.Length == 0 || (strArray.Length & 1) != 0)
        {
            this.ThrowInvalidFormat();
        }

        return strArray;
    }

    /// <summary>
    /// Works the same way as SplitValues; callers check the group size themselves, and the single
    /// token from an empty string fails every one of those checks.
    /// </summary>
    private string[] SplitCurveValues(string data)
    {
        data = data.Trim();
        string[] strArray = this.separatorRegex.Split(data);
        if (strArray.Length == 0)
        {
            this.ThrowInvalidFormat();
        }

        return strArray;
    }

    /// <summary>
    /// Any conversion error, such as a malformed token or an overflow, is rethrown as
    /// SvgConversionException with the original error inside it; Parse catches it and stops.
    /// </summary>
    private double ParseDouble(string text)
    {
        double num = 0f;

        try
        {
            var y = Convert.ToDouble(text, this.numberFormat);
            num = y;
        }
        catch (Exception ex)
        {
            this.ThrowInvalidFormat(ex);
        }

        return num;
    }

    /// <summary>
    /// Tokens are parsed and dispatched in order, so a bad token stops the command after the
    /// earlier tokens have already added their lines.
    /// </summary>
    private void ForEachValue(string[] values, CoordinateDispatcher dispatcher)
    {
        for (int i = 0; i < values.Length; i++)
        {
            double num2 = this.ParseDouble(values[i]);
            dispatcher.DispatchValue(num2);
        }
    }

    /// <summary>
    /// Steps through the tokens two at a time from start; callers pass SplitPairs output with a
    /// start of 0 or 2, so i + 1 always stays in range.
    /// </summary>
    private void ForEachPair(string[] values, int start, CoordinateDispatcher dispatcher)
    {
        for (int i = start; i < values.Length; i += 2)
        {
            double x = this.ParseDouble(values[i + 0]);
            double y = this.ParseDouble(values[i + 1]);
            dispatcher.DispatchPoint(x, y);
        }
    }

    private void SetX(double value)
    {
        currentX = value;
    }

    private void SetY(double value)
    {
        currentY = value;
    }

    private void OffsetY(double value)
    {
        currentY += value;
    }

    private void SetPoint(double x, double y)
    {
        currentX = x;
        currentY = y;
    }

    private void OffsetPoint(double x, double y)
    {
        currentX += x;
        currentY += y;
    }

    /// <summary>
    /// All six numbers in a group are offsets from the current point where that group starts; even
    /// j fills the X array and odd j fills the Y array. From (10, 10), "c 1 2 3 4 5 6" adds
    /// CurveTo(11, 12, 13, 14, 15, 16), moves to (15, 16) and stores (13, 14).
    /// </summary>
    private void CurveToRelative(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if (strArray.Length % 6 != 0)
        {
            this.ThrowInvalidFormat();
        }

        var values = new double[3];
        var y = new double[3];

        for (int i = 0; i < strArray.Length; i += 6)
        {
            double num2 = this.currentX;
            double num3 = this.currentY;

            for (int j = 0; j < 6; j++)
            {
                if ((j & 1) == 0)
                {
                    values[j >> 1] = num2 + this.ParseDouble(strArray[i + j]);
                }
                else
                {
                    y[(j - 1) >> 1] = num3 + this.ParseDouble(strArray[i + j]);
                }
            }

            this.glyph.Path.Segments.Add(
                new CurveTo(values[0], y[0], values[1], y[1], values[2], y[2]));
            this.currentX = values[2];
            this.currentY = y[2];
        }

        node.SetLastControl(values[1], y[1]);
    }

    /// <summary>
    /// Takes four numbers per group, the control point and then the end point. The quadratic
    /// control, not the cubic controls derived from it, is stored so that a following T can reflect
    /// it.
    /// </summary>
    private void QuadraticToAbsolute(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if (strArray.Length % 4 != 0)
        {
            this.ThrowInvalidFormat();
        }

        double value = 0;
        double num2 = 0;

        for (int i = 0; i < strArray.Length; i += 4)
        {
            value = this.ParseDouble(strArray[i + 0]);
            num2 = this.ParseDouble(strArray[i + 1]);
            double dX2 = this.ParseDouble(strArray[i + 2]);
            double dY2 = this.ParseDouble(strArray[i + 3]);
            this.AddQuadraticAsCubic(this.currentX, this.currentY, value, num2, dX2, dY2);
            this.currentX = dX2;
            this.currentY = dY2;
        }

        node.SetLastControl(value, num2);
    }

    private void QuadraticToRelative(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if (strArray.Length % 4 != 0)
        {
            this.ThrowInvalidFormat();
        }

        double value = 0.0;
        double num2 = 0.0;

        for (int i = 0; i < strArray.Length; i += 4)
        {
            // Offsets are taken from the point where each group starts, so each group of a
            // multi-group q continues from the previous group's end.
            double startX = this.currentX;
            double startY = this.currentY;

            value = startX + this.ParseDouble(strArray[i + 0]);
            num2 = startY + this.ParseDouble(strArray[i + 1]);
            double dX2 = startX + this.ParseDouble(strArray[i + 2]);
            double dY2 = startY + this.ParseDouble(strArray[i + 3]);

            this.AddQuadraticAsCubic(this.currentX, this.currentY, value, num2, dX2, dY2);
            this.currentX = dX2;
            this.currentY = dY2;
        }

        node.SetLastControl(value, num2);
    }

    /// <summary>
    /// The first control point reflects the previous cubic's second control point, or is the
    /// current point if none. Later groups reflect the previous group's second control point.
    /// </summary>
    private void SmoothCurveToAbsolute(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if (strArray.Length % 4 != 0)
        {
            this.ThrowInvalidFormat();
        }

        double value = 0.0;
        double num2 = 0.0;
        double num3, num4;
        // Reflection is decided once, before the loop, from the previous node. Only a cubic-family
        // command there counts; otherwise the current point serves as the first control.
        this.GetReflectedControlPoint(this.currentX, this.currentY, node, this.currentX, this.currentY, this.IsCubicCommand, out num3, out num4);

        for (int i = 0; i < strArray.Length; i += 4)
        {
            if (i > 3)
            {
                // Example: at (10, 10), with a previous second control of (8, 6), the first
                // control becomes (12, 14).
                num3 = 2 * this.currentX - value;
                num4 = 2 * this.currentY - num2;
            }

            value = this.ParseDouble(strArray[i + 0]);
            num2 = this.ParseDouble(strArray[i + 1]);
            double dX2 = this.ParseDouble(strArray[i + 2]);
            double dY2 = this.ParseDouble(strArray[i + 3]);

            this.glyph.Path.Segments.Add(new CurveTo(num3, num4, value, num2, dX2, dY2));
            this.currentX = dX2;
            this.currentY = dY2;
        }

        // Stores the last group's second control point, which a following S or s would reflect.
        node.SetLastControl(value, num2);
    }

    private void SmoothCurveToRelative(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if (strArray.Length % 4 != 0)
        {
            this.ThrowInvalidFormat();
        }

        double value = 0.0;
        double num2 = 0.0;
        double num3, num4, num5, num6;
        // The reflected control is absolute; only each group's second control and end point are
        // offsets from the point where the group starts.
        this.GetReflectedControlPoint(this.currentX, this.currentY, node, this.currentX, this.currentY, this.IsCubicCommand, out num5, out num6);

        for (int i = 0; i < strArray.Length; i += 4)
        {
            double startX = this.currentX;
            double startY = this.currentY;
            if (i > 3)
            {
                num5 = 2 * this.currentX - value;
                num6 = 2 * this.currentY - num2;
            }

            value = startX + this.ParseDouble(strArray[i + 0]);
            num2 = startY + this.ParseDouble(strArray[i + 1]);
            num3 = startX + this.ParseDouble(strArray[i + 2]);
            num4 = startY + this.ParseDouble(strArray[i + 3]);

            this.glyph.Path.Segments.Add(new CurveTo(num5, num6, value, num2, num3, num4));
            this.currentX = num3;
            this.currentY = num4;
        }

        node.SetLastControl(value, num2);
    }

    /// <summary>
    /// Each pair is only an end point. From (0, 0), with a previous quadratic control of (-5, 5),
    /// "T 10 0 20 0" uses controls (5, -5) and then (15, 5).
    /// </summary>
    private void SmoothQuadraticToAbsolute(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if ((strArray.Length & 1) != 0)
        {
            this.ThrowInvalidFormat();
        }

        double dX1, dY1, num3, num4;
        double startX = this.currentX;
        double startY = this.currentY;
        this.GetReflectedControlPoint(startX, startY, node, this.currentX, this.currentY, this.IsQuadraticCommand, out num3, out num4);

        for (int i = 0; i < strArray.Length; i += 2)
        {
            dX1 = this.ParseDouble(strArray[i + 0]);
            dY1 = this.ParseDouble(strArray[i + 1]);

            if (i > 1)
            {
                // The control used by the previous pair is reflected about the current end point;
                // this is why num3 and num4 carry over between iterations.
                num3 = 2 * this.currentX - num3;
                num4 = 2 * this.currentY - num4;
            }

            this.AddQuadraticAsCubic(this.currentX, this.currentY, num3, num4, dX1, dY1);
            this.currentX = dX1;
            this.currentY = dY1;
        }

        node.SetLastControl(num3, num4);
    }

    private void SmoothQuadraticToRelative(string data, PathCommandNode node)
    {
        string[] strArray = this.SplitCurveValues(data);
        if ((strArray.Length & 1) != 0)
        {
            this.ThrowInvalidFormat();
        }

        double dX1, dY1, num3, num4;
        this.GetReflectedControlPoint(this.currentX, this.currentY, node, this.currentX, this.currentY, this.IsQuadraticCommand, out num3, out num4);

        for (int i = 0; i < strArray.Length; i += 2)
        {
            double startX = this.currentX;
            double startY = this.currentY;

            // The end point is relative to where the group starts, while the control stays
            // absolute because it is reflected, not given.
            dX1 = startX + this.ParseDouble(strArray[i + 0]);
            dY1 = startY + this.ParseDouble(strArray[i + 1]);
            if (i > 1)
            {
                num3 = 2 * this.currentX - num3;
                num4 = 2 * this.currentY - num4;
            }

            this.AddQuadraticAsCubic(this.currentX, this.currentY, num3, num4, dX1, dY1);
            this.currentX = dX1;
            this.currentY = dY1;
        }

        // Stores the last control used, so a following T or t continues the chain of reflections.
        node.SetLastControl(num3, num4);
    }

    /// <summary>
    /// Each cubic control lies two thirds of the way from an end point toward the quadratic
    /// control. From (0, 0), with control (3, 6) and end (6, 0), the cubic controls are (2, 4) and
    /// (4, 4).
    /// </summary>
    private void AddQuadraticAsCubic(double fromX, double fromY, double controlX, double controlY, double x, double y)
    {
        double dX2 = fromX + 0.66666666666666663 * (controlX - fromX);
        double dY2 = fromY + 0.66666666666666663 * (controlY - fromY);
        double dX3 = x + 0.66666666666666663 * (controlX - x);
        double dY3 = y + 0.66666666666666663 * (controlY - y);
        this.glyph.Path.Segments.Add(new CurveTo(dX2, dY2, dX3, dY3, x, y));
    }

    /// <summary>
    /// Both branches come down to 2x minus the stored control, which mirrors the control about (x,
    /// y): x = 10 with a control of 7 gives 13, and with a control of 14 gives 6.
    /// </summary>
    private void ReflectControlPoint(double x, double y, PathCommandNode node, out double reflectedX, out double reflectedY)
    {
        double num = Math.Abs(x - node.LastControlX);
        double num2 = Math.Abs(y - node.LastControlY);
        reflectedX = x > node.LastControlX ? x + num : x - num;
        reflectedY = y > node.LastControlY ? y + num2 : y - num2;
    }

    /// <summary>
    /// Reflects only when the node just before matches isMatch; a first command, or one that
    /// follows a move, line, close, arc or other family, gets the default point.
    /// </summary>
    private void GetReflectedControlPoint(double x, double y, PathCommandNode node, double defaultX, double defaultY, CommandPredicate isMatch, out double num, out double num2)
    {
        if (node.Previous != null)
        {
            if (isMatch(node.Previous.Command))
            {
                this.ReflectControlPoint(x, y, node.Previous, out num, out num2);
            }
            else
            {
                num = defaultX;
                num2 = defaultY;
            }
        }
        else
        {
            num = defaultX;
            num2 = defaultY;
        }
    }

    private bool IsQuadraticCommand(PathCommand command)
    {
        // The quadratic family includes T and t so that chained T commands keep reflecting;
        // IsCubicCommand includes S and s in the same way.
        if ((((command != PathCommand.QuadraticCurveTo) && (command != PathCommand.QuadraticCurveToRelative)) && (command != PathCommand.SmoothQuadraticCurveTo)) && (command != PathCommand.SmoothQuadraticCurveToRelative))
        {
            return false;
        }

        return true;
    }

    private bool IsCubicCommand(PathCommand command)
    {
        if ((((command != PathCommand.CurveTo) && (command != PathCommand.CurveToRelative)) && (command != PathCommand.SmoothCurveTo)) && (command != PathCommand.SmoothCurveToRelative))
        {
            return false;
        }

        return true;
    }

    private void ThrowInvalidFormat()
    {
        // The message comes from StringDecoder.GetString and is formatted with the whole trimmed
        // path data; the exception type is the one Parse catches.
        string format = StringDecoder.GetString(1905193522);
        throw new SvgConversionException(string.Format(format, this.pathData));
    }

    private void ThrowInvalidFormat(Exception innerException)
    {
        string format = StringDecoder.GetString(1905193522);
        throw new SvgConversionException(string.Format(format, this.pathData), innerException);
    }
}
