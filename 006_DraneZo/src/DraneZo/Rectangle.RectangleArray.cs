/*
 * Holds a rectangle as four double corner coordinates (lower-left llx/lly, upper-right urx/ury)
 * plus an empty flag, and provides geometry on it: size, intersection, union, containment tests,
 * rotation, translation and clamping. It converts to and from System.Drawing rectangles, a
 * comma-separated invariant-culture string, and a four-number PDF operand list. Most tests read
 * the fields directly and expect lower-left not to exceed upper-right; Normalize restores that
 * order, while the setters, both Rotate overloads and MoveBy change fields without reordering.
 * Instances are mutable: Join normalizes its argument in place, and IntersectWith, Rotate and
 * MoveBy change the rectangle they are called on.
 */
using System;
using System.Linq;
using System.Globalization;
using SelneNo;
namespace DraneZo
{
    ///<summary>
    ///The class represents a rectangle area in PDF document
    ///</summary>
    public sealed partial class Rectangle : ICloneable
    {
        private double llx;
        private double lly;
        private double urx;
        private double ury;
        /// <summary>
        /// Assigned only in the constructor; nothing else in this class changes it afterwards.
        /// </summary>
        private bool empty;
        /// <summary>
        /// With doesntRequireReorder false, corners must already be ordered or an ArgumentException
        /// is thrown; with it true, any order is accepted and Normalize sorts them after
        /// assignment, so (5,1,2,4) is stored as (2,1,5,4).
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool empty, bool doesntRequireReorder)
        {
            if (!doesntRequireReorder)
            {
                if (llx > urx)
                {
                    throw new ArgumentException("Invalid rectangle, lower left x should be not great then upper right x");
                }

                if (lly > ury)
                {
                    throw new ArgumentException("Invalid rectangle, lower left y should be not great then upper right y");
                }
            }
            
            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
            this.empty = empty;
            if (doesntRequireReorder)
                Normalize();
        }
        /// <summary>
        /// Empty returns this one shared instance on every call, so changing it through the setters
        /// or MoveBy changes it for every later caller.
        /// </summary>
        private static Rectangle empt = new Rectangle(0, 0, 0, 0, true,true);

        public double Width
        {
            // Math.Abs keeps Width and Height non-negative even when corners are out of order, as
            // after Rotate(int).
            get { return Math.Abs( URX - LLX);}
        }

        public double Height
        {
            get { return Math.Abs(URY - LLY); }
        }

        /// <summary>
        /// The setters assign without validating or reordering, so a caller can leave LLX greater
        /// than URX.
        /// </summary>
        public double LLX { get { return llx; } set { llx = value; } }

        public double LLY { get { return lly; } set { lly = value; } }

        public double URX { get { return urx; } set { urx = value; } }

        public double URY { get { return ury; } set { ury = value; } }

        /// <summary>
        /// All four values go into locals before any field is written; assigning llx first would
        /// change what the later Max(llx, urx) reads.
        /// </summary>
        private void Normalize()
        {
            var l = Math.Min(llx, urx);
                   var b = Math.Min(lly, ury);
                   var r = Math.Max(llx, urx);
                   var t = Math.Max(lly, ury);
            llx = l;
            lly = b;
            urx = r;
            ury = t;
        }
        /// <summary>
        /// Converts the current rectangle to its equivalent System.Drawing.Rectangle.
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Rectangle ToRect()
        {
            // The casts truncate toward zero, so LLX 1.7, LLY 2.9 and width 3.6 give X 1, Y 2,
            // width 3; LLY becomes Y with no flip of the vertical axis.
            return new System.Drawing.Rectangle((int)LLX,(int)LLY,(int)Width,(int)Height);
        }
        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Top becomes the lower-left y and Top+Height the upper y, so the vertical axis is
            // carried over unchanged.
            return new Rectangle(src.Left, src.Top, src.Left+src.Width,src.Top+src.Height,true);
        }
        public static Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Writes llx, lly, urx, ury in that order, the same order ToString writes and Parse reads.
        /// </summary>
        internal OperandListBuilder ToRectangleArray(IDocumentNode3 name)
        {
            return new OperandListBuilder(name,new PdfObject[]{
                new NumberObject(llx),
                new NumberObject(lly),
                new NumberObject(urx),
                new NumberObject(ury)

            });
        }

        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal separator, so the text parses back
            // through Parse on any locale.
            return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", llx, lly, urx, ury);
        }

        /// <summary>
        /// Splits on commas and reads the first four parts; extra parts are ignored. Null input,
        /// fewer than four parts or a non-number all land in the catch and become PdfException, so
        /// "1,2,3" fails.
        /// </summary>
        public static Rectangle Parse(string value)
        {
            double llx;
            double lly;
            CultureInfo culture = CultureInfo.InvariantCulture;

            try
            {
                string[] Values = value.Split(',');
                llx = Double.Parse(Values[0], culture);
                lly = Double.Parse(Values[1], culture);
                var urx = Double.Parse(Values[2], culture);
                var ury = Double.Parse(Values[3], culture);
                return new Rectangle(llx,lly, urx, ury, true);

            }
            catch (System.Exception)
            {
                throw new PdfException("Invalid Rectangle Value");
            }
        }

        public static Rectangle Empty
        {
            get { return empt; }
        }

        public static Rectangle Trivial
        {
            // Unlike Empty, Trivial builds a new instance on each call, so callers may change it
            // freely.
            get { return new Rectangle(0, 0, 0, 0, true); }
        }

        public bool IsTrivial
        {
            // Compares exactly with zero; IsPoint instead uses NumberComparer, so nearly equal
            // corners still count as a point.
            get { return llx == 0 && lly == 0 && urx == 0 && ury == 0; }
        }

        public bool IsEmpty
        {
            get { return empty; }
        }

        public bool IsPoint
        {
            get { return NumberComparer.AreEqual(llx, urx) && NumberComparer.AreEqual(lly, ury); }
        }



        public bool Equals(Rectangle other)
        {
            // Coordinates are compared exactly and the empty flag is ignored.
            return (   llx == other.llx && lly == other.lly && 
                        urx == other.urx && 
                        ury == other.ury);
        }

        public bool NearEquals(Rectangle other, double delta)
        {
            // Every difference must be strictly below delta, so a delta of 0 never matches.
            return (Math.Abs(llx - other.llx) < delta && Math.Abs(lly - other.lly) < delta && 
                    Math.Abs(urx - other.urx) < delta && Math.Abs(ury - other.ury) < delta);
        }


        /// <summary>
        /// Overlap of two one-dimensional intervals as [start, end]: (0,10) and (5,15) give [5,10];
        /// (0,3) and (5,8) give null; touching (0,5) and (5,8) give the zero-length [5,5].
        /// </summary>
        private double[] GetIntersects(double low1, double high1,  double low2,double high2)
        {
            var max1 = Math.Max(low1, low2);
            var min1 = Math.Min(high1, high2);
            if (max1 > min1)
            {
                return null;
            }
            return new double[] { max1,min1 };
        }

        public Rectangle Intersect(Rectangle otherRect)
        {
            // Touching edges still yield a rectangle of zero width or height. (0,0,10,10) with
            // (5,5,15,15) gives (5,5,10,10); (0,0,4,4) with (5,0,9,4) returns null. Here top holds
            // the larger lower y and bottom the smaller upper y.
            var left = LLX > otherRect.LLX ? LLX : otherRect.LLX;
            var right = URX < otherRect.URX ? URX : otherRect.URX;
            if (left <= right)
            {
                var top = LLY > otherRect.LLY ? LLY : otherRect.LLY;
                var bottom = URY < otherRect.URY ? URY : otherRect.URY;

                if (top <= bottom)
                    return new Rectangle(left, top, right, bottom, true);
            }

                 return null;
        }

            public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
            {
                return this;
            }

            // Only the argument is normalized, in place, so the caller's rectangle may change;
            // this rectangle's fields are read as they are.
            otherRect.Normalize();

            double left = Math.Min(llx, otherRect.llx),
                   right = Math.Max(urx, otherRect.urx),
                   bottom = Math.Min(lly, otherRect.lly),
                   top = Math.Max(ury, otherRect.ury);
         
            return new Rectangle(left, bottom, right, top,  true);
            
        }
        /// <summary>
        /// Overwrites this rectangle with the overlap. With no overlap the Max/Min step leaves left
        /// above right and Normalize swaps them, so (0,0,4,4) with (6,0,9,4) becomes the gap
        /// (4,0,6,4).
        /// </summary>
        internal void IntersectWith(Rectangle otherRect)
        {
            llx = Math.Max(LLX, otherRect.LLX);
            urx = Math.Min(URX, otherRect.URX);

            lly = Math.Max(LLY, otherRect.LLY);
            ury=Math.Min(URY, otherRect.URY);
            Normalize();
            
        }

            /// <summary>
            /// Only strict comparisons reject, so rectangles that merely share an edge or corner
            /// count as intersecting.
            /// </summary>
            public bool IsIntersect(Rectangle otherRect)
            {
                if (llx > otherRect.URX 
                    || urx  < otherRect.LLX 
               )
                {
                    return false;
                }

                if ( (lly > otherRect.URY) ||
                    (ury < otherRect.LLY)

                )
                {
                    return false;
                }

            return true;
            }


        /// <summary>
        /// By default points on the border are outside; inclusive true counts them as inside.
        /// </summary>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
            {
                return (point.X >= llx  && point.X <= urx &&
                        point.Y >= lly  && point.Y <= ury);
            }
          
            return (point.X > llx  && point.X < urx &&
                    point.Y > lly  && point.Y < ury);
            
        }

            public bool ContainsLine (double x1, double y1, double x2,double y2)
            {
                // Checking both endpoints suffices because the rectangle is convex: a segment with
                // both ends inside lies entirely inside.
                if (ContainsPoint(x1, y1))
                {
                        return ContainsPoint(x2, y2);
                }
                return false;
                    
            }
            /// <summary>
            /// Strict on all four sides, so border points are outside.
            /// </summary>
            public bool ContainsPoint(double x, double y)
            {
                if (x > LLX && 
                    x < URX)
                {
                        if (y > LLY && y< URY)
                        {
                            return true;
                        }
                }
                return false;

            }




        public Point Center()
        {
            return new Point( (llx + urx) / 2, (lly + ury) / 2);
        }

        /// <summary>
        /// Normalizes this rectangle in place first. For a nonzero angle in radians (zero within
        /// 0.0001), other pivots on its lower-left corner and all four rotated corners must lie
        /// inside; at π/2 a 4×2 other at (0,0) checks (0,0), (-2,4), (0,4) and (-2,0). Otherwise
        /// ContainsRectangle decides.
        /// </summary>
        internal bool ContainsRotated(Rectangle other, double angle)
        {
            Normalize();
            if (!FloatComparer.NearlyEqual(angle, 0, 0.0001))
            {
                if (!Contains(other.llx, other.lly)) return false;
                //Check rotated points
                double curr_x = other.llx;
                double curr_y = other.lly;
                
               var x = curr_x + other.Width * Math.Cos(angle) - other.Height * Math.Sin(angle);
               var y = curr_y + other.Width * Math.Sin(angle) + other.Height * Math.Cos(angle);

               if(!Contains(x, y))  return false;
               x = curr_x + other.Width * Math.Cos(angle);
               y = curr_y + other.Width * Math.Sin(angle);
               if (!Contains(x, y)) return false;
               x = curr_x - other.Height * Math.Sin(angle);
               y = curr_y + other.Height * Math.Cos(angle);
               if (!Contains(x, y)) return false;
                return true;
            }
            
            return ContainsRectangle(other);
        }

        /// <summary>
        /// Uses the private Contains, inclusive on the lower and left edges but exclusive on the
        /// upper and right, so (0,0,10,10) does not contain itself because (10,10) is rejected.
        /// </summary>
        internal bool ContainsRectangle(Rectangle other)
        {
            if (!Contains(other.urx, other.ury)
                || !Contains(other.urx, other.lly)
                || !Contains(other.llx, other.ury))
                return false;

            return Contains(other.llx, other.lly);
        }

        private bool Contains(double x, double y)
        {
            if ((x >= LLX)
                && (x < URX))
            {
                if (y >= LLY && y < URY)
                {
                    return true;
                }
            }
            return false;

        }


        /// <summary>
        /// Quarter turns swap x and y of each corner, so (1,2,5,3) becomes (2,1,3,5); other
        /// Rotation values leave the rectangle as it is.
        /// </summary>
        public void Rotate(Rotation angle)
        {
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                var temp = llx;
                llx = lly;
                lly = temp;
                temp = urx;
                urx = ury;
                ury = temp;
            }
        }

        /// <summary>
        /// Accepts degrees from 0 to 360 inclusive and rounds every result to two decimals, which
        /// clears the tiny cosine left at 90°.
        /// </summary>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
            {
                throw new ArgumentOutOfRangeException("angle", "incorrect rotation value");
            }

            double gRad = angle * Math.PI / 180;

            var cx = Math.Round((llx + urx) / 2, 2);
            var cy = Math.Round((lly + ury) / 2, 2);
            // Width and height are swapped before the corners are rebuilt around the center. For
            // (0,0,4,2) at 90°: cx 2, cy 1, w 2, h 4, giving (3,3,1,-1), with corners left
            // unordered; Width becomes 2 and Height 4.
            var w = Height;
            var h = Width;

            llx = Math.Round((cx + (h / 2) * Math.Cos(gRad) + (w/2) * Math.Sin(gRad)), 2);
            lly = Math.Round((cy - (w / 2) * Math.Cos(gRad) + (h / 2) * Math.Sin(gRad)), 2);
            urx = Math.Round((cx - (h / 2) * Math.Cos(gRad) - (w / 2) * Math.Sin(gRad)), 2);
            ury = Math.Round((cy + (w / 2) * Math.Cos(gRad) - (h / 2) * Math.Sin(gRad)), 2);
        }

        /// <summary>
        /// Copies the four coordinates into a new instance, so later changes to one do not affect
        /// the other.
        /// </summary>
        public object Clone()
        {
            return new Rectangle(LLX,LLY,URX,URY,true);
        }

        public Point[] ToPoints()
        {
            
            // Corners run lower-left, upper-left, upper-right, lower-right.
            Point[] points = new Point[4];

            points[0] = new Point(LLX, LLY);
            points[1] = new Point(LLX, URY);
            points[2] = new Point(URX, URY);
            points[3] = new Point(URX, LLY);
            return points;
        }

        /// <summary>
        /// Only the first non-null item is used; later items do not affect the result, and an array
        /// with no non-null item gives Trivial. X/Y and Width/Height are sorted with Min/Max, so X
        /// 5 with width 2 gives an x range of 2 to 5.
        /// </summary>
        internal static Rectangle FromBoundedItems(IRectangle[] polygons)
        {
            IRectangle p0Found = null;
            foreach (IRectangle p in polygons)
                if (p != null)
                {
                    p0Found = p;
                    break;
                }

            if(p0Found == null)
                return Rectangle.Trivial;

            var minX = p0Found.GetX();
            var minY = p0Found.GetY();
            var maxX = p0Found.GetWidth();
            var maxY = p0Found.GetHeight();

            return new Rectangle(Math.Min(minX, maxX), Math.Min(minY, maxY), Math.Max(minX, maxX), Math.Max(minY, maxY),
                true);
        }
        
        /// <summary>
        /// Starts as a zero-size rectangle at the first point and widens it for each further point:
        /// (1,5), (3,2), (0,4) give (0,2,3,5). An empty array gives Trivial.
        /// </summary>
        internal static Rectangle FromPoints(Point[] points)
        {
            if (points.Length == 0)
                return Rectangle.Trivial;
            
            var rect = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
            
            for (int i = 1; i < points.Length; i++)
            {
                if (points[i].X < rect.LLX)
                    rect.LLX = points[i].X;

                if (points[i].X > rect.URX)
                    rect.URX = points[i].X;

                if (points[i].Y < rect.LLY)
                    rect.LLY = points[i].Y;

                if (points[i].Y > rect.URY)
                    rect.URY = points[i].Y;
            }

            return rect;
        }

        internal double GetArea()
        {
            return Width * Height;
        }

        /// <summary>
        /// Shifts both corners by the same amount, so Width and Height stay the same.
        /// </summary>
        public void MoveBy(double dx, double dy)
        {
            this.LLX += dx;
            this.LLY += dy;
            this.URX += dx;
            this.URY += dy;
        }

        /// <summary>
        /// Each coordinate is clamped to the Int16 range on its own: 40000 becomes 32767 and -40000
        /// becomes -32768.
        /// </summary>
        internal void ClampToInt16Range()
        {
            this.llx = ClampToInt16Range(this.llx);
            this.lly = ClampToInt16Range(this.lly);
            this.urx = ClampToInt16Range(this.urx);
            this.ury = ClampToInt16Range(this.ury);
        }
        
        /// <summary>
        /// NaN passes through unchanged because both comparisons with NaN are false.
        /// </summary>
        private double ClampToInt16Range(double x)
        {
            if (x < short.MinValue)
                return short.MinValue;
            if (x > short.MaxValue)
                return short.MaxValue;
            return x;
        }
    }
}
