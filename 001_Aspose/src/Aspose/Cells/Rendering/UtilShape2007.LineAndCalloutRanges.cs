/*
 * Works out the rectangle that line-like 2007 shapes really cover once line weight, arrowheads and
 * adjustment handles are counted, so drawing can reach past the shape's nominal bounds. The bent
 * connector routine collects corner points, arrowhead tip and base points and extra outline
 * points, then takes their bounding box; GetLineArrowSize supplies the arrowhead sizes it needs.
 * GetLineActualRange2007 and the elbow and curved connector methods instead grow OriginalRect by
 * fixed multiples of line weight or by arrowhead extents taken from GetInternalArrowArea. The
 * callout method flips and rotates the rounded callout outline and measures the bounds of the
 * result. None of the shown methods reads or writes a field; each works from its arguments and
 * helper calls only.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct UtilShape2007
    {				
        /// <summary>
        /// 获取Bent Connector 4的实际宽度（排除后面的外形范围）
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="rectOri"></param>
        /// <returns></returns>
        internal static RectangleF GetLineActualRangeOfBentConnector4(BaseShapeDrawing shape, RectangleF rectOri)
        {
            // The line format is read once here; its begin and end arrowhead styles decide every
            // later branch.
            ShapeLineFormat line = shape.Line;
            // Every point that must fall inside the result goes into ps; the returned rectangle is
            // derived from all of them, so each added point can only widen it.
            ArrayList ps = new ArrayList();
            //判断折线的指向
            if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
            {//左上角向右下角画线
                // Draw types 1 and 4 use the top-left and bottom-right corners; every other value
                // uses bottom-left and top-right. Either pair of opposite corners spans exactly
                // rectOri, so the bounds cover rectOri before any arrow point is added.
                ps.Add(new PointF(rectOri.X, rectOri.Y));
                ps.Add(new PointF(rectOri.Right, rectOri.Bottom));
            }
            else
            {//左下角向右上角画线
                ps.Add(new PointF(rectOri.X, rectOri.Bottom));
                ps.Add(new PointF(rectOri.Right, rectOri.Y));
            }
            
            PointF[] allPoints;
            RectangleF actualRect;
            // With no visible line no arrow points are added, and the result is rectOri shifted by
            // 2 on X and Y.
            if (!line.IsNoLine)
            {
                // Weight is passed as the width argument to GetArrowTopPoint when an end has no
                // arrowhead.
                float lineWeight = (float)line.Weight;
                //获取开始箭头的外形长宽
                SizeF size = GetLineArrowSize(line, true);
                float arrowWidth = size.Width;
                float arrowHeight = size.Height;

                //箭头的长度占用的高度和宽度
                double lengthOfLine = Math.Sqrt(Math.Pow(rectOri.Width, 2) + Math.Pow(rectOri.Height, 2));
                // lengthOfLine is the diagonal of rectOri; for a 30 by 40 rectangle it is 50.
                double arrowHeightWidth = 0;
                double arrowHeightHeight = 0;

                // Only stealth and open heads project the arrow length onto the two axes; every
                // other style leaves both projections at 0, so the base point stays on the start
                // corner.
                switch (line.BeginheadStyle)
                {
                    case ArrowheadStyleType.ArrowStealth:
                    case ArrowheadStyleType.ArrowOpen:
                        // Example: 30 by 40 rectangle and arrowHeight 10 give arrowHeightWidth
                        // 30*10/50 = 6 and arrowHeightHeight 40*10/50 = 8.
                        arrowHeightWidth = rectOri.Width * arrowHeight / lengthOfLine;
                        arrowHeightHeight = rectOri.Height * arrowHeight / lengthOfLine;
                        break;
                }

                //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                double xOfXingTou;
                // The base point moves from the start corner toward the end corner: X from the
                // left edge for draw types 1 and 2, from the right edge otherwise. With X = 0 and
                // type 1, the example above gives 6.
                if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                {
                    xOfXingTou = rectOri.X + arrowHeightWidth;
                }
                else
                {
                    xOfXingTou = rectOri.Right - arrowHeightWidth;
                }

                //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                double yOfXingTou;
                // Y is measured from the top edge for types 1 and 4 and from the bottom otherwise,
                // matching which corner the begin switch uses; the example gives Y + 8.
                if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                {
                    yOfXingTou = rectOri.Y + arrowHeightHeight;
                }
                else
                {
                    yOfXingTou = rectOri.Bottom - arrowHeightHeight;
                }

                //开始箭头所在的矩形
                double xBegin, yBegin, xEnd, yEnd;
                //默认是左上角指向右下角的线
                switch (shape.LineDrawType)
                {
                    // Begin is the corner the line starts from and End the opposite one: type 1
                    // runs top-left to bottom-right, 2 bottom-left to top-right, 3 bottom-right to
                    // top-left, 4 top-right to bottom-left; any other value falls back to type 1.
                    case 1:
                        xBegin = rectOri.X;
                        yBegin = rectOri.Y;
                        xEnd = rectOri.Right;
                        yEnd = rectOri.Bottom;
                        break;
                    case 2:
                        xBegin = rectOri.X;
                        yBegin = rectOri.Bottom;
                        xEnd = rectOri.Right;
                        yEnd = rectOri.Y;
                        break;
                    case 3:
                        xBegin = rectOri.Right;
                        yBegin = rectOri.Bottom;
                        xEnd = rectOri.X;
                        yEnd = rectOri.Y;
                        break;
                    case 4:
                        xBegin = rectOri.Right;
                        yBegin = rectOri.Y;
                        xEnd = rectOri.X;
                        yEnd = rectOri.Bottom;
                        break;
                    default:
                        xBegin = rectOri.X;
                        yBegin = rectOri.Y;
                        xEnd = rectOri.Right;
                        yEnd = rectOri.Bottom;
                        break;
                }

                // For shapes IsConnectorLines accepts, the begin side is laid along the top edge:
                // tip at the top-left corner, base arrowHeight to the right, end at the top-right,
                // replacing whatever the draw type chose above.
                if (IsConnectorLines(shape))
                {
                    //如果是线的，一开始就不用考虑箭头长度的变化
                    xBegin = rectOri.X;
                    yBegin = rectOri.Y;
                    xOfXingTou = rectOri.X + arrowHeight;
                    yOfXingTou = rectOri.Y;
                    xEnd = rectOri.Right;
                    yEnd = rectOri.Y;
                }

                // beginWidth is the head's width across the line, taken from GetLineArrowSize.
                double beginWidth = arrowWidth;
                PointF[] beginArrowPoints;
                // Without a begin head the start corner is passed as both tip and base, with
                // lineWeight as width and 0 as length.
                if (line.BeginheadStyle == ArrowheadStyleType.None)
                {
                    beginArrowPoints = GetArrowTopPoint(xBegin, yBegin, xBegin, yBegin, lineWeight,
                        xEnd, yEnd, 0);
                }
                else
                {
                    beginArrowPoints = GetArrowTopPoint(xBegin, yBegin, xOfXingTou, yOfXingTou, beginWidth,
                        xEnd, yEnd, arrowHeight);
                }

                // Whatever points GetArrowTopPoint returns join the bounding set.
                ps.AddRange(beginArrowPoints);

                //添加开始菱形箭头的座标进去
                if (line.BeginheadStyle == ArrowheadStyleType.ArrowDiamond)
                {
                    // Diamond heads add one point half the arrow length past the start corner,
                    // outside rectOri along the diagonal. Example: arrowHeight 10, 30 by 40
                    // rectangle gives rong 5 and offsets 3 and 4; type 1 at (0,0) adds (-3,-4).
                    float rong = arrowHeight / 2f;

                    //箭头长度占用的高度和宽度
                    arrowHeightWidth = rectOri.Width * rong / lengthOfLine;
                    arrowHeightHeight = rectOri.Height * rong / lengthOfLine;

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double xOfXT;
                    // Signs are the reverse of the base point: types 1 and 2 step left of X, the
                    // others right of Right.
                    if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                    {
                        xOfXT = rectOri.X - arrowHeightWidth;
                    }
                    else
                    {
                        xOfXT = rectOri.Right + arrowHeightWidth;
                    }

                    double yOfXT;
                    // Types 1 and 4 step above Y, the others below Bottom.
                    if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                    {
                        yOfXT = rectOri.Y - arrowHeightHeight;
                    }
                    else
                    {
                        yOfXT = rectOri.Bottom + arrowHeightHeight;
                    }

                    ps.Add(new PointF((float)xOfXT, (float)yOfXT));
                }
                else if (line.BeginheadStyle == ArrowheadStyleType.ArrowOval)
                {
                    // Oval begin heads add the same single outward point as diamonds, half the
                    // arrow length past the start corner.
                    float rong = arrowHeight / 2f;

                    //箭头长度占用的高度和宽度
                    arrowHeightWidth = rectOri.Width * rong / lengthOfLine;
                    arrowHeightHeight = rectOri.Height * rong / lengthOfLine;

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double xOfXT;
                    if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                    {
                        xOfXT = rectOri.X - arrowHeightWidth;
                    }
                    else
                    {
                        xOfXT = rectOri.Right + arrowHeightWidth;
                    }

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double yOfXT;
                    if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                    {
                        yOfXT = rectOri.Y - arrowHeightHeight;
                    }
                    else
                    {
                        yOfXT = rectOri.Bottom + arrowHeightHeight;
                    }

                    ps.Add(new PointF((float)xOfXT, (float)yOfXT));
                }

                // 取得箭头的像素长宽
                size = GetLineArrowSize(line, false);
                arrowWidth = size.Width;
                arrowHeight = size.Height;

                //箭头的长度占用的高度和宽度
                lengthOfLine = Math.Sqrt(Math.Pow(rectOri.Width, 2) + Math.Pow(rectOri.Height, 2));
                // The end-side projections follow the begin rule: nonzero only for stealth and
                // open end heads, scaled by the end arrow's length.
                double xingtouhowwidth = 0;
                double xingtouhow = 0;
                switch (line.EndheadStyle)
                {
                    case ArrowheadStyleType.ArrowStealth:
                    case ArrowheadStyleType.ArrowOpen:
                        xingtouhowwidth = rectOri.Width * arrowHeight / lengthOfLine;
                        xingtouhow = rectOri.Height * arrowHeight / lengthOfLine;
                        break;
                }

                //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                double xingtouhx;

                // The end base point is measured from the end corner back toward the start: X from
                // the left edge for types 3 and 4, from the right otherwise.
                if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
                {
                    xingtouhx = rectOri.X + xingtouhowwidth;
                }
                else
                {
                    xingtouhx = rectOri.Right - xingtouhowwidth;
                }

                //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                double xingtouhy;
                // Y from the top edge for types 3 and 2, from the bottom otherwise.
                if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
                {
                    xingtouhy = rectOri.Y + xingtouhow;
                }
                else
                {
                    xingtouhy = rectOri.Bottom - xingtouhow;
                }

                //结束箭头所在的矩形
                double xend, yend, xhou, yhou;
                // xend and yend are the corner the line ends at, xhou and yhou the corner it
                // starts from, mirroring the begin switch; any other draw type puts the end at the
                // top-left.
                switch (shape.LineDrawType)
                {
                    case 3:
                        xend = rectOri.X;
                        yend = rectOri.Y;
                        xhou = rectOri.Right;
                        yhou = rectOri.Bottom;
                        break;
                    case 4:
                        xend = rectOri.X;
                        yend = rectOri.Bottom;
                        xhou = rectOri.Right;
                        yhou = rectOri.Y;
                        break;
                    case 1:
                        xend = rectOri.Right;
                        yend = rectOri.Bottom;
                        xhou = rectOri.X;
                        yhou = rectOri.Y;
                        break;
                    case 2:
                        xend = rectOri.Right;
                        yend = rectOri.Y;
                        yhou = rectOri.Bottom;
                        xhou = rectOri.X;
                        break;
                    default:
                        xend = rectOri.X;
                        yend = rectOri.Y;
                        xhou = rectOri.Right;
                        yhou = rectOri.Bottom;
                        break;
                }

                // For connector lines the end placement depends on the first adjust value; without
                // Geometry n stays 0 and the second branch is taken.
                if (IsConnectorLines(shape))
                {
                    long n = 0;

                    if (shape.Geometry != null)
                    {
                        n = Convert.ToInt64(shape.Geometry.AdjustValues[0]);
                    }

                    // Holds when n lies between 99800 and 100200 inclusive; the tip is then the
                    // top-right corner and the base sits arrowHeight above the bottom-right
                    // corner.
                    if (99800 <= n && !(n > 100200))
                    {
                        xend = rectOri.Right;
                        yend = rectOri.Y;
                        xingtouhx = rectOri.Right;
                        xingtouhy = rectOri.Bottom - arrowHeight;
                        xhou = rectOri.Right;
                        yhou = rectOri.Bottom;
                    }
                    else
                    {
                        // Otherwise the tip is the bottom-left corner and the base sits
                        // arrowHeight left of the bottom-right corner.
                        xend = rectOri.X;
                        yend = rectOri.Bottom;
                        xingtouhx = rectOri.Right - arrowHeight;
                        xingtouhy = rectOri.Bottom;
                        xhou = rectOri.Right;
                        yhou = rectOri.Bottom;
                    }
                }

                double endWidth;
                endWidth = arrowWidth;
                PointF[] endArrowPoints;
                // Same zero-length call as the begin side when the end has no head: tip and base
                // both at the end corner, lineWeight as width.
                if (line.EndheadStyle == ArrowheadStyleType.None)
                {
                    endArrowPoints = GetArrowTopPoint(xend, yend, xend, yend, lineWeight,
                        xhou, yhou, 0);
                }
                else
                {
                    endArrowPoints = GetArrowTopPoint(xend, yend, xingtouhx, xingtouhy, endWidth,
                        xhou, yhou, arrowHeight);
                }

                ps.AddRange(endArrowPoints);

                //向执行的ALLPOINT中添加选择菱形点的坐标
                if (line.EndheadStyle == ArrowheadStyleType.ArrowDiamond)
                {
                    // Diamond end heads add one point half the end arrow length past the end
                    // corner; X steps left of X for types 3 and 4 and right of Right otherwise.
                    float rong = arrowHeight / 2f;

                    //箭头长度占用的高度和宽度
                    xingtouhowwidth = rectOri.Width * rong / lengthOfLine;
                    xingtouhow = rectOri.Height * rong / lengthOfLine;

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double xOfXT;

                    if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
                    {
                        xOfXT = rectOri.X - xingtouhowwidth;
                    }
                    else
                    {
                        xOfXT = rectOri.Right + xingtouhowwidth;
                    }

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double yOfXT;
                    // Types 3 and 2 step above Y, the others below Bottom, mirroring the begin
                    // rule with start and end swapped.
                    if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
                    {
                        yOfXT = rectOri.Y - xingtouhow;
                    }
                    else
                    {
                        yOfXT = rectOri.Bottom + xingtouhow;
                    }

                    ps.Add(new PointF((float)xOfXT, (float)yOfXT));
                }
                else if (line.EndheadStyle == ArrowheadStyleType.ArrowOval)
                {
                    // Oval end heads add the outward point plus four points around the tip.
                    // Example: arrowHeight 6, arrowWidth 4, tip at (100,50) adds (97,50),
                    // (103,50), (100,48) and (100,52).
                    float rong = arrowHeight / 2f;

                    //箭头长度占用的高度和宽度
                    xingtouhowwidth = rectOri.Width * rong / lengthOfLine;
                    xingtouhow = rectOri.Height * rong / lengthOfLine;

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double xOfXT;

                    if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
                    {
                        xOfXT = rectOri.X - xingtouhowwidth;
                    }
                    else
                    {
                        xOfXT = rectOri.Right + xingtouhowwidth;
                    }

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double yOfXT;
                    if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
                    {
                        yOfXT = rectOri.Y - xingtouhow;
                    }
                    else
                    {
                        yOfXT = rectOri.Bottom + xingtouhow;
                    }

                    // The four points that follow use the end tip itself rather than the outward
                    // point.
                    ps.Add(new PointF((float)xOfXT, (float)yOfXT));

                    //左
                    ps.Add(new PointF((float)(xend - arrowHeight / 2f), (float)yend));

                    //右
                    ps.Add(new PointF((float)(xend + arrowHeight / 2f), (float)yend));

                    //上
                    ps.Add(new PointF((float)xend, (float)(yend - arrowWidth / 2f)));

                    //下
                    ps.Add(new PointF((float)xend, (float)(yend + arrowWidth / 2f)));
                }
                else if (line.EndheadStyle == ArrowheadStyleType.Arrow)
                {
                    // Plain Arrow end heads add the same outward point and four-point cross as
                    // ovals; on the begin side Arrow adds nothing beyond the GetArrowTopPoint
                    // output.
                    float rong = arrowHeight / 2f;

                    //箭头长度占用的高度和宽度
                    xingtouhowwidth = rectOri.Width * rong / lengthOfLine;
                    xingtouhow = rectOri.Height * rong / lengthOfLine;

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double xOfXT;

                    if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
                    {
                        xOfXT = rectOri.X - xingtouhowwidth;
                    }
                    else
                    {
                        xOfXT = rectOri.Right + xingtouhowwidth;
                    }

                    //和箭头底部相交，但是是折角连接符，同时指向左上角的点的X,Y
                    double yOfXT;
                    if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
                    {
                        yOfXT = rectOri.Y - xingtouhow;
                    }
                    else
                    {
                        yOfXT = rectOri.Bottom + xingtouhow;
                    }

                    ps.Add(new PointF((float)xOfXT, (float)yOfXT));

                    //左
                    ps.Add(new PointF((float)(xend - arrowHeight / 2f), (float)yend));

                    //右
                    ps.Add(new PointF((float)(xend + arrowHeight / 2f), (float)yend));

                    //上
                    ps.Add(new PointF((float)xend, (float)(yend - arrowWidth / 2f)));

                    //下
                    ps.Add(new PointF((float)xend, (float)(yend + arrowWidth / 2f)));
                }
            }

            // The collected points become an array, and GetRectFromPoints derives the rectangle
            // from them.
            allPoints = ArrayListToArray(ps);
            actualRect = GetRectFromPoints(allPoints);
            //修正pdf矩形为可以绘制bentconnector4
            actualRect.X += 2;
            actualRect.Y += 2;

            return actualRect;
        }

        /// <summary>
        /// 取得线条箭头的宽/长
        /// </summary>
        /// <param name="line"></param>
        /// <param name="isBeginArrow"></param>
        /// <returns></returns>
        internal static SizeF GetLineArrowSize(ShapeLineFormat line, bool isBeginArrow)
        {
            // These starting values are always replaced by one of the two branches below.
            ArrowheadWidthType width = ArrowheadWidthType.Medium;
            ArrowheadLengthType height = ArrowheadLengthType.Medium;
            ArrowheadStyleType style = ArrowheadStyleType.None;

            if (isBeginArrow)
            {
                style = line.BeginheadStyle;
                width = line.BeginheadWidth;
                height = line.BeginheadLength;
            }
            else
            {
                style = line.EndheadStyle;
                width = line.EndheadWidth;
                height = line.EndheadLength;
            }

            // Weight scales every size in the heavier-line branch.
            float weight = (float)line.Weight;
            float sw = 0;
            float sh = 0;

            // Heads on lines of weight 1 or less take their size from GetInternalArrowAreaNew;
            // heavier lines, and any end with no head, scale by weight instead.
            if (style != ArrowheadStyleType.None && weight <= 1)
            {
                GetInternalArrowAreaNew(style, width, height, line, ref sw, ref sh);
            }
            else
            {
                // Length types map to 3, 4 or 6 times the weight; a value other than these three
                // leaves sh at 0.
                switch (height)
                {
                    case ArrowheadLengthType.Medium:
                        sh = 4f * weight;
                        break;
                    case ArrowheadLengthType.Narrow:
                        sh = 3f * weight;
                        break;
                    case ArrowheadLengthType.Wide:
                        sh = 6f * weight;
                        break;
                }
                // 获取宽度
                switch (width)
                {
                    // Width types map to 2.5, 4 or 6 times the weight; any other value leaves sw
                    // at 0. Example: weight 2, Long width and Medium length give sw 12 and sh 8.
                    case ArrowheadWidthType.Medium:
                        sw = 4f * weight;
                        break;
                    case ArrowheadWidthType.Short:
                        sw = 2.5f * weight;
                        break;
                    case ArrowheadWidthType.Long:
                        sw = 6f * weight;
                        break;
                }

                //以下样式各增加2点
                if (style == ArrowheadStyleType.ArrowOpen)
                {
                    // Open heads grow by 2*weight on both axes; the example above with ArrowOpen
                    // becomes 16 by 12.
                    sw += 2 * weight;
                    sh += 2 * weight;
                }
            }
            // Width is the size across the line and Height the size along it.
            return new SizeF(sw, sh);
        }

        /// <summary>
        /// GetLineActualRange前的准备工作
        /// </summary>
        internal static RectangleF GetLineActualRange2007(ShapeShape2007 shape)
        {
            // rect starts empty, and every style case assigns it only when weight is 1 or less, so
            // heavier lines return a zero-size rectangle at (0,0).
            RectangleF rect = new RectangleF();
            bool isBeginArrow = false;
            bool isEndArrow = false;
            ArrowheadStyleType type = ArrowheadStyleType.None;
            //判断是否有箭头，有的话需要重新计算rect
            if (shape.Line.BeginheadStyle != ArrowheadStyleType.None)
            {
                // When both ends have heads the end style overwrites the begin style, so sizing
                // follows the end head; the two flags still record each end for the one-head or
                // two-head padding.
                type = shape.Line.BeginheadStyle;
                isBeginArrow = true;
            }

            if (shape.Line.EndheadStyle != ArrowheadStyleType.None)
            {
                type = shape.Line.EndheadStyle;
                isEndArrow = true;
            }

            // Within each case a line at most weight high counts as horizontal, one at most weight
            // wide as vertical, and anything else is sized by comparing shape.Width with
            // shape.Height; sizes always come from OriginalRect and position from shape.X and
            // shape.Y.
            switch (type)
            {
                case ArrowheadStyleType.Arrow:
                    if (shape.Line.Weight <= 1f)
                    {
                        // Example: weight 1 and OriginalRect 100 by 0.5 give a rectangle 100 + 0.5
                        // + 1 = 101.5 wide and 9 high.
                        if (shape.OriginalRect.Height <= shape.Line.Weight)
                        {
                            //横线
                            float yy = 9 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1, yy);
                        }
                        else if (shape.OriginalRect.Width <= shape.Line.Weight)
                        {
                            //竖线
                            float xx = 9 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, xx,
                                shape.OriginalRect.Height);
                        }
                        else
                        {
                            // Diagonal Arrow lines pad the shorter side by 4*weight per head: 100
                            // by 40, weight 1, both heads gives 100 by 48; one head gives 100 by
                            // 44.
                            if (shape.Width > shape.Height)
                            {
                                //横向

                                //两个箭头
                                if (isBeginArrow & isEndArrow)
                                {
                                    //如果出现1px的绘制问题，可以考虑增加1px
                                    rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                        shape.OriginalRect.Height + (4) * 2 * shape.Line.Weight);
                                }
                                else
                                {
                                    //一个箭头
                                    rect = new RectangleF(shape.X, shape.Y,
                                        shape.OriginalRect.Width,
                                        shape.OriginalRect.Height + (4) * 1 * shape.Line.Weight);
                                }
                            }
                            else if (shape.Width < shape.Height)
                            {
                                //纵向

                                //两个箭头
                                if (isBeginArrow & isEndArrow)
                                {
                                    rect = new RectangleF(shape.X, shape.Y,
                                        shape.OriginalRect.Width + (4) * 2 * shape.Line.Weight,
                                        shape.OriginalRect.Height);
                                }
                                else
                                {
                                    //一个箭头
                                    rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + (4) * 1 * shape.Line.Weight,
                                          shape.OriginalRect.Height);
                                }
                            }
                            else
                            {
                                // Equal Width and Height leave OriginalRect's size unchanged.
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                           shape.OriginalRect.Height);
                            }
                        }
                    }
                    break;
                case ArrowheadStyleType.ArrowDiamond:
                    if (shape.Line.Weight <= 1f)
                    {
                        // Diamond lines: horizontal ones become 12*weight high and grow by
                        // 5*weight per head along their length.
                        if (shape.OriginalRect.Height <= shape.Line.Weight)
                        {
                            //横线
                            float yy = 12 * shape.Line.Weight;
                            if (isBeginArrow & isEndArrow)
                                rect = new RectangleF(shape.X, shape.Y,
                                    shape.OriginalRect.Width + (shape.Line.Weight * 5) * 2, yy);
                            else
                                rect = new RectangleF(shape.X, shape.Y,
                                    shape.OriginalRect.Width + (shape.Line.Weight * 5), yy);
                        }
                        else if (shape.OriginalRect.Width <= shape.Line.Weight)
                        {
                            //竖线
                            float xx = 12 * shape.Line.Weight;
                            // Vertical diamond lines become 12*weight wide and grow by 5*weight
                            // per head along their height.
                            if (isBeginArrow & isEndArrow)
                                rect = new RectangleF(shape.X, shape.Y, xx,
                                    shape.OriginalRect.Height + 5 * shape.Line.Weight * 2);
                            else
                                rect = new RectangleF(shape.X, shape.Y, xx,
                                    shape.OriginalRect.Height + 5 * shape.Line.Weight);
                        }
                        else
                        {
                            // Diagonal diamond lines pad both sides by 8*weight whatever the head
                            // count; weight 1 turns 100 by 40 into 108 by 48.
                            rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2 * (4 * shape.Line.Weight),
                                shape.OriginalRect.Height + 2 * (4 * shape.Line.Weight));
                        }
                    }
                    break;
                case ArrowheadStyleType.ArrowOpen:
                    if (shape.Line.Weight <= 1f)
                    {
                        if (shape.OriginalRect.Height <= shape.Line.Weight)
                        {
                            //横线
                            float yy = 12 * shape.Line.Weight;

                            // Open heads on horizontal lines use a 12*weight band and the same
                            // half-weight-plus-1 length padding as Arrow.
                            rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1, yy);
                        }
                        else if (shape.OriginalRect.Width <= shape.Line.Weight)
                        {
                            //竖线
                            float xx = 12 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, xx,
                                shape.OriginalRect.Height + shape.Line.Weight / 2f + 1);
                        }
                        else
                        {
                            if (shape.Width > shape.Height)
                            {
                                // Wide diagonal open lines grow by a fixed 10 in width and by 2 +
                                // 8*weight in height; tall ones grow by 8*weight in width only.
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 10,
                                            shape.OriginalRect.Height + 2 + 2 * (4 * shape.Line.Weight));
                            }
                            else if (shape.Width < shape.Height)
                            {
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2 * (4 * shape.Line.Weight),
                                    shape.OriginalRect.Height);
                            }
                            else
                            {
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                           shape.OriginalRect.Height);
                            }
                        }
                    }
                    break;
                case ArrowheadStyleType.ArrowOval:
                    if (shape.Line.Weight <= 1f)
                    {
                        // Oval sizing matches diamond for horizontal and vertical lines.
                        if (shape.OriginalRect.Height <= shape.Line.Weight)
                        {
                            //横线
                            float yy = 12 * shape.Line.Weight;
                            if (isBeginArrow & isEndArrow)
                                rect = new RectangleF(shape.X, shape.Y,
                                    shape.OriginalRect.Width + (shape.Line.Weight * 5) * 2, yy);
                            else
                                rect = new RectangleF(shape.X, shape.Y,
                                    shape.OriginalRect.Width + (shape.Line.Weight * 5), yy);
                        }
                        else if (shape.OriginalRect.Width <= shape.Line.Weight)
                        {
                            //竖线
                            float xx = 12 * shape.Line.Weight;
                            if (isBeginArrow & isEndArrow)
                                rect = new RectangleF(shape.X, shape.Y, xx,
                                    shape.OriginalRect.Height + 5 * shape.Line.Weight * 2);
                            else
                                rect = new RectangleF(shape.X, shape.Y, xx,
                                    shape.OriginalRect.Height + 5 * shape.Line.Weight);
                        }
                        else
                        {
                            // Diagonal oval lines pad both sides by 10*weight; weight 1 turns 100
                            // by 40 into 110 by 50.
                            rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2 * (5 * shape.Line.Weight),
                                shape.OriginalRect.Height + 2 * (5 * shape.Line.Weight));
                        }
                    }
                    break;
                case ArrowheadStyleType.ArrowStealth:
                    if (shape.Line.Weight <= 1f)
                    {
                        // Stealth matches Arrow for thin lines: a 9*weight band, with the vertical
                        // case keeping the height unchanged.
                        if (shape.OriginalRect.Height <= shape.Line.Weight)
                        {
                            //横线
                            float yy = 9 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1, yy);
                        }
                        else if (shape.OriginalRect.Width <= shape.Line.Weight)
                        {
                            //竖线
                            float xx = 9 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, xx, shape.OriginalRect.Height);
                        }
                        else
                        {
                            // Diagonal stealth lines pad the shorter side by 8*weight whatever the
                            // head count.
                            if (shape.Width > shape.Height)
                            {
                                //横向
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                            shape.OriginalRect.Height + 2 * (4 * shape.Line.Weight));
                            }
                            else if (shape.Width < shape.Height)
                            {
                                //纵向
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2 * (4 * shape.Line.Weight),
                                    shape.OriginalRect.Height);
                            }
                            else
                            {
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                           shape.OriginalRect.Height);
                            }
                        }
                    }
                    break;
                default:
                    // The default covers lines with no heads and any unlisted style; thin
                    // horizontal and vertical lines get a 2*weight band.
                    if (shape.Line.Weight <= 1f)
                    {
                        if (shape.OriginalRect.Height <= shape.Line.Weight)
                        {
                            //横线
                            float yy = 2 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1, yy);
                        }
                        else if (shape.OriginalRect.Width <= shape.Line.Weight)
                        {
                            //竖线
                            float xx = 2 * shape.Line.Weight;

                            rect = new RectangleF(shape.X, shape.Y, xx, shape.OriginalRect.Height);
                        }
                        else
                        {
                            if (shape.Width > shape.Height)
                            {
                                // Diagonal lines pad the shorter side by 8*weight with two heads
                                // and by 4*weight otherwise, so even a line with no heads gains
                                // 4*weight: weight 1 turns 100 by 40 into 100 by 44.
                                if (isBeginArrow && isEndArrow)
                                {
                                    //横向
                                    //如果出现1px的绘制问题，可以考虑增加1px
                                    rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                        shape.OriginalRect.Height + 2 * (4 * shape.Line.Weight));
                                }
                                else
                                {
                                    //横向
                                    rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height + (4 * shape.Line.Weight));
                                }
                            }
                            else if (shape.Width < shape.Height)
                            {
                                //纵向
                                if (isBeginArrow && isEndArrow)
                                {
                                    rect = new RectangleF(shape.X, shape.Y,
                                        shape.OriginalRect.Width + 2 * (4 * shape.Line.Weight),
                                        shape.OriginalRect.Height);
                                }
                                else
                                {
                                    rect = new RectangleF(shape.X, shape.Y,
                                        shape.OriginalRect.Width + (4 * shape.Line.Weight),
                                        shape.OriginalRect.Height);
                                }
                            }
                            else
                            {
                                rect = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width,
                                           shape.OriginalRect.Height);
                            }
                        }
                    }
                    break;
            }
            // The caller receives either the padded rectangle or, for weights above 1, the empty
            // one.
            return rect;
        }

        /// <summary>
        /// 获取Elbow Connector的实际范围
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        internal static RectangleF GetElbowConnector2007(ShapeShape2007 shape)
        {
            // The head extents stay 0 for an end without a head.
            float headStartHeight = 0;
            float headStartWidth = 0;
            float headEndHeight = 0;

            float offset = 0;
            float shapeWidth = 0;
            float shapeHeight = 0;
            //获取控制节点的坐标
            if (shape.Geometry != null)
            {
                // offset is the handle position relative to the middle, scaled by the larger side:
                // width 200, height 50, adjust 75000 gives 200*25000/100000 = 50; adjust 50000
                // gives 0. Without Geometry the offset is 0.
                offset = (shape.Width > shape.Height ? shape.Width : shape.Height) *
                    (Convert.ToSingle(shape.Geometry.AdjustValues[0]) - 50000f) / 100000f;
            }
            else
            {
                offset = 0;
            }

            if (shape.Line.BeginheadStyle != ArrowheadStyleType.None)
            {
                // The begin head sets headStartWidth and headStartHeight through
                // GetInternalArrowArea.
                GetInternalArrowArea(shape.Line.BeginheadStyle, shape.Line.BeginheadWidth,
                    shape.Line.BeginheadLength, shape.Line, ref headStartWidth, ref headStartHeight);
            }

            if (shape.Line.EndheadStyle != ArrowheadStyleType.None)
            {
                // The end head writes its width into headStartWidth as well; only its length goes
                // to its own variable, headEndHeight.
                GetInternalArrowArea(shape.Line.EndheadStyle, shape.Line.EndheadWidth,
                    shape.Line.EndheadLength, shape.Line, ref headStartWidth, ref headEndHeight);
            }

            // At the end shapeHeight is added to the width and shapeWidth to the height, so for
            // wide shapes the head lengths pad the height and the handle overshoot pads the width.
            if (shape.Width > shape.Height)
            {
                float lineWeight = shape.Line.Weight;
                // When the shape is lower than either head, twice the larger head length is used
                // instead of the sum of both. Example: height 3, weight 1, head lengths 4 and 6
                // add 1 + 12 = 13.
                if (shape.Height < headStartHeight || shape.Height < headEndHeight)
                {
                    shapeWidth = shapeWidth + lineWeight + 2 * (headStartHeight > headEndHeight ? headStartHeight : headEndHeight);
                }
                else
                {
                    shapeWidth = shapeWidth + lineWeight + headStartHeight + headEndHeight;
                }

                //如果节点没有超过宽度，则为0，否则为节点的位置
                if (offset > shape.Width / 2 || offset < -(shape.Width / 2))
                {
                    shapeHeight = shapeHeight + Math.Abs(offset) - shape.Width / 2 + lineWeight / 2;
                }
                else
                {
                    shapeHeight = shapeHeight + 0;
                }
            }
            else
            {
                // Tall and square shapes pad the height by weight plus both head lengths, with no
                // doubling for small shapes.
                float lineWeight = shape.Line.Weight;

                shapeHeight = shapeHeight + lineWeight + headStartHeight + headEndHeight;

                // The width grows by how far the handle passes half the height, plus half the
                // weight.
                if (offset > shape.Height / 2 || offset < -(shape.Height / 2))
                {
                    shapeWidth = shapeWidth + Math.Abs(offset) - shape.Height / 2 + lineWeight / 2;
                }
            }
            // The position stays at shape.X and shape.Y; only the size grows.
            RectangleF rect = new RectangleF(shape.X, shape.Y,
                     shape.OriginalRect.Width + shapeHeight, shape.OriginalRect.Height + shapeWidth);

            return rect;

        }

        /// <summary>
        /// 获取Curved Connector的实际长宽
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        internal static RectangleF GetCurvedConnector2007(ShapeShape2007 shape)
        {
            float headStartHeight = 0;
            float headStartWidth = 0;
            float headEndHeight = 0;

            float shapeWidth = 0;
            float shapeHeight = 0;

            // lineWid pads both the head sum and the handle overshoot below.
            float lineWid = shape.Line.Weight;

            float offset;
            //获取控制节点的坐标
            if (shape.Geometry != null)
            {
                // Same offset formula as the elbow connector: adjust 50000 puts the handle in the
                // middle and gives 0.
                offset = (shape.Width > shape.Height ? shape.Width : shape.Height) *
                    (Convert.ToSingle(shape.Geometry.AdjustValues[0]) - 50000.000000f) / 100000.000000f;
            }
            else
            {
                // Without Geometry the offset is half the larger side, the value the formula gives
                // for adjust 100000.
                offset = (shape.Width > shape.Height ? shape.Width : shape.Height) * 50000f / 100000f;
            }

            if (shape.Line.BeginheadStyle != ArrowheadStyleType.None)
            {
                GetInternalArrowArea(shape.Line.BeginheadStyle, shape.Line.BeginheadWidth,
                    shape.Line.BeginheadLength, shape.Line, ref headStartWidth, ref headStartHeight);
            }

            if (shape.Line.EndheadStyle != ArrowheadStyleType.None)
            {
                // As in the elbow connector, the end head's width goes into headStartWidth and
                // only its length into headEndHeight.
                GetInternalArrowArea(shape.Line.EndheadStyle, shape.Line.EndheadWidth,
                    shape.Line.EndheadLength, shape.Line, ref headStartWidth, ref headEndHeight);
            }

            // Wide shapes always pad the height by lineWid plus both head lengths, with no special
            // case for small shapes.
            if (shape.Width > shape.Height)
            {
                shapeWidth = shapeWidth + lineWid + headStartHeight + headEndHeight;

                // Unlike the elbow connector the test is >=, so a handle exactly at half the width
                // still adds lineWid/2. Example: width 200 and no Geometry give offset 100, which
                // meets 100 and adds lineWid/2.
                if (Math.Abs(offset) >= shape.Width / 2)
                {//线条的边界的那一半要在shape上面画出来
                    shapeHeight = shapeHeight + lineWid / 2 + Math.Abs(offset) - shape.Width / 2;
                }
                else
                {
                    shapeHeight = shapeHeight + 0;
                }
            }
            else
            {
                // Tall and square shapes set the height padding to lineWid plus both head lengths.
                shapeHeight = lineWid + headStartHeight + headEndHeight;
                if (Math.Abs(offset) >= shape.Height / 2)
                {//线条的边界的那一半要在shape上面画出来
                    shapeWidth = shapeWidth + lineWid / 2 + Math.Abs(offset) - shape.Height / 2;
                }
            }

            // The result keeps shape.X and shape.Y and adds shapeHeight to the width and
            // shapeWidth to the height.
            RectangleF rect = new RectangleF(shape.X,
                shape.Y, shape.OriginalRect.Width + shapeHeight,
                shape.OriginalRect.Height + shapeWidth);
            return rect;
        }

        /// <summary>
        /// 获得箭头实际形状所占用的范围
        /// </summary>
        /// <param name="headStyle">箭头样式</param>
        /// <param name="headWidth">箭头宽度</param>
        /// <param name="headLength">箭头长度</param>
        /// <param name="width">箭头内部区域的宽度</param>
        /// <param name="height">箭头内部区域的长度</param>
        private static void GetInternalArrowArea(ArrowheadStyleType headStyle,
            ArrowheadWidthType headWidth, ArrowheadLengthType headLength,
            ShapeLineFormat line,
            ref float width, ref float height)
        {
            // For lines of weight 1 or less the sizes are fixed values that do not scale with
            // weight; only the five listed styles assign anything, so for any other style the
            // caller's values are left unchanged.
            if (line.Weight <= 1)
            {
                // Short and Medium width types give width 4 for each listed style except
                // ArrowOpen, which gets 8.
                if (headWidth == ArrowheadWidthType.Short)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            width = 4;
                            break;

                        case ArrowheadStyleType.ArrowDiamond:
                            width = 4;
                            break;

                        case ArrowheadStyleType.ArrowOpen:
                            width = 8;
                            break;

                        case ArrowheadStyleType.ArrowOval:
                            width = 4;
                            break;

                        case ArrowheadStyleType.ArrowStealth:
                            width = 4;
                            break;
                    }
                }
                else if (headWidth == ArrowheadWidthType.Medium)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            width = 4;
                            break;

                        case ArrowheadStyleType.ArrowDiamond:
                            width = 4;
                            break;

                        case ArrowheadStyleType.ArrowOpen:
                            width = 8;
                            break;

                        case ArrowheadStyleType.ArrowOval:
                            width = 4;
                            break;

                        case ArrowheadStyleType.ArrowStealth:
                            width = 4;
                            break;
                    }
                }
                else
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowDiamond:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowOpen:
                            height = 8;
                            break;

                        case ArrowheadStyleType.ArrowOval:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowStealth:
                            height = 4;
                            break;
                    }
                }

                // The length type then sets height: Narrow gives 4, or 8 for ArrowOpen; Medium
                // gives 6 for Arrow, 10 for ArrowOpen and 4 for the rest; other lengths give 6, or
                // 10 for ArrowOpen.
                if (headLength == ArrowheadLengthType.Narrow)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowDiamond:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowOpen:
                            height = 8;
                            break;

                        case ArrowheadStyleType.ArrowOval:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowStealth:
                            height = 4;
                            break;
                    }
                }
                else if (headLength == ArrowheadLengthType.Medium)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 6;
                            break;

                        case ArrowheadStyleType.ArrowDiamond:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowOpen:
                            height = 10;
                            break;

                        case ArrowheadStyleType.ArrowOval:
                            height = 4;
                            break;

                        case ArrowheadStyleType.ArrowStealth:
                            height = 4;
                            break;
                    }
                }
                else
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 6;
                            break;

                        case ArrowheadStyleType.ArrowDiamond:
                            height = 6;
                            break;

                        case ArrowheadStyleType.ArrowOpen:
                            height = 10;
                            break;

                        case ArrowheadStyleType.ArrowOval:
                            height = 6;
                            break;

                        case ArrowheadStyleType.ArrowStealth:
                            height = 6;
                            break;
                    }
                }
            }
            else
            {
                // Lines heavier than 1 ignore the style: Short and Medium widths give 3 and any
                // other width gives 5.
                if (headWidth == ArrowheadWidthType.Short)
                {
                    width = 3;
                }
                else if (headWidth == ArrowheadWidthType.Medium)
                {
                    width = 3;
                }
                else
                {
                    width = 5;
                }

                // Narrow and Medium lengths give height 3 and any other length gives 5.
                if (headLength == ArrowheadLengthType.Narrow)
                {
                    height = 3;
                }
                else if (headLength == ArrowheadLengthType.Medium)
                {
                    height = 3;
                }
                else
                {
                    height = 5;
                }
            }
        }

        /// <summary>
        /// 获取矩形标注的实际范围
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        internal static RectangleF GetRectangularCallout(ShapeShape2007 shape, bool isForPdf)
        {

            // The outline starts from OriginalRect; GetRoundedGraph builds the callout path in
            // that rectangle's coordinates.
            RectangleF rect = shape.OriginalRect;

            GraphicsPath g = ShapeRoundedRectangularCalloutShape2007.GetRoundedGraph(shape, rect);
            //进行旋转
            Matrix m = new Matrix();
            float cy, cx;
            // Shapes rotated between 45 and 135 degrees and exported by render swap the center's
            // axes: for rect (10,20,100,40) the center is (40,60) rather than (60,40).
            if (shape.IsRotation45_135)
            {
                if (shape.IsExportShapeByRender)
                {
                    cx = rect.Y + rect.Height / 2f;
                    cy = rect.X + rect.Width / 2f;
                }
                else
                {
                    cx = rect.X + rect.Width / 2f;
                    cy = rect.Y + rect.Height / 2f;
                }
            }
            else
            {
                cx = rect.X + rect.Width / 2f;
                cy = rect.Y + rect.Height / 2f;
            }

            // Only RoundedRectangularCallout applies flips; the matrix negates the flipped axis
            // and shifts it by twice the center, so x becomes 2*cx - x. With cx 60, x = 10 maps to
            // 110.
            if (shape.AutoShapeType == AutoShapeType.RoundedRectangularCallout)
            {
                m.Dispose();
                m = new Matrix(shape.IsHorizonalFlipped ? -1 : 1,//X的拉伸
                    0,//Y的扭曲
                    0,//X的扭曲
                    shape.IsVerticalFlipped ? -1 : 1,//Y的拉伸
                    shape.IsHorizonalFlipped ? UtilDrawing.ToPointNetNoChange(cx * 2) : 0,//X的偏移量
                    shape.IsVerticalFlipped ? UtilDrawing.ToPointNetNoChange(cy * 2) : 0//Y的偏移量
                    );
            }
            // RotateAt prepends its rotation by default, so each point is rotated about the center
            // first and then flipped.
            m.RotateAt((float)shape.Rotation,
                new PointF(UtilDrawing.ToPointNetNoChange(cx),
                UtilDrawing.ToPointNetNoChange(cy)));

            // The transformed points, paired with the old path's point types, build a new path;
            // the matrix and the old path are then disposed.
            PointF[] points = g.PathPoints;
            m.TransformPoints(points);
            m.Dispose();

            GraphicsPath transformed = new GraphicsPath(points, g.PathTypes);
            g.Dispose();
            g = transformed;

            // The bounds of the transformed outline are taken without any pen width, which is why
            // the line weight is added next.
            rect = g.GetBounds();
            g.Dispose();

            // Half the line weight is added on every side, so both width and height grow by the
            // full weight; weight 2 adds 1 on each edge.
            rect.Inflate(shape.Line.Weight / 2f, shape.Line.Weight / 2f);

            return rect;
        }
    }
}
