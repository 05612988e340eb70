/*
 * Resolves one preset shape's template geometry against this shape's own size and adjust values,
 * then paints it into a target rectangle. The template (AutoShapeImp) supplies vertices, a stream
 * of segment codes, a formula table and default adjust values. A coordinate that carries a formula
 * reference is evaluated through CalcValue, with an aspect-ratio correction applied. Draw resolves
 * every vertex with GetPoints, rescales the points when the shape is an Arc, and maps them into
 * the rectangle. It then calls NextSubshape repeatedly with one shared context, splitting the
 * points into subpaths, each with its own fill and stroke choice; all fills are painted before any
 * stroke. CalcTransform separately builds the flip and rotation matrix about the shape's centre.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{

    /// <summary>
    /// 自选图形类。
    /// </summary>
    internal class AutoShape
    {
        // Fields
        internal int[] adjustValues;
        /// <summary>
        /// Template read by every coordinate, size and text-rectangle lookup below; the
        /// constructors also seed adjustValues from its defaults.
        /// </summary>
        private AutoShapeImp templateCache;
        /// <summary>
        /// The shape's own box. Width and height feed formula evaluation and its aspect correction;
        /// x and y are used only by TextRectangle and CalcTransform.
        /// </summary>
        private int x;
        private int y;
        private int width;
        private int height;
        /// <summary>
        /// Picks the template in the first constructor; the Arc value also makes Draw call
        /// NormalizeArc.
        /// </summary>
        private AutoShapeType2003 shapeType;
        /// <summary>
        /// An Empty stroke or fill colour switches off the whole stroke pass or fill pass in Draw,
        /// whatever a subpath's own flags say.
        /// </summary>
        private Color strokeColor;
        private float strokeWidth;
        private Color  fillColor;
        /// <summary>
        /// The two flips and the rotation are read only by CalcTransform.
        /// </summary>
        private bool flipH;
        private bool flipV;
        /// <summary>
        /// Rotation in degrees around the shape centre; the default of 0 means no turn.
        /// </summary>
        private float angle = 0f;

        /// <summary>
        /// 自选图形的构造函数。
        /// </summary>
        /// <param name="shapeType">自选图形的类型。</param>
        /// <param name="x">X坐标。</param>
        /// <param name="y">Y坐标。</param>
        /// <param name="width">宽度。</param>
        /// <param name="height">高度。</param>
        /// <param name="adjustments">Adjustments vector</param>
        /// <param name="strokeColor">线条色。</param>
        /// <param name="strokeWidth">线条粗细。</param>
        /// <param name="fillColor">填充色。</param>
        internal AutoShape(AutoShapeType2003 shapeType, int x, int y, int width, int height, int[] adjustments, Color strokeColor, float strokeWidth, Color fillColor)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.shapeType = shapeType;
            this.strokeColor = strokeColor;
            this.strokeWidth = strokeWidth;
            this.fillColor   =  fillColor;

            // With no template, or a template without defaults, adjustValues stays null and the
            // Adjustments property returns null.
            this.templateCache = AutoShapeImp.GetShape( ShapeType) ;

            if (this.templateCache == null)
                return;            

            if (this.templateCache.defData == null)
                return ;

            // The clone means the overrides below never write into the template's default array,
            // which static fields share.
            this.adjustValues = (int[]) this.templateCache.defData.Clone();
            if (adjustments == null)
                return;

            // Only the overlap is copied. Defaults {a, b} with adjustments {5000} give {5000, b},
            // and caller values beyond the default count are dropped.
            int num1 = Math.Min(adjustments.Length, this.adjustValues.Length);
            for (int num2 = 0; num2 < num1; num2++)
                this.adjustValues[num2] = adjustments[num2];
        }
        /// <summary>
        /// Takes an already chosen template, so shapeType does not select it here; adjust values
        /// come only from the template defaults, with no caller overrides.
        /// </summary>
        internal AutoShape(AutoShapeType2003 shapeType, int x, int y, int width, int height, Color strokeColor, float strokeWidth, Color fillColor, AutoShapeImp templateCache)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.shapeType = shapeType;
            this.strokeColor = strokeColor;
            this.strokeWidth = strokeWidth;
            this.fillColor   = fillColor;
            this.templateCache = templateCache;

            if( templateCache==null)
                return;
            if(templateCache.defData==null)
                return ;
            // Cloned for the same reason as in the other constructor, since the default array may
            // be shared.
            this.adjustValues = (int[])templateCache.defData.Clone();
        }

        // Properties
        internal AutoShapeImp TemplateCache
        {
            get
            {
                return this.templateCache;
            }
            set
            {
                this.templateCache = value;
            }
        }

        /// <summary>
        /// Template width in template units. A negative value below -1073741824 is not a size but a
        /// formula reference: its low 16 bits index the template's calculationData, evaluated with
        /// this shape's width and height.
        /// </summary>
        private int TemplateWidth
        {
            get
            {
                int num1 = this.TemplateCache.width;
                if (((num1 & -2147483648) != 0) && (num1 < -1073741824))
                    return (int)this.CalcValue((short) (num1 & 65535),(float)this.WidthImpl, (float)this.HeightImpl);                        
                return num1;
            }
        }

        /// <summary>
        /// Same rule as TemplateWidth: a literal height is returned as is, while a value in the
        /// formula-reference range is evaluated from its low 16 bits.
        /// </summary>
        private int TemplateHeight
        {
            get
            {
                int num1 = this.TemplateCache.height;
                if (((num1 & -2147483648) != 0) && (num1 < -1073741824))
                    return (int)this.CalcValue((short) (num1 & 65535),(float)this.WidthImpl, (float)this.HeightImpl);
                return num1;
            }
        }

        /// <summary>
        /// Each coordinate is taken on its own, as a literal in template units or as a formula
        /// reference evaluated by CalcValue. The array is new on every call, so Draw can transform
        /// it in place without altering the template's vertices.
        /// </summary>
        private PointF[] GetPoints()
        {
            Point[] ponitAry = this.TemplateCache.vertices;
            PointF[] pointfAry = new PointF[ponitAry.Length];
            float width = (float)this.WidthImpl;
            float height = (float)this.HeightImpl;
            for (int i=0;i<ponitAry.Length;i++)
            {
                Point point = ponitAry[i];
                pointfAry[i] = new PointF(((point.X & -2147483648) != 0) && (point.X < -1073741824)? this.CalcValue(  (short) (point.X & 65535), width, height) : (float) point.X,( ((point.Y & -2147483648) != 0) && (point.Y < -1073741824) ) ? this.CalcValue(  (short)(point.Y & 65535), width, height) : (float) point.Y );

            }
            return pointfAry;
        }

        /// <summary>
        /// Resolves each connection point like GetPoints, then divides by the template size to give
        /// fractions. For example, an X of 10800 in a template 21600 wide becomes 0.5.
        /// </summary>
        private PointF[] GetConnectionPoints()
        {
            float width = (float)this.WidthImpl;
            float height = (float)this.HeightImpl;
            Point[] pointAry = this.TemplateCache.connectionPoints;
            PointF[] pointfAry = new PointF[pointAry.Length];            

            for (int i=0;i<pointAry.Length;i++)
            {
                Point point = pointAry[i];
                pointfAry[i] = new PointF( ((((point.X & -2147483648) != 0) && (point.X < -1073741824) ) ? this.CalcValue( (short) (point.X & 65535), width, height) : (float) point.X)  / ( (float) this.TemplateWidth ), ( ((((point.Y & -2147483648) != 0) && (point.Y < -1073741824) ) ? this.CalcValue( (short) (point.Y & 65535), width, height) : (float) point.Y) ) / ( (float) this.TemplateHeight ));                    
            }
            return pointfAry;
        }

        /// <summary>
        /// p1 and p2 are opposite corners, and each coordinate may be a formula reference. The size
        /// is p2 minus p1: p1 (1000,2000) and p2 (5000,8000) give the rectangle (1000, 2000, 4000,
        /// 6000).
        /// </summary>
        private RectangleF GetTextRect( int index )
        {            
            Point point1 = this.TemplateCache.textRects[index].p1;
            Point point2 = this.TemplateCache.textRects[index].p2;
            float width = (float)this.WidthImpl;
            float height = (float)this.HeightImpl;
            float x = ( ( (point1.X & -2147483648) != 0) && (point1.X < -1073741824)  ) ? this.CalcValue( (short) (point1.X & 65535), width, height) : (float) point1.X;
            float y = ( ( (point1.Y & -2147483648) != 0) && (point1.Y < -1073741824) ) ? this.CalcValue( (short) (point1.Y & 65535), width, height) : (float) point1.Y;
            float num5 = ( ( ( (point2.X & -2147483648) != 0) && (point2.X < -1073741824)) ? this.CalcValue ( (short) (point2.X & 65535), width, height) : (float) point2.X) - x;
            float num6 = ( ( ( (point2.Y & -2147483648) != 0) && (point2.Y < -1073741824) ) ? this.CalcValue( (short) (point2.Y & 65535), width, height) : (float) point2.Y) - y;
            return new RectangleF(x, y, num5, num6);
        }

        /// <summary>
        /// Maps the first text rectangle from template units into the shape box: each part is
        /// scaled by shape size over template size, offset by X or Y, and truncated to an int. For
        /// example, with width 200, template width 21600 and X 50, a rect X of 2160 becomes 50 + 20
        /// = 70.
        /// </summary>
        public RectangleF TextRectangle
        {
            get
            {            
                RectangleF rect1 = this.GetTextRect(0);
                float num1 = ((float) this.WidthImpl) / ((float) this.TemplateWidth);
                float num2 = ((float) this.HeightImpl) / ((float) this.TemplateHeight);
                float num3 = (int) (this.XImpl + (rect1.X*num1));
                float num4 = (int) (this.YImpl + (rect1.Y*num2));
                float num5 = (int) (rect1.Width * num1);
                float num6 = (int) (rect1.Height * num2);

                return new RectangleF(num3, num4, num5, num6);
                
            }
        }

        /// <summary>
        /// Evaluates one formula entry, then corrects it for the aspect ratio using the config bits
        /// the template sets. Bits 1 and 2 act when the shape is wider than tall; bits 4 and 8 act
        /// otherwise, including the square case, where the ratio is 1. With width 200 and height
        /// 100 the ratio is 0.5. A raw 4000 flagged 1 becomes 2000, flagged 1 and 2 becomes
        /// (4000-10800)*0.5+10800 = 7400, and flagged 2 alone is pulled toward TemplateWidth.
        /// </summary>
        private float CalcValue( short index, float width, float height )
        {            
            // Starts at zero and collects bits across all nested references the formula follows.
            byte config = 0;
            float calcValue = this.TemplateCache.CalcValue(index, this.adjustValues, ref config);
            if (width > height)
            {
                float num4 = height / width;
                if ((config & 1) != 0)
                {
                    if ((config & 2) == 0)
                        calcValue *= num4;
                    else
                        calcValue = ((calcValue - 10800f) * num4) + 10800f;
                }
                else if ((config & 2) != 0)
                    calcValue = ((float) this.TemplateWidth) - ((this.TemplateWidth - calcValue) * num4);
            }
            else
            {
                float num5 = width / height;
                if ((config & 4) != 0)
                {
                    if ((config & 8) == 0)
                        calcValue *= num5;
                    else
                        calcValue = ((calcValue - 10800f) * num5) + 10800f;
                }
                else if ((config & 8) != 0)
                    calcValue = ((float) this.TemplateHeight) - ((this.TemplateHeight - calcValue) * num5);
            }
            return calcValue;        
        }

        /// <summary>
        /// Chosen by NextSubshape from an end code's low four bits or from its own close tracking;
        /// Draw asks for the same fill brush for every value except NoFill.
        /// </summary>
        private enum RenderingAutoShapeFillType
        {            
            NoFill,
            ExtraLight,
            Light,
            Normal,
            Dark,
            ExtraDark
        }

        /// <summary>
        /// NoStroke draws nothing, Normal uses the pen built from the shape's line, and Capless
        /// uses the flat-capped pen made in Draw.
        /// </summary>
        private enum RenderingAutoShapeStrokeType
        {            
            NoStroke,
            Normal,
            Capless
        }
              
        /// <summary>
        /// Builds the next subpath. It reads segment codes from context.nextSegmentIndex and takes
        /// points from context.nextPointIndex until an end code (type 8). It then writes both
        /// positions back so the next call resumes just after it, and returns null once nothing is
        /// left. Each 16-bit code holds its type in the top four bits and a count or flags in the
        /// lower bits. The fill, stroke, contour and shadow choices for the returned subpath are
        /// passed out through the out parameters.
        /// </summary>
        private GraphicsPath NextSubshape(ref AutoShapeRenderingContext context, ushort[] segments, PointF[] points, out AutoShape.RenderingAutoShapeFillType fillType, out AutoShape.RenderingAutoShapeStrokeType strokeType, out bool useAsContour, out bool canCastShadow)
        {
            fillType = AutoShape.RenderingAutoShapeFillType.Normal;
            strokeType = AutoShape.RenderingAutoShapeStrokeType.Normal;
            useAsContour = false;
            canCastShadow = true;
            // With no segment codes, all points make one closed polygon, returned once. Setting
            // nextSegmentIndex to 1 makes the second call return null.
            if ((segments == null) || (segments.Length == 0))
            {
                if (((points == null) || (points.Length == 0)) || (context.nextSegmentIndex != 0))                 
                    return null;                
                GraphicsPath path2 = new GraphicsPath();                
                path2.AddLines(points);
                path2.CloseFigure();
                context.nextSegmentIndex = 1;
                context.nextPointIndex = points.Length;
                return path2;
            }
            GraphicsPath path4 = new GraphicsPath();
            int index = context.nextSegmentIndex;
            bool startFlag = false;
            bool closeFlag = false;
            bool itemClosed = false;
            bool useCloseMarker = false;
            bool noStrokeMarker = false;
            // beginPoint is the current pen point. num8 is where the cursor jumps after the
            // current code. itemStartPoint is the current figure's first point, used to detect an
            // implicit close.
            int beginPoint = context.nextPointIndex;
            int num8 = context.nextPointIndex;
            int itemStartPoint = context.nextPointIndex;

            while (index < segments.Length) 
            {
                try
                {                    
                    // The type in the top four bits selects the case; codes whose type matches no
                    // case add nothing.
                    ushort num9 = segments[index++];                
                    switch ((byte) (num9 >> 12))
                    {
                        // Straight lines; the count is in the low 12 bits. Right after a start
                        // code, or on an empty path, the pen point is stepped past so the first
                        // line leaves from it. With beginPoint 0, a start and a count of 3, the
                        // lines run 0-1, 1-2 and 2-3, and num8 becomes 4.
                        case 0:
                        {
                            int num11 = num9 & 4095;
                            if (startFlag || (path4.PointCount == 0))
                                beginPoint++;
                            startFlag = false;
                            num8 = beginPoint + num11;
                            for (int i = 0; i < num11; i++)
                            {
                                path4.AddLine(points[beginPoint - 1], points[beginPoint]);
                                beginPoint++;
                            }
                            break;
                        }
                        // Cubic curves, each taking three points after the current one. From point
                        // 0 a count of 2 adds the curves (0,1,2,3) and (3,4,5,6), and num8 becomes
                        // 7.
                        case 2:
                        {
                            int num12 = num9 & 4095;
                            if (startFlag || (path4.PointCount == 0))
                                beginPoint++;
                            startFlag = false;
                            num8 = beginPoint + (num12*3);
                            for (int i = 0; i < num12; i++)
                            {
                                path4.AddBezier(points[beginPoint - 1], points[beginPoint], points[beginPoint + 1], points[beginPoint + 2]);
                                beginPoint += 3;
                            }
                            break;
                        }
                        // Opens a new figure. The start point is used up by the next drawing
                        // code's step; two start codes in a row advance num8 so the unused point
                        // is skipped. Whether the previous figure was closed is folded into
                        // closeFlag.
                        case 4:
                            {
                                if (startFlag)
                                    num8++;
                                path4.StartFigure();
                                closeFlag |= itemClosed;
                                itemClosed = false;
                                itemStartPoint = beginPoint;
                                startFlag = true;
                                break;
                            }

                        // End of subpath. The figure is closed when its last point equals its
                        // first. The low four bits choose the fill variant, unless a close marker
                        // was seen, which forces NoFill. Bit 16 or a no-stroke marker removes the
                        // stroke, bit 32 asks for flat caps, and bit 256 turns off the shadow. A
                        // bare 0x8000 gives a normal fill and stroke with a shadow.
                        case 8:
                            {
                                int pathPointCount = path4.PointCount;
                                // An end code on an empty path is skipped, and scanning goes on
                                // into the following codes.
                                if (pathPointCount == 0)
                                    break;
                                PointF[] curPathPointAry = path4.PathPoints;
                                if (!itemClosed && (pathPointCount > 1))
                                {
                                    // Exact float equality; a point that lands near the start but
                                    // not on it leaves the figure open.
                                    if (curPathPointAry[pathPointCount - 1] == points[itemStartPoint])
                                    {
                                        itemClosed = true;
                                        path4.CloseFigure();
                                    }
                                }
                                closeFlag |= itemClosed;
                                if (!useCloseMarker)
                                {
                                    switch (num9 & 15)
                                    {
                                        case 0:
                                            break;

                                        case 1:
                                            fillType = AutoShape.RenderingAutoShapeFillType.Light;
                                            break;

                                        case 2:
                                            fillType = AutoShape.RenderingAutoShapeFillType.Dark;
                                            break;

                                        case 3:
                                            fillType = AutoShape.RenderingAutoShapeFillType.NoFill;
                                            break;

                                        case 4:
                                            {
                                                fillType = AutoShape.RenderingAutoShapeFillType.Normal;
                                                useAsContour = true;
                                                break;
                                            }

                                        case 5:
                                            fillType = AutoShape.RenderingAutoShapeFillType.ExtraLight;
                                            break;

                                        case 6:
                                            fillType = AutoShape.RenderingAutoShapeFillType.ExtraDark;
                                            break;

                                        default:
                                            fillType = AutoShape.RenderingAutoShapeFillType.Normal;
                                            break;
                                    }
                                }
                                else
                                {
                                    fillType = AutoShape.RenderingAutoShapeFillType.NoFill;
                                }
                                if (((num9 & 16) != 0) || noStrokeMarker)
                                {
                                    strokeType = AutoShape.RenderingAutoShapeStrokeType.NoStroke;
                                }
                                else
                                {
                                    strokeType = ((num9 & 32) != 0) ? AutoShape.RenderingAutoShapeStrokeType.Capless : AutoShape.RenderingAutoShapeStrokeType.Normal;
                                }
                                canCastShadow = (num9 & 256) == 0;
                                context.nextPointIndex = num8;
                                context.nextSegmentIndex = index;
                                return path4;
                            }

                        // Explicit close. closeFlag, which later turns on fill when the stream has
                        // no end code, is set only if the path already has points.
                        case 6:
                            {
                                path4.CloseFigure();
                                itemClosed = true;
                                if (path4.PointCount > 0)
                                {
                                    closeFlag = true;
                                }
                                break;
                            }
                        // Escape codes carry a count in the low 8 bits and a subcode in bits 8 to
                        // 11.
                        case 10:
                        case 11:
                            {
                                int num14 = num9 & 255;
                                byte num15 = (byte) ((num9 & 3840) >> 8);
                                switch (num15)
                                {
                                    // Arc subcodes. A count of 2 is an ellipse bounded by two
                                    // corner points. Any other count must be a multiple of 4: each
                                    // arc takes two bounding corners, then a start point and an
                                    // end point. A count of 0 does nothing.
                                    case 3:
                                    case 4:
                                    case 5:
                                        {
                                            if (num14 == 0)
                                                break;
                                            num8 = beginPoint + num14;
                                            if (num14 == 2)
                                            {
                                                // Right after a start code, a zero-length line at
                                                // the start point puts it into the path and steps
                                                // past it, and num8 moves with it.
                                                if (startFlag)
                                                {
                                                    beginPoint++;
                                                    num8++;
                                                    path4.AddLine(points[beginPoint - 1], points[beginPoint - 1]);
                                                }
                                                startFlag = false;
                                                path4.AddEllipse(points[beginPoint].X, points[beginPoint].Y, points[beginPoint + 1].X - points[beginPoint].X, points[beginPoint + 1].Y - points[beginPoint].Y);
                                                beginPoint += 2;
                                                itemClosed = true;
                                                break;
                                            }
                                            // Any other count throws; the catch around the switch
                                            // takes the exception and scanning resumes at num8.
                                            if ((num14 % 4) != 0)
                                            {
                                                throw new CellsException(ExceptionType.InvalidData, "Invalid data autoshape segment" + num9.ToString());
                                            }
                                            if (startFlag)
                                            {
                                                beginPoint++;
                                                num8++;
                                                path4.AddLine(points[beginPoint - 1], points[beginPoint - 1]);
                                            }
                                            startFlag = false;
                                            while (num14 > 0)
                                            {
                                                RectangleF rect1 = new RectangleF(points[beginPoint].X, points[beginPoint].Y, points[beginPoint + 1].X - points[beginPoint].X, points[beginPoint + 1].Y - points[beginPoint].Y);
                                                PointF point2 = points[beginPoint + 2];
                                                PointF point3 = points[beginPoint + 3];
                                                // Start and end angles are measured from the centre
                                                // of the bounding rectangle.
                                                PointF point1 = new PointF(rect1.Left + (rect1.Width/2f), rect1.Top + (rect1.Height/2f));
                                                float num24 = point2.X - point1.X;
                                                float num31 = point2.Y - point1.Y;
                                                float num25 = AngleFromVector(num24, num31);
                                                num24 = point3.X - point1.X;
                                                num31 = point3.Y - point1.Y;
                                                float num26 = AngleFromVector(num24, num31);
                                                float num29 = num25;
                                                // The sweep is end minus start, wrapped into
                                                // [0,360). Subcode 5 keeps it positive; subcodes 3
                                                // and 4 subtract 360 to go the other way round. For
                                                // start 0 and end 90 the sweep is 90 under subcode 5
                                                // and -270 otherwise.
                                                float num32 = num26 - num25;
                                                if (num32 < 0f)
                                                {
                                                    num32 += 360f;
                                                }
                                                if (num15 != 5)
                                                {
                                                    num32 -= 360f;
                                                }
                                                path4.AddArc(rect1, num29, num32);
                                                beginPoint += 4;
                                                num14 -= 4;
                                            }
                                            break;
                                        }
                                    // Markers that affect only the next end code: 10 forces
                                    // NoFill, and 11 removes the stroke.
                                    case 10:
                                        {
                                            useCloseMarker = true;
                                            break;
                                        }
                                    case 11:
                                        {
                                            noStrokeMarker = true;
                                            break;
                                        }
                                    // Other subcodes join consecutive points with quarter curves.
                                    // flag5 records whether the first step's X and Y change have
                                    // the same sign. Each curve leaves vertically when its own
                                    // sign agreement matches that, and horizontally when it
                                    // differs; subcode 7 swaps the two. From (0,0) to (10,10) the
                                    // control points are (0,5) and (5,10).
                                    default:
                                        {
                                            if (num14 == 0)
                                                break;
                                            if (startFlag || (path4.PointCount == 0))
                                            {                                                
                                                beginPoint++;
                                            }
                                            startFlag = false;
                                            num8 = beginPoint + num14;
                                            bool flag5 = Math.Sign(points[beginPoint].X - points[beginPoint - 1].X) == Math.Sign(points[beginPoint].Y - points[beginPoint - 1].Y);
                                            for (int i = 0; i < num14; i++, beginPoint++)
                                            {
                                                PointF point4 = points[beginPoint - 1];
                                                PointF point5 = points[beginPoint];
                                                float num27 = point5.X - point4.X;
                                                float num33 = point5.Y - point4.Y;
                                                bool flag6 = flag5 != (Math.Sign(num27) == Math.Sign(num33));
                                                if (num15 == 7)
                                                {
                                                    flag6 = !flag6;
                                                }
                                                if (flag6)
                                                {
                                                    path4.AddBezier(point4, new PointF(point4.X + (num27/2f), point4.Y), new PointF(point5.X, point5.Y - (num33/2f)), point5);
                                                }
                                                else
                                                {
                                                    path4.AddBezier(point4, new PointF(point4.X, point4.Y + (num33/2f)), new PointF(point5.X - (num27/2f), point5.Y), point5);
                                                }
                                            }
                                            break;
                                        }
                                }
                                break;
                            }
                    }
                }
                catch (Exception) { }
                // After every code, including one that threw, the point cursor jumps to the
                // position that code set.
                beginPoint = num8;
            }
            // The codes ran out with no end code. What was collected is returned as the last
            // subpath, filled only if some figure was closed, and the context moves to the end so
            // the next call returns null.
            if (path4.PointCount > 0)
            {                
                fillType = closeFlag ? AutoShape.RenderingAutoShapeFillType.Normal : AutoShape.RenderingAutoShapeFillType.NoFill;
                context.nextPointIndex = points.Length;
                context.nextSegmentIndex = segments.Length;
                return path4;
            }
            return null;
        }



        /// <summary>
        /// Renders the autoshape.
        /// </summary>
        /// <param name="gr">The graphics context for drawing.</param>
        internal void Draw(AbstractGraphics gr, BaseShapeDrawing shape, RectangleF rectangle)
        {

            // Saved state is restored in the finally block, so the smoothing change does not leak
            // to later drawing.
            GraphicsState state = gr.Save();
            gr.SetSmoothingMode(SmoothingMode.HighQuality, true);
            GarmenixPen pen = new GarmenixPen(this.strokeColor, this.strokeWidth);
            GarmenixPen penClose = new GarmenixPen(this.strokeColor, this.strokeWidth);
            // Flat caps on both ends; this pen serves the Capless stroke type.
            penClose.StartCap = LineCap.Flat;
            penClose.EndCap = LineCap.Flat;
            
            
            Brush FillBrush = new SolidBrush(this.fillColor);            
            Brush FillBrushLight = new SolidBrush(Color.FromArgb(
                this.fillColor.A,
                (int)(this.fillColor.R*0.8 + 0.5),
                (int)(this.fillColor.G*0.8 + 0.5),
                (int)(this.fillColor.B*0.8 + 0.5)
                ));
            Brush FillBrushExtraLight = new SolidBrush(Color.FromArgb(
                this.fillColor.A,
                255 - (int)((255 - this.fillColor.R)*0.8 + 0.5),
                255 - (int)((255 - this.fillColor.G)*0.8 + 0.5),
                255 - (int)((255 - this.fillColor.B)*0.8 + 0.5)
                ));
            Brush FillBrushDark = new SolidBrush(Color.FromArgb(
                this.fillColor.A,
                (int)(this.fillColor.R*0.6 + 0.5),
                (int)(this.fillColor.G*0.6 + 0.5),
                (int)(this.fillColor.B*0.6 + 0.5)
                ));
            Brush FillBrushExtraDark = new SolidBrush(Color.FromArgb(
                this.fillColor.A,
                255 - (int)((255 - this.fillColor.R)*0.6 + 0.5),
                255 - (int)((255 - this.fillColor.G)*0.6 + 0.5),
                255 - (int)((255 - this.fillColor.B)*0.6 + 0.5)
                ));
            try
            {
                ushort[] subpathSegmentAry = this.templateCache.elements;

                // Build the template-to-rectangle transform.
                float templateWidth = (float) this.TemplateWidth;
                float templateHeight = (float) this.TemplateHeight;
                // Both steps are prepended, so a point p maps to (p.X*sx + rect.X, p.Y*sy +
                // rect.Y). In a template 21600 wide drawn at X 10 with width 216, the X 10800
                // lands at 118.
                Matrix transformAuto = new Matrix();
                transformAuto.Translate(rectangle.X, rectangle.Y, MatrixOrder.Prepend);
                transformAuto.Scale(rectangle.Width/templateWidth, rectangle.Height/templateHeight, 
                    MatrixOrder.Prepend);

                // Transform the points.
                PointF[] pointAry = GetPoints();
                // Arc points are rescaled in template units first, so the arc's visible part fills
                // the target rectangle.
                if (this.ShapeType == AutoShapeType2003.Arc)
                    this.NormalizeArc(pointAry);
                transformAuto.TransformPoints(pointAry);
                transformAuto.Dispose();

                // Now cut the points into the subshapes.
                ArrayList pathList = new ArrayList();
                // Starts at segment 0 and point 0; passed by ref so each NextSubshape call
                // continues where the last one stopped.
                AutoShapeRenderingContext context = new AutoShapeRenderingContext(0);
                for (;;)
                {
                    AutoShape.RenderingAutoShapeFillType fillType;
                    AutoShape.RenderingAutoShapeStrokeType strokeType;
                    bool flag1;
                    bool flag2;

                    // Get next subpath.
                    GraphicsPath path = this.NextSubshape(ref context, 
                                subpathSegmentAry, pointAry, out fillType,
                                out strokeType, out flag1, out flag2);
                    if (path == null)
                        break;

                    // Determine fill brush.
                    Brush brush = null;

                    // An Empty fill colour leaves every subpath unfilled, whatever fill type
                    // NextSubshape returned.
                    if (!this.fillColor.IsEmpty)
                    {
                        AutoShape.RenderingAutoShapeFillType type1 = fillType;
                        switch (type1)
                        {
                            default:
                                brush = UtilShape2003.GetFillBrush(shape.Fill, path);
                                break;
                            case AutoShape.RenderingAutoShapeFillType.NoFill:
                                break;
                            case AutoShape.RenderingAutoShapeFillType.ExtraLight:
                                brush = UtilShape2003.GetFillBrush(shape.Fill, path);
                                break;
                            case AutoShape.RenderingAutoShapeFillType.Light:
                                brush= UtilShape2003.GetFillBrush(shape.Fill, path);
                                break;
                            case AutoShape.RenderingAutoShapeFillType.Dark:
                                brush= UtilShape2003.GetFillBrush(shape.Fill, path);
                                break;
                            case AutoShape.RenderingAutoShapeFillType.ExtraDark:
                                brush= UtilShape2003.GetFillBrush(shape.Fill, path);
                                break;
                        }
                    }

                    // Determine draw pen.
                    GarmenixPen drawPen = null;

                    // An Empty stroke colour leaves every subpath unstroked, whatever stroke type
                    // NextSubshape returned.
                    if (!this.strokeColor.IsEmpty)
                    {
                        AutoShape.RenderingAutoShapeStrokeType type2 = strokeType;
                        switch (type2)
                        {
                            case AutoShape.RenderingAutoShapeStrokeType.NoStroke:
                                break;
                            case AutoShape.RenderingAutoShapeStrokeType.Normal:
                                drawPen= UtilShape2003.GetPen(shape.Line);
                                break;
                            case AutoShape.RenderingAutoShapeStrokeType.Capless:
                                drawPen= penClose;
                                break;
                        }
                    }
                    // Subpaths are gathered first so the fill and stroke passes below can run as
                    // two separate sweeps.
                    pathList.Add( new AutoShapePath(path, brush , drawPen ,flag2)) ;
                }

                // Every fill is painted before any outline, so a later subpath's fill never covers
                // an earlier subpath's outline.
                foreach (AutoShapePath ap in pathList)
                    if( ap.brush != null )
                        gr.FillPath( ap.brush, ap.subpath);
                foreach (AutoShapePath ap in  pathList)
                    if( ap.pen != null )
                        gr.DrawPath(ap.pen, ap.subpath);
                foreach (AutoShapePath ap in pathList)
                {
                    ap.subpath.Dispose();
                    if (ap.brush != null)
                        ap.brush.Dispose();
                    // The shared flat-capped pen is skipped here because the finally block
                    // disposes it.
                    if (ap.pen != null && ap.pen != penClose)
                        ap.pen.Dispose();
                }
            }
            catch(Exception) {}
            finally
            {
                // Runs whether drawing finished or stopped on an exception, restoring the graphics
                // state saved at the start.
                gr.Restore( state );
                FillBrush.Dispose();
                FillBrushLight.Dispose();
                FillBrushExtraLight.Dispose();
                FillBrushDark.Dispose();
                FillBrushExtraDark.Dispose();
                pen.Dispose();
                penClose.Dispose();
            }
        }  
      
        /// <summary>
        /// Mirrors the shape about its own centre, then rotates about that centre. A flip is a
        /// reflection followed by a shift of twice the centre, so y becomes 2*cy - y: with Y 0 and
        /// height 100, y 10 maps to 90.
        /// </summary>
        internal virtual Matrix CalcTransform()
        {
            Matrix transform = new Matrix();
            Matrix flipVerticalMatrix = new Matrix(1, 0, 0, -1, 0, 0);
            Matrix flipHorizontalMatrix = new Matrix(-1, 0, 0, 1, 0, 0);
            float widht2 = this.XImpl + this.WidthImpl/2f;
            float height2 = this.YImpl +this.HeightImpl/2f;
            if (this.FlipVertical)
            {
                transform.Multiply(flipVerticalMatrix, MatrixOrder.Append);
                transform.Translate(0f, height2*2f, MatrixOrder.Append);
            }
            if (this.FlipHorizontal)
            {
                transform.Multiply(flipHorizontalMatrix, MatrixOrder.Append);
                transform.Translate(widht2*2f, 0f, MatrixOrder.Append);
            }
            float rot = this.Rotation;
            // Exactly one flip is on; a single mirror reverses the turning direction, so the angle
            // is negated to keep the visible rotation.
            if (((this.FlipVertical && !this.FlipHorizontal) || (!this.FlipVertical && this.FlipHorizontal)))
            {
                rot = -rot;
            }
            transform.RotateAt(rot, new PointF(UtilDrawing.ToPointNetNoChange(widht2),UtilDrawing.ToPointNetNoChange(height2)));
            return transform;
        }

        // Properties
        public AutoShapeType2003 ShapeType
        {
            get
            {
                return this.shapeType;
            }
        }

        // Properties
        internal Adjustments Adjustments
        {
            get
            {
                // Null when the shape has no adjust values, meaning no template or no template
                // defaults.
                return (this.adjustValues != null) ? new Adjustments(this) : null;
            }
        }
        /// <summary>
        /// Direction of (x, y) in degrees, mapped into [0,360). For example (0,-1) gives -90, which
        /// becomes 270.
        /// </summary>
        private static float AngleFromVector(float x, float y)
        {
            float num = (float)MathUtil.RadiansToDegrees(Math.Atan2((double)y, (double)x));
            if (num < 0f)
            {
                num += 360f;
            }
            return num;
        }

        /// <summary>
        /// Treats points 0 and 1 as the full ellipse's bounding corners and points 2 and 3 as the
        /// arc ends. Start and end angles come from the first two adjust values, divided by 65536
        /// and wrapped into [0,360). It finds the box of the visible arc, widened to include
        /// (10800,10800), then stretches all points so that box spans from 0 to the original point
        /// 1.
        /// </summary>
        private void NormalizeArc(PointF[] Points)
        {
            float a1 = (this.Adjustments[0]/65536)%360;
            float a2 = (this.Adjustments[1]/(65536))%360;
            if (a1 < 0f)
            {
                a1 += 360f;
            }
            if (a2 < 0f)
            {
                a2 += 360f;
            }
            float top;
            float left;
            float bottom;
            float right;
            // Without wraparound, a box edge takes the ellipse extreme only when the arc strictly
            // passes that side's angle (270 top, 180 left, 90 bottom); otherwise it takes the
            // nearer end. In the wrapping branch the arc crosses 0, so right always takes point
            // 1's X.
            if (a1 < a2)
            {
                top = (a1 < 270f) && (a2 > 270f) ? Points[0].Y :Math.Min(Points[2].Y, Points[3].Y);
                left = (a1 < 180f) && (a2 > 180f) ? Points[0].X :Math.Min(Points[2].X, Points[3].X);
                bottom = (a1 < 90f) && (a2 > 90f) ? Points[1].Y :Math.Max(Points[2].Y, Points[3].Y);
                right = Math.Max(Points[2].X, Points[3].X);
            }
            else
            {
                top = (a1 < 270f) || (a2 > 270f) ? Points[0].Y :Math.Min(Points[2].Y, Points[3].Y);
                left = (a1 < 180f) || (a2 > 180f) ? Points[0].X :Math.Min(Points[2].X, Points[3].X);
                bottom = (a1 < 90f) || (a2 > 90f) ? Points[1].Y :Math.Max(Points[2].Y, Points[3].Y);
                right = Points[1].X;
            }
            // The box always contains 10800 on both axes.
            top = Math.Min(top, 10800f);
            left = Math.Min(left, 10800f);
            bottom = Math.Max(bottom, 10800f);
            right = Math.Max(right, 10800f);
            float width = right - left;
            float height = bottom - top;
            float pointWidth = Points[1].X;
            float pointHeight = Points[1].Y;
            // A box under one unit wide or high leaves the points as they are.
            if (height < 1f || width < 1f)
            {
                return;
            }
            // pointWidth and pointHeight were read before this loop because the loop overwrites
            // point 1.
            for (int i = 0; i < Points.Length; i++)
            {
                Points[i].X = (Points[i].X - left)/width*pointWidth;
                Points[i].Y = (Points[i].Y - top)/height*pointHeight;
            }
        }

        /// <summary>
        /// Raw stored values with no flip or rotation applied; the width stays an int, while the
        /// other three are returned as floats.
        /// </summary>
        public int WidthImpl
        {
            get
            {
                return width;
            }
        }

        public float HeightImpl
        {
            get
            {
                return height;
            }
       }

        public float XImpl
        {
            get
            {
                return x;
            }
        }

        public float YImpl
        {
            get
            {
                return y;
            }
        }

        public bool FlipVertical
        {
            get
            {
                return this.flipV;
            }
            set
            {
                this.flipV=value;
            }
        }
        
        public bool FlipHorizontal
        {
            get
            {
                return flipH;
            }
            set
            {
                flipH=value;
            }
        }

        public float Rotation
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }

    }
}
