/*
 * Turns the path data string of a ShapeGeometry5 into calls on that same object: a start point,
 * corners, cubic Bézier segments and shape closes. ParsePathData reads one command letter and its
 * numbers per loop pass through ReadNumber. It turns relative values into absolute ones using its
 * local current point, then hands absolute coordinates to the private helpers with reset true. The
 * helpers keep their own currentPoint field in step and call the geometry, and the branches
 * ParsePathData takes turn quadratic curves and elliptical arcs into cubic segments first. The
 * pathStarted flag ties MoveTo to ClosePath.
 */
using System;
using System.Drawing;

internal sealed class PathDataParser
{
    // ===命令注解
    // M：移动到坐标点，不绘制；
    // L：绘制线段； H：绘制水平线；V：绘制垂直的线条；
    // C：绘制三次贝塞尔曲线；
    // S：继续绘制三次贝塞尔曲线；Q：绘制二次贝塞尔曲线；
    // T：继续绘制二次贝塞尔曲线；
    // A：绘制圆弧；
    // Z：用于封闭一个路径；
    public PathDataParser(ShapeGeometry5 path)
    {
        this.path = path;
    }
    /// <summary>
    /// Works in one left-to-right pass. After a command's numbers are read, the next character
    /// decides whether the same command repeats or a new letter follows. Local variables carry the
    /// current point, the start of the current subpath (for Z) and the last control point (for S
    /// and T).
    /// </summary>
    public void ParsePathData()
    {
        // A null or empty expression adds nothing to the geometry.
        if (string.IsNullOrEmpty(this.path.GetExpression()))
        {
            return;
        }
        int index = 0;
        bool isNewPointSet = true;
        bool isRelative = false;
        float ctPrevX = 0F;
        float ctPrevY = 0F;
        // Commas, tabs and line breaks become spaces so that a space is the only separator. The
        // first character must be a command letter.
        string cmdData = path.GetExpression().Replace(',', ' ').Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ').Trim();
        // From here on the index points just past the first command letter.
        char curCmdChar = cmdData[index++];
        char lastCmdChar = ' ';
        float currentPointX = 0;
        float currentPointY = 0;
        float moveToPointX = 0;
        float moveToPointY = 0;
        // Each pass handles one set of arguments for curCmdChar, so a letter followed by several
        // sets runs several passes.
        while (index < cmdData.Length)
        {
            // All leading spaces are skipped here; ReadNumber skips the trailing spaces after each
            // number.
            while (index < cmdData.Length && cmdData[index] == ' ')
            {
                index++;
            }
            //把小写改为大写指令
            char cmdCaps = char.ToUpper(curCmdChar);
            //小写指令取相对坐标，大写指令取绝对坐标
            isRelative = (curCmdChar != cmdCaps);
            switch (cmdCaps)
            {
                case 'M':
                    {   //M：移动到坐标点

                        // A missing number reads as 0 without consuming anything, so "M 10 L 5 5"
                        // moves to (10, 0).
                        float mvPointX = ReadNumber(cmdData, ref index);
                        float mvPointY = ReadNumber(cmdData, ref index);

                        if (isNewPointSet)
                        {
                            // A move sets both the current point and the subpath start that Z
                            // returns to. For example, m 5 5 from (10, 20) gives (15, 25).
                            var pointX = isRelative ? currentPointX + mvPointX : mvPointX;
                            currentPointX = pointX;
                            moveToPointX = pointX;
                            var pointY = isRelative ? currentPointY + mvPointY : mvPointY;
                            currentPointY = pointY;
                            moveToPointY = pointY;
                            MoveTo(currentPointX, currentPointY, true);
                        }
                        else
                        {
                            MoveTo(mvPointX, mvPointY, !isRelative);
                        }
                        break;
                    }
                case 'L':
                    {   //L：绘制线段

                        float lineToPointX = ReadNumber(cmdData, ref index);
                        float lineToPointY = ReadNumber(cmdData, ref index);

                        if (isNewPointSet)
                        {
                            var pointX = isRelative ? currentPointX + lineToPointX : lineToPointX;
                            currentPointX = pointX;
                            var pointY = isRelative ? currentPointY + lineToPointY : lineToPointY;
                            currentPointY = pointY;
                            LineTo(currentPointX, currentPointY, true);
                        }
                        else
                        {
                            LineTo(lineToPointX, lineToPointY, !isRelative);
                        }
                        break;
                    }
                case 'H':
                    {   //H：绘制水平线
                        float lineToPointX = ReadNumber(cmdData, ref index);
                        if (isNewPointSet)
                        {
                            var pointX = isRelative ? currentPointX + lineToPointX : lineToPointX;
                            currentPointX = pointX;
                            // The line ends at the new x and the unchanged current y.
                            LineTo(currentPointX, currentPointY, true);
                        }
                        else
                        {
                            HorizontalLineTo(lineToPointX, !isRelative);
                        }
                        break;
                    }
                case 'V':
                    {   //V：绘制垂直的线条

                        float lineToPointY = ReadNumber(cmdData, ref index);
                        if (isNewPointSet)
                        {
                            var pointY = isRelative ? currentPointY + lineToPointY : lineToPointY;
                            currentPointY = pointY;
                            LineTo(currentPointX, currentPointY, true);
                        }
                        else
                        {
                            VerticalLineTo(lineToPointY, !isRelative);
                        }
                        break;
                    }
                case 'A':
                    {   //A：绘制圆弧；
                        //A          rx ry x-axis-rotation large-arc-flag sweep-flag x y
                        float xAxisRotation, rx, ry, large_arc_flag, sweep_flag, x, y;
                        rx = ReadNumber(cmdData, ref index);
                        ry = ReadNumber(cmdData, ref index);
                        xAxisRotation = ReadNumber(cmdData, ref index);
                        // A flag counts as set only when it equals exactly 1, so any other value,
                        // 0 or 2 alike, clears it.
                        large_arc_flag = ReadNumber(cmdData, ref index);
                        sweep_flag = ReadNumber(cmdData, ref index);
                        x = ReadNumber(cmdData, ref index);
                        y = ReadNumber(cmdData, ref index);

                        rx = Math.Abs(rx);
                        ry = Math.Abs(ry);
                        if (isNewPointSet)
                        {
                            var endPointX = isRelative ? currentPointX + x : x;
                            var endPointY = isRelative ? currentPointY + y : y;
                            // ArcTo takes its start from the helpers' currentPoint, so the locals
                            // move to the end point only after the call.
                            ArcTo(endPointX, endPointY, rx, ry, xAxisRotation, (large_arc_flag == 1), (sweep_flag == 1), true);
                            currentPointX = endPointX;
                            currentPointY = endPointY;
                        }
                        else
                        {
                            ArcTo(x, y, rx, ry, xAxisRotation, (large_arc_flag == 1), (sweep_flag == 1), !isRelative);
                        }
                        break;
                    }
                case 'C':
                    {   //C：绘制三次贝塞尔曲线

                        float x1, y1, x2, y2, x, y;
                        x1 = ReadNumber(cmdData, ref index);
                        y1 = ReadNumber(cmdData, ref index);
                        x2 = ReadNumber(cmdData, ref index);
                        y2 = ReadNumber(cmdData, ref index);
                        x = ReadNumber(cmdData, ref index);
                        y = ReadNumber(cmdData, ref index);

                        if (isNewPointSet)
                        {
                            var stPonitX = isRelative ? currentPointX + x1 : x1;
                            var stPonitY = isRelative ? currentPointY + y1 : y1;
                            var edPontX = isRelative ? currentPointX + x2 : x2;
                            var edPontY = isRelative ? currentPointY + y2 : y2;
                            var finalPonitX = isRelative ? currentPointX + x : x;
                            var finalPonitY = isRelative ? currentPointY + y : y;
                            CubicTo(stPonitX, stPonitY, edPontX, edPontY, finalPonitX, finalPonitY, true);

                            // The second control point is kept in absolute form for a following S.
                            // It is computed before the current point moves, because relative
                            // values are offsets from the command's start.
                            ctPrevX = isRelative ? currentPointX + x2 : x2;
                            ctPrevY = isRelative ? currentPointY + y2 : y2;
                            currentPointX = isRelative ? currentPointX + x : x;
                            currentPointY = isRelative ? currentPointY + y : y;
                        }
                        else
                        {
                            CubicTo(x1, y1, x2, y2, x, y, !isRelative);
                        }
                        break;
                    }
                case 'S':
                    {   //S：继续绘制三次贝塞尔曲线

                        float x2, y2, x, y;
                        x2 = ReadNumber(cmdData, ref index);
                        y2 = ReadNumber(cmdData, ref index);
                        x = ReadNumber(cmdData, ref index);
                        y = ReadNumber(cmdData, ref index);

                        // S reflects the stored control point only when a C or S came just before;
                        // otherwise the first control point is the current point itself. This
                        // check matters for Q or T before S, because the reset after the switch
                        // leaves ctPrev alone after those commands.
                        if (lastCmdChar != 'c' && lastCmdChar != 'C' && lastCmdChar != 's' && lastCmdChar != 'S')
                        {
                            ctPrevX = currentPointX;
                            ctPrevY = currentPointY;
                        }

                        if (isNewPointSet)
                        {
                            // The first control is the stored one reflected through the current
                            // point. With current (10, 10) and previous control (8, 6), it is (12,
                            // 14).
                            float c2x = 2.0f * currentPointX - ctPrevX;
                            float c2y = 2.0f * currentPointY - ctPrevY;
                            float edPontX = isRelative ? currentPointX + x2 : x2;
                            float edPontY = isRelative ? currentPointY + y2 : y2;
                            float finalPonitX = isRelative ? currentPointX + x : x;
                            float finalPonitY = isRelative ? currentPointY + y : y;
                            CubicTo(c2x, c2y, edPontX, edPontY, finalPonitX, finalPonitY, true);

                            ctPrevX = isRelative ? currentPointX + x2 : x2;
                            ctPrevY = isRelative ? currentPointY + y2 : y2;
                            currentPointX = isRelative ? currentPointX + x : x;
                            currentPointY = isRelative ? currentPointY + y : y;
                        }
                        else
                        {
                            SmoothCubicTo(x2, y2, x, y, !isRelative);
                        }
                        break;
                    }
                case 'Q':
                    {   //Q：绘制二次贝塞尔曲线

                        float x1, y1, x, y;
                        x1 = ReadNumber(cmdData, ref index);
                        y1 = ReadNumber(cmdData, ref index);
                        x = ReadNumber(cmdData, ref index);
                        y = ReadNumber(cmdData, ref index);

                        if (isNewPointSet)
                        {
                            // A quadratic with start P0, control Q and end P matches the cubic
                            // with controls (P0 + 2Q) / 3 and (P + 2Q) / 3. For P0 (0, 0), Q (3,
                            // 3) and P (6, 0) that gives (2, 2) and (4, 2). In the relative form Q
                            // is x1 plus the current point.
                            float x1_ = isRelative ? (currentPointX + 2.0F * (x1 + currentPointX)) * (1.0F / 3.0F) : (currentPointX + 2.0F * x1) * (1.0F / 3.0F);
                            float y1_ = isRelative ? (currentPointY + 2.0F * (y1 + currentPointY)) * (1.0F / 3.0F) : (currentPointY + 2.0F * y1) * (1.0F / 3.0F);
                            float newX1 = isRelative ? (currentPointX + x + 2.0F * (x1 + currentPointX)) * (1.0F / 3.0F) : (x + 2.0F * x1) * (1.0F / 3.0F);
                            float newY1 = isRelative ? (currentPointY + y + 2.0F * (y1 + currentPointY)) * (1.0F / 3.0F) : (y + 2.0F * y1) * (1.0F / 3.0F);
                            float endPonitX = isRelative ? currentPointX + x : x;
                            float endPonitY = isRelative ? currentPointY + y : y;
                            CubicTo(x1_, y1_, newX1, newY1, endPonitX, endPonitY, true);

                            // The quadratic control is stored, not a cubic one, so a following T
                            // can reflect it.
                            ctPrevX = isRelative ? currentPointX + x1 : x1;
                            ctPrevY = isRelative ? currentPointY + y1 : y1;
                            currentPointX = isRelative ? currentPointX + x : x;
                            currentPointY = isRelative ? currentPointY + y : y;
                        }
                        else
                        {
                            QuadTo(x1, y1, x, y, !isRelative);
                        }
                        break;
                    }
                case 'T':
                    {   //T：继续绘制二次贝塞尔曲线

                        float x, y;
                        x = ReadNumber(cmdData, ref index);
                        y = ReadNumber(cmdData, ref index);

                        // As with S, only a Q or T just before leaves a control to reflect. After
                        // C or S, the stored cubic control is discarded here.
                        if (lastCmdChar != 'q' && lastCmdChar != 'Q' && lastCmdChar != 't' && lastCmdChar != 'T')
                        {
                            ctPrevX = currentPointX;
                            ctPrevY = currentPointY;
                        }

                        if (isNewPointSet)
                        {
                            // The implied quadratic control is the previous one mirrored through
                            // the current point; for example, (3, 3) about (6, 0) gives (9, -3).
                            // It is then raised to cubic form as in Q.
                            float x1 = 2.0f * currentPointX - ctPrevX;
                            float y1 = 2.0f * currentPointY - ctPrevY;
                            float x1_ = (currentPointX + 2.0f * x1) / 3.0f;
                            float y1_ = (currentPointY + 2.0f * y1) / 3.0f;
                            float newX1 = isRelative ? ((currentPointX + x + 2.0F * x1) * 1.0f / 3.0f) : ((x + 2.0F * x1) * (1.0F / 3.0F));
                            float newY1 = isRelative ? ((currentPointY + y + 2.0F * y1) * 1.0f / 3.0f) : ((y + 2.0F * y1) * (1.0F / 3.0F));
                            float endPonitX = isRelative ? currentPointX + x : x;
                            float endPonitY = isRelative ? currentPointY + y : y;
                            CubicTo(x1_, y1_, newX1, newY1, endPonitX, endPonitY, true);

                            // The next T reflects this mirrored quadratic control.
                            ctPrevX = x1;
                            ctPrevY = y1;
                            currentPointX = isRelative ? currentPointX + x : x;
                            currentPointY = isRelative ? currentPointY + y : y;
                        }
                        else
                        {
                            SmoothQuadTo(x, y, !isRelative);
                        }
                        break;
                    }
                case 'Z':
                    {   //Z：用于封闭一个路径
                        {
                            if (isNewPointSet)
                            {
                                // Z returns to the subpath start. currentPoint is set too, so the
                                // helpers and the locals agree for the next relative command.
                                currentPointX = moveToPointX;
                                currentPointY = moveToPointY;
                                currentPoint = new PointF(moveToPointX, moveToPointY);
                            }
                            ClosePath();
                            isNewPointSet = true;
                        }
                        break;
                    }

            }
            // lastCmdChar holds the command just processed, and the S and T branches read it on
            // the next pass.
            lastCmdChar = curCmdChar;
            if (index < cmdData.Length)
            {
                // A sign, dot or digit here means another argument set for the same command. As in
                // SVG, extra pairs after a move are lines, so M becomes L and m becomes l; "M 0 0
                // 10 10" moves to (0, 0) and then draws a line to (10, 10).
                if (cmdData[index] == '+' || cmdData[index] == '-' || cmdData[index] == '.' || cmdData[index] >= '0' && cmdData[index] <= '9')
                {
                    if (curCmdChar == 'M')
                        curCmdChar = 'L';
                    else if (curCmdChar == 'm')
                        curCmdChar = 'l';
                }
                else
                {
                    // Otherwise this character is the next command letter, and any spaces after it
                    // are skipped at the top of the loop.
                    curCmdChar = cmdData[index++];
                }
            }


            // After any command other than C, S, Q or T (in either case), the stored control point
            // collapses to the current point. A later S or T then has nothing to reflect.
            switch (lastCmdChar)
            {
                case 'C':
                case 'c':
                    break;
                default:
                    switch (lastCmdChar)
                    {
                        case 'S':
                        case 's':
                            break;
                        default:
                            switch (lastCmdChar)
                            {
                                case 'Q':
                                case 'q':
                                    break;
                                default:
                                    switch (lastCmdChar)
                                    {
                                        case 'T':
                                        case 't':
                                            break;
                                        default:
                                            ctPrevX = currentPointX;
                                            ctPrevY = currentPointY;
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }
        // A close command that ends the data is read after the last arguments, so it runs here.
        if (char.ToUpper(cmdData[cmdData.Length - 1]) == 'Z')
        {
            ClosePath();
        }
    }

    #region Method_Else
    /// <summary>
    /// Only the first move after construction or after a ClosePath adds a start point to the
    /// geometry; later moves only change currentPoint.
    /// </summary>
    private void MoveTo(float x, float y, bool reset)
    {
        if (reset)
        {
            currentPoint = new PointF(x, y);
        }
        else
        {
            currentPoint.X += x;
            currentPoint.Y += y;
        }
        if (!pathStarted)
        {
            this.path.AddPoint(currentPoint, true, true);
            this.pathStarted = true;
        }
    }
    /// <summary>
    /// Adds a corner at the new current point. With reset false, x and y are offsets.
    /// </summary>
    private void LineTo(float x, float y, bool reset)
    {
        if (reset)
        {
            currentPoint = new PointF(x, y);
        }
        else
        {
            currentPoint.X += x;
            currentPoint.Y += y;

        }
        this.path.AddCorner(currentPoint);
    }

    private void HorizontalLineTo(float x, bool reset)
    {
        if (reset)
        {
            currentPoint.X = x;
        }
        else
        {
            currentPoint.X += x;
        }
        this.path.AddCorner(currentPoint);
    }
    private void VerticalLineTo(float y, bool reset)
    {
        if (reset)
            currentPoint.Y = y;
        else
            currentPoint.Y += y;
        this.path.AddCorner(currentPoint);
    }

    //xAxisRotation：选择曲线的旋转角度，也就是与 X 轴的夹角；
    //rx ry x-axis-rotation large-arc-flag sweep-flag x y
    private void ArcTo(float x, float y, float newRadiusX, float newRadiusY, float angel, bool isBigArc, bool isIncreasing, bool reset)
    {
        //当前绘图点
        PointF oldS = currentPoint;
        // Converts an endpoint-form elliptical arc to centre form and draws it as cubic segments.
        // oldS is the start, newS is the end, and angel is the x-axis rotation in degrees, turned
        // into radians by theta.
        if (reset)
        {
            currentPoint = new PointF(x, y);
        }
        else
        {
            currentPoint.X += x;
            currentPoint.Y += y;
        }
        PointF newS = currentPoint;
        // When either radius is zero the arc is drawn as a straight line.
        if (newRadiusY == 0.0 || newRadiusX == 0.0)
        {
            LineTo(newS.X, newS.Y, true);
            return;
        }

        double Newendtheta, arcRadThetaA;
        // (ex, tt) is half the start-minus-end vector rotated by minus the x-axis rotation. That
        // is the start point in a frame centred on the chord midpoint and lined up with the
        // ellipse axes.
        double v1 = Math.Sin(angel * theta);
        double v0 = Math.Cos(angel * theta);
        double ex = v0 * (oldS.X - newS.X) / 2 + v1 * (oldS.Y - newS.Y) / 2;
        double tt = (-v1) * (oldS.X - newS.X) / 2 + v0 * (oldS.Y - newS.Y) / 2;
        // su is rx²ry² − rx²tt² − ry²ex². It is negative exactly when the radii are too small for
        // the ellipse to reach both points.
        double su = newRadiusX * newRadiusX * newRadiusY * newRadiusY - newRadiusX * newRadiusX * tt * tt -
        newRadiusY * newRadiusY * ex * ex;

        if (su < 0)
        {
            // The radii grow by the square root of ex²/rx² + tt²/ry², just enough to fit, and the
            // centre is then the chord midpoint. For example, rx = ry = 1 from (0, 0) to (4, 0)
            // gives ex = −2, su = −3 and ratio = 2, so both radii become 2.
            double ratio = Math.Sqrt(1 - su / (newRadiusX * newRadiusX * newRadiusY * newRadiusY));
            newRadiusX *= (float)ratio;
            newRadiusY *= (float)ratio;
            Newendtheta = 0;
            arcRadThetaA = 0;
        }
        else
        {
            // The sign picks one of the two possible centres: −1 when the large-arc and sweep
            // flags are equal, +1 otherwise. Newendtheta and arcRadThetaA are that centre in the
            // rotated frame.
            double antiTurnFlag = (((isBigArc && isIncreasing) || (!isBigArc && !isIncreasing)) ? -1 : 1) * Math.Sqrt(su / (newRadiusX * newRadiusX * tt * tt + newRadiusY * newRadiusY * ex * ex));
            Newendtheta = antiTurnFlag * newRadiusX * tt / newRadiusY;
            arcRadThetaA = -antiTurnFlag * newRadiusY * ex / newRadiusX;
        }
        // The centre is rotated back and moved to the chord midpoint to give real coordinates.
        float xcPrimePoint = (float)(v0 * Newendtheta - v1 * arcRadThetaA + (oldS.X + newS.X) / 2);
        float ycPrimePoint = (float)(v1 * Newendtheta + v0 * arcRadThetaA + (oldS.Y + newS.Y) / 2);
        // langle is the start angle on the unit circle once the radii are divided out. detangle is
        // the sweep from start to end, at first between 0 and 2π.
        float langle = this.AngleBetween(1, 0, (float)((ex - Newendtheta) / newRadiusX), (float)((tt - arcRadThetaA) / newRadiusY));          //起始角
        float detangle = this.AngleBetween((float)((ex - Newendtheta) / newRadiusX), (float)((tt - arcRadThetaA) / newRadiusY), (float)((-ex - Newendtheta) / newRadiusX), (float)((-tt - arcRadThetaA) / newRadiusY)); //圆弧扫过的角度
        // With the sweep flag clear the arc turns the other way, so a positive sweep becomes
        // negative by subtracting 2π.
        if (!isIncreasing && detangle > 0)
            detangle -= (float)(Math.PI * 2);
        else if (isIncreasing && detangle < 0)
            detangle += (float)(Math.PI * 2);
        // Each segment covers at most a quarter turn, so a sweep of 3π/2 gives 3 segments of π/2.
        // A zero sweep gives no segments, so nothing is added.
        int num = (int)Math.Ceiling(Math.Abs(detangle / (Math.PI * 0.5)));
        float oneTheta = detangle / num;//每段圆弧的角度
        // This equals 4/3·tan(oneTheta/4), the usual control length for drawing an arc as one
        // cubic. For a quarter turn it is about 0.5523.
        float bcpAngle = 8.0f / 3 * (float)(Math.Sin(oneTheta / 4.0f) * Math.Sin(oneTheta / 4.0f) / Math.Sin(oneTheta / 2)); //贝塞尔控制点的长度系数
        float a1x = oldS.X, a1y = oldS.Y;
        for (int i = 0; i < num; i++)
        {
            float angle = (float)Math.Cos(langle);
            float angle1 = (float)Math.Sin(langle);
            double angle2 = langle + oneTheta;
            var cosLt = (float)Math.Cos(angle2);
            var sinLt = (float)Math.Sin(angle2);
            // The segment end is the point at angle langle + oneTheta on the rotated, scaled
            // ellipse.
            float tempX = (float)(v0 * newRadiusX * cosLt - v1 * newRadiusY * sinLt + xcPrimePoint);
            float tempY = (float)(v1 * newRadiusX * cosLt + v0 * newRadiusY * sinLt + ycPrimePoint);
            // The first control is the segment start plus bcpAngle times the ellipse tangent
            // there, and the second is the end minus it. The sign of oneTheta sets the direction.
            float negBcpx = (float)(bcpAngle * (-v0 * newRadiusX * angle1 - v1 * newRadiusY * angle));
            float negBcpy = (float)(bcpAngle * (-v1 * newRadiusX * angle1 + v0 * newRadiusY * angle));
            float posBcpx = (float)(bcpAngle * (v0 * newRadiusX * sinLt + v1 * newRadiusY * cosLt));
            float posBcpy = (float)(bcpAngle * (v1 * newRadiusX * sinLt - v0 * newRadiusY * cosLt));
            var newtempX = (float)a1x + negBcpx;
            var newtempy = a1y + negBcpy;
            var c1X = tempX + posBcpx;
            var c1Y = (tempY + posBcpy);
            // Add cureve a1->b1
            CubicTo(newtempX, (float)newtempy, (float)c1X, (float)c1Y, tempX, (float)tempY, reset);

            // The next segment starts where this one ended, and the last end lands on the arc end
            // point up to rounding.
            langle += oneTheta;
            a1x = (float)tempX;
            a1y = (float)tempY;
        }
    }
    // 求两条向量(ux,uy)和(vx,vy)的夹角，逆时针为正，结果在 0 到 2π 之间
    private float AngleBetween(float ux, float uy, float vx, float vy)
    {
        // For example, u = (1, 0) and v = (0, −1) give atan2 values of 0 and −π/2, so the result
        // is 2π − π/2 = 3π/2.
        float startAngle = (float)Math.Atan2(uy, ux);
        float endAngle = (float)Math.Atan2(vy, vx);

        if (endAngle >= startAngle)
            return (endAngle - startAngle);

        return ((float)Math.PI * 2 - (startAngle - endAngle));


    }
    /// <summary>
    /// Adds one cubic Bézier segment from currentPoint, with controls S and E, to end F, which
    /// becomes the new current point. With reset false, all three points are offsets from the old
    /// current point.
    /// </summary>
    private void CubicTo(float pointSx, float pointSy, float pointEx, float pointEy, float pointFx, float pointFy, bool reset)
    {
        PointF pointS;
        PointF pointE;
        if (reset)
        {
            pointS = new PointF(pointSx, pointSy);
            pointE = new PointF(pointEx, pointEy);
            currentPoint = new PointF(pointFx, pointFy);
        }
        else
        {
            pointS = new PointF(currentPoint.X + pointSx, currentPoint.Y + pointSy);
            pointE = new PointF(currentPoint.X + pointEx, currentPoint.Y + pointEy);
            currentPoint.X += pointFx;
            currentPoint.Y += pointFy;
        }
        this.path.AddBezierSegment(pointS, pointE, currentPoint);
    }
    private void SmoothCubicTo(float x2, float y2, float x, float y, bool reset)
    {
        this.CubicTo(currentPoint.X, currentPoint.Y, x2, y2, x, y, reset);
    }

    /// <summary>
    /// Passes the quadratic control and the end point to AddCurve as they are, with no conversion
    /// to cubic form.
    /// </summary>
    private void QuadTo(float x, float y, float x2, float y2, bool reset)
    {
        PointF pointS;
        if (reset)
        {
            pointS = new PointF(x, y);
            currentPoint = new PointF(x2, y2);
        }
        else
        {
            pointS = new PointF(currentPoint.X + x, currentPoint.Y + y);
            currentPoint.X += x2;
            currentPoint.Y += y2;
        }
        this.path.AddCurve(pointS, currentPoint);
    }

    private void SmoothQuadTo(float x, float y, bool reset)
    {
        this.QuadTo(currentPoint.X, currentPoint.Y, x, y, reset);
    }

    /// <summary>
    /// Clearing pathStarted makes the next MoveTo add a new start point.
    /// </summary>
    private void ClosePath()
    {
        this.path.CloseShape();
        this.pathStarted = false;
    }
    /// <summary>
    /// 从路径数据中读取一个数值
    /// </summary>
    private float ReadNumber(string dataStr, ref int index)
    {
        // Reads an optional sign, integer digits, an optional fraction and an optional exponent,
        // then skips trailing spaces. It stops at the first character that cannot continue the
        // number, so "1-2" reads as 1 and then −2, and "0.5.5" reads as 0.5 and then .5.
        bool isStart = false;
        int exp, intPart;
        double frac, d;
        d = frac = 0;
        exp = 0;
        intPart = 0;
        double dot = 1;
        int minus = 1;
        int eminus = 1;
        // At the end of the data the result is 0 and the index does not move.
        if (index >= dataStr.Length)
            return 0.0F;
        // + -
        if (dataStr[index] == '+')
        {
            index++;
        }
        else if (dataStr[index] == '-')
        {
            index++;
            minus = -1;
        }

        while (index < dataStr.Length && (dataStr[index] >= '0' && dataStr[index] <= '9'))
            intPart = intPart * 10 + (dataStr[index++] - '0');

        if (index < dataStr.Length && dataStr[index] == '.')
        {
            index++;
            while (index < dataStr.Length && (dataStr[index] >= '0' && dataStr[index] <= '9'))
                frac += (dataStr[index++] - '0') * (dot *= 0.1f);
        }


        if (index < dataStr.Length)
        {
            // e E
            if (dataStr[index] == 'e' || dataStr[index] == 'E')
            {
                index++;
                // sign?
                if (dataStr[index] == '+')
                {
                    index++;
                }
                else if (dataStr[index] == '-')
                {
                    index++;
                    eminus = -1;
                }
                exp = 0;
                while (index < dataStr.Length && (dataStr[index] >= '0' && dataStr[index] <= '9'))
                {
                    exp *= 10;
                    exp += dataStr[index] - '0';
                    index++;
                }
            }
        }

        // white space
        while (index < dataStr.Length && dataStr[index] == ' ')
            index++;

        // For example, "-1.5e2" gives minus = −1, intPart = 1, frac = 0.5 and exp = 2, so the
        // result is −150.
        d = intPart + frac;
        return (float)(minus * d * Math.Pow(10, eminus * exp));
    }
    #endregion
    #region Filed

    /// <summary>
    /// True from a MoveTo that added a start point until the next ClosePath.
    /// </summary>
    private bool pathStarted = false;
    /// <summary>
    /// The helpers' own current point. In the branches ParsePathData takes, it follows the local
    /// currentPointX and currentPointY.
    /// </summary>
    private PointF currentPoint = PointF.Empty;
    /// <summary>
    /// Turns the arc's x-axis rotation from degrees into radians.
    /// </summary>
    internal static readonly double theta = Math.PI / 180.0;
    [FieldFlagAttribute]
    private ShapeGeometry5 path;
    #endregion
}
