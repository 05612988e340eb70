using System;

namespace DraneZo
{
    /// <summary>
    /// Structure for representing rectangle.
    /// </summary>
    public sealed partial class Rectangle: ICloneable
    {
        double llx;
        double lly;
        double urx;
        double ury;

        bool isempty;


        /// <summary>
        /// Corner order is checked only when isEmpty is false: a lower-left coordinate above its
        /// upper-right partner throws ArgumentException. When isEmpty is true the check is skipped
        /// and the corners are reordered instead.
        /// </summary>
        private Rectangle(double absX, double absY, double urX, double urY, bool createEmptyBox, bool isEmpty)
        {
            if (!isEmpty)
            {
                if (absX > urX) throw new ArgumentException("absX > urX");
                if (absY > urY) throw new ArgumentException("absY > urY");
            }
            
            llx = absX;
            lly = absY;
            urx = urX;
            ury = urY;
            // The stored empty flag comes from createEmptyBox, not from isEmpty, so the two
            // arguments can differ.
            isempty = createEmptyBox;

            if (isEmpty)
                CheckInvert();
        }

        /// <summary>
        /// Shared instance built with both flags true, so it skips validation, reports IsEmpty as
        /// true and has all coordinates 0.
        /// </summary>
        public static Rectangle Empty = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// Returns width of the rectangle.
        /// </summary>
        public double Width => Math.Abs(UpperRightX - LowerLeftX);

        /// <summary>
        /// Returns height of the rectangle.
        /// </summary>
        public double Height => Math.Abs(UpperRightY - LowerLeftY);

        /// <summary>
        /// Gets or sets lower left X coordinate.
        /// </summary>
        public double LowerLeftX { get { return llx; } set { llx = value; } }

        /// <summary>
        /// Gets or sets lower left Y coordinate.
        /// </summary>
        public double LowerLeftY { get { return lly; } set { lly = value; } }

        /// <summary>
        /// Gets or sets upper right X coordinate.
        /// </summary>
        public double UpperRightX { get { return urx; } set { urx = value; } }

        /// <summary>
        /// Gets or sets upper right Y coordinate.
        /// </summary>
        public double UpperRightY { get { return ury; } set { ury = value; } }

        /// <summary>
        /// Reorders the corners so lower-left holds the minimum and upper-right the maximum on each
        /// axis, e.g. (10, 5, 2, 8) becomes (2, 5, 10, 8). Width and Height keep their values since
        /// they use absolute differences.
        /// </summary>
        private void CheckInvert()
        {
            double tl = Math.Min(llx, urx);
            double bt = Math.Min(lly, ury);
            double tr = Math.Max(llx, urx);
            double bb = Math.Max(lly, ury);

            llx = tl;
            lly = bt;
            urx = tr;
            ury = bb;
        }

        /// <summary>
        /// The int casts truncate toward zero, e.g. LowerLeftX 10.7 and Width 5.9 give X 10 and
        /// Width 5. LowerLeftY goes into the Y slot as is, matching FromRect, which reads Top as
        /// the lower-left Y.
        /// </summary>
        public System.Drawing.Rectangle ToRect()
        {
            return new System.Drawing.Rectangle((int)LowerLeftX, (int)LowerLeftY, (int)Width, (int)Height);
        }

        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LowerLeftX, (float)LowerLeftY, (float)Width, (float)Height);
        }

        /// <summary>
        /// Creates DraneZo rectangle from system rectangle.
        /// </summary>
        /// <param name="src">System rectangle</param>
        /// <returns>DraneZo rectangle</returns>
        public static Rectangle FromRect(System.Drawing.Rectangle src) { return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true); }

        /// <summary>
        /// Creates DraneZo rectangle from system rectangle.
        /// </summary>
        /// <param name="src">System rectangle</param>
        /// <returns>DraneZo rectangle</returns>
        public static Rectangle FromRect(System.Drawing.RectangleF src) { return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true); }


        /// <summary>
        /// Builds the four numbers in lower-left X, lower-left Y, upper-right X, upper-right Y
        /// order, the same order ToString writes and Parse reads.
        /// </summary>
        internal AnnotationObjectWrapper ToPdfArray(IObjectOwner owner)
        {
            PdfObject[] arr = new PdfObject[] {
			      new PdfNumber(LowerLeftX),
				  new PdfNumber(LowerLeftY),
				  new PdfNumber(UpperRightX),
				  new PdfNumber(UpperRightY)
            };

            AnnotationObjectWrapper retval = new AnnotationObjectWrapper(owner, arr);

            return retval;
        }

        /// <summary>
        /// Overrides ToString() method 
        /// </summary>
        /// <returns>String representing rectangle</returns>
        public override string ToString()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            // Invariant culture keeps the decimal separator a period, so commas only separate
            // values and Parse can read the text back. At most four decimals are kept: 1.23456 is
            // written as 1.2346 and 3 as 3.
            return string.Format(culture, "{0:####0.####}, {1:####0.####}, {2:####0.####}, {3:####0.####}", LowerLeftX, LowerLeftY, UpperRightX, UpperRightY);
        }


        /// <summary>
        /// Parses string and creates rectangle from it. String format is '0.001, 0.00004, 0.1666666, 0.1666449' 
        /// (my_x1, my_y1, my_x2, my_y2)
        /// </summary>
        /// <param name="value">String to parse</param>
        /// <returns>Parsed rectangle</returns>
        public static Rectangle Parse(string value)
        {
            double llx, lly;

            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

            try
            {
                // Only the first four comma-separated parts are read; any further parts are
                // ignored. Spaces after the commas are accepted by double.Parse.
                string[] arr = value.Split(new char[] { ',' });
                llx = double.Parse(arr[0], culture);
                lly = double.Parse(arr[1], culture);
                double urx = double.Parse(arr[2], culture);
                double ury = double.Parse(arr[3], culture);

                Rectangle rect = new Rectangle(llx, lly, urx, ury, true);
                return rect;
            }
            catch (Exception)
            {
                // Any failure is reported as PdfException, whether it is a null string, fewer than
                // four parts, a bad number or an error while constructing the rectangle.
                throw new PdfException("Incorrect rectangle value");
            }
        }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Gets trivial rectangle with (0, 0) - (0, 0) coordinates 
        /// </summary>
        public static Rectangle Trivial { get { return new Rectangle(0, 0, 0, 0, true); } }

        /// <summary>
        /// Returns if the rectangle is trivial.
        /// </summary>
        public bool IsTrivial
        {
            // Exact comparison with 0. The empty flag is not consulted.
            get { return LowerLeftX == 0 && LowerLeftY == 0 && UpperRightX == 0 && UpperRightY == 0; }
        }

        /// <summary>
        /// Returns true if rectangle is empty.
        /// </summary>
        public bool IsEmpty { get { return isempty; } }

        /// <summary>
        /// Returns value indicating if the rectangle is point i.e does not have 
        /// width and height different from 0.
        /// </summary>
        public bool IsPoint { get { return PdfHelpers.dalz(LowerLeftX, UpperRightX) && PdfHelpers.dalz(LowerLeftY, UpperRightY); } }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">Object to check.</param>
        /// <returns>True if the specified object is equal to the current object, otherwise, false.</returns>
        public bool Equals(Rectangle other)
        {
            // Exact double comparison on all four coordinates. other must not be null, and the
            // empty flag is not compared.
            return
                LowerLeftX == other.LowerLeftX &&
                LowerLeftY == other.LowerLeftY &&
                UpperRightX == other.UpperRightX &&
                UpperRightY == other.UpperRightY;
        }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

        /// <summary>
        /// Checks whether rectangle is near to another rectangle within specified delta.
        /// </summary>
        /// <param name="other">Other rectangle</param>
        /// <param name="delta">Delta value</param>
        /// <returns>True if one rectangle is near to another within specified delta.</returns>
        public bool NearEquals(Rectangle other, double delta)
        {
            // Strict less-than, so a delta of 0 never matches. With delta 0.5, a difference of
            // exactly 0.5 on any coordinate fails.
            return
                Math.Abs(LowerLeftX - other.LowerLeftX) < delta &&
                Math.Abs(LowerLeftY - other.LowerLeftY) < delta &&
                Math.Abs(UpperRightX - other.UpperRightX) < delta &&
                Math.Abs(UpperRightY - other.UpperRightY) < delta;
        }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Overlap of the ranges [x11, x12] and [x21, x22], or null when they are disjoint.
        /// Touching ranges give a zero-length result: [0, 2] and [2, 5] give [2, 2].
        /// </summary>
        private double[] Intersect(double x11, double x12, double x21, double x22)
        {
            double x1 = Math.Max(x11, x21);
            double x2 = Math.Min(x12, x22);
            if (x1 > x2)
                return null;

            return new double[] { x1, x2 };
        }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

        /// <summary>
        /// Finds intersection with the other rectangle.
        /// </summary>
        /// <param name="otherRect">Other rectangle</param>
        /// <returns>Rectangle representing intersection, or null if rectangles do not intersect.</returns>        
        public Rectangle Intersect(Rectangle otherRect)
        {
            // Both rectangles are taken as having ordered corners. Edges that only touch still
            // intersect and yield a zero-width or zero-height rectangle rather than null.
            double llx = this.LowerLeftX > otherRect.LowerLeftX ? this.LowerLeftX : otherRect.LowerLeftX;
            double urx = this.UpperRightX < otherRect.UpperRightX ? this.UpperRightX : otherRect.UpperRightX;

            if (llx <= urx)
            {
                double lly = this.LowerLeftY > otherRect.LowerLeftY ? this.LowerLeftY : otherRect.LowerLeftY;
                double ury = this.UpperRightY < otherRect.UpperRightY ? this.UpperRightY : otherRect.UpperRightY;

                if (lly <= ury)
                    return new Rectangle(llx, lly, urx, ury, true);
            }

            return null;
        }

        /// <summary>
        /// Joins the other rectangle with this one. 
        /// Resulting rectangle would contain both rectangles.
        /// </summary>
        /// <param name="otherRect">Other rectangle</param>
        /// <returns>Rectangle including this and other rectangles.</returns>        
        public Rectangle Join(Rectangle otherRect)
        {
            // A null argument returns this same instance, not a copy.
            if (otherRect == null) return this;

            // Reorders the argument's corners in place, so the caller's rectangle can change. This
            // rectangle's corners are used as they are.
            otherRect.CheckInvert();

            double left = Math.Min(LowerLeftX, otherRect.LowerLeftX);
            double right = Math.Max(UpperRightX, otherRect.UpperRightX);
            double top = Math.Min(LowerLeftY, otherRect.LowerLeftY);
            double bottom = Math.Max(UpperRightY, otherRect.UpperRightY);

            Rectangle retval = new Rectangle(left, top, right, bottom, true);
            return retval;
        }

        /// <summary>
        /// Overwrites this rectangle in place; the final reorder keeps the stored corners ordered.
        /// </summary>
        internal void SetIntersection(Rectangle other)
        {
            llx = Math.Max(LowerLeftX, other.LowerLeftX);
            urx = Math.Min(UpperRightX, other.UpperRightX);
            lly = Math.Max(LowerLeftY, other.LowerLeftY);
            ury = Math.Min(UpperRightY, other.UpperRightY);

            CheckInvert();
        }

        /// <summary>
        /// Checks whether the rectangle intersects other rectangle.
        /// </summary>
        /// <param name="otherRect">Other rectangle</param>
        /// <returns>True if one rectangle intersects another.</returns>        
        public bool IsIntersect(Rectangle otherRect)
        {
            // Inclusive bounds: rectangles sharing only an edge or a corner count as intersecting,
            // in line with Intersect, which returns a degenerate rectangle for them.
            if (LowerLeftX > otherRect.UpperRightX || UpperRightX < otherRect.LowerLeftX)
                return false;

            if (LowerLeftY > otherRect.UpperRightY || UpperRightY < otherRect.LowerLeftY)
                return false;

            return true;
        }

        /// <summary>
        /// Checks whether the rectangle contains specifies point.
        /// </summary>
        /// <param name="point">Point</param>
        /// <returns>True if the rectangle contains the point, otherwise, false.</returns>
        public bool Contains(Point point)
        {
            // Strict bounds: a point lying on any edge is outside.
            if (point.X <= LowerLeftX ||
                point.X >= UpperRightX ||
                point.Y <= LowerLeftY ||
                point.Y >= UpperRightY)
                return false;

            return true;
        }

        /// <summary>
        /// Checks whether the rectangle contains line from the point (x1, y1) to the point (x2, y2).
        /// </summary>
        /// <param name="x1">Coordinate X of the first point of the line</param>
        /// <param name="y1">Coordinate Y of the first point of the line</param>
        /// <param name="x2">Coordinate X of the second point of the line</param>
        /// <param name="y2">Coordinate Y of the second point of the line</param>
        /// <returns>True if the rectangle contains the line, otherwise, false.</returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Both endpoints strictly inside is enough, because a rectangle is convex and so holds
            // the whole segment between them.
            if (ContainsPoint(x1, y1) &&
                ContainsPoint(x2, y2))
                return true;
            return false;
        }

        /// <summary>
        /// Checks whether the rectangle contains specifies point.
        /// </summary>
        /// <param name="x">Point x coordinate</param>
        /// <param name="y">Point y coordinate</param>
        /// <returns>True if the rectangle contains the point, otherwise, false.</returns>
        public bool ContainsPoint(double x, double y)
        {
            if (x <= LowerLeftX ||
                x >= UpperRightX ||
                y <= LowerLeftY ||
                y >= UpperRightY)
                return false;

            return true;
        }

        /// <summary>
        /// Returns rectangle center.
        /// </summary>
        /// <returns>Point representing center of the rectangle</returns>
        public Point Center()
        {
            return new Point((LowerLeftX + UpperRightX) / 2, (LowerLeftY + UpperRightY) / 2);
        }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Tests whether box, turned by radians about its lower-left corner, lies within this
        /// rectangle. Corners go through ContainsPointPrimitive, so the lower and left edges count
        /// as inside and the upper and right edges do not.
        /// </summary>
        internal bool IsInsideRotated(Rectangle box, double radians)
        {
            // Reorders this rectangle first so the bounds checks below see ordered corners.
            CheckInvert();

            if (!ByteConverter.gsja(radians, 0, 0.0001))
            {
                //use 4 points  scenario

                //first test points will be 4 corners of the Acroform Field (Widget) Rectangle. Why 4? because this field can be rotated by user
                //at different angle with respect to page rotation
                //for Hit testing
                if (!ContainsPointPrimitive(box.LowerLeftX, box.LowerLeftY))
                {
                    return false;
                }

                //now we need to rotate 4 points by with inputted angle
                double llxnew = box.LowerLeftX;
                double llynew = box.LowerLeftY;
                // Corner opposite the lower-left: the (Width, Height) offset rotated by radians.
                // For radians π/2 and a box at (0, 0) sized 4 by 2 it is (-2, 4).
                double ulxnew = llxnew + box.Width * Math.Cos(radians) - box.Height * Math.Sin(radians);
                double ulynew = llynew + box.Width * Math.Sin(radians) + box.Height * Math.Cos(radians);

                if (!ContainsPointPrimitive(ulxnew, ulynew))
                {
                    return false;
                }

                // End of the width edge: (Width, 0) rotated, which is (0, 4) in the same example.
                ulxnew = llxnew + box.Width * Math.Cos(radians);
                ulynew = llynew + box.Width * Math.Sin(radians);
                if (!ContainsPointPrimitive(ulxnew, ulynew))
                {
                    return false;
                }

                // End of the height edge: (0, Height) rotated, which is (-2, 0) in the same
                // example.
                ulxnew = llxnew - box.Height * Math.Sin(radians);
                ulynew = llynew + box.Height * Math.Cos(radians);
                if (!ContainsPointPrimitive(ulxnew, ulynew))
                {
                    return false;
                }
                return true;
            }

            //use 2 points only
            else
            {
                // In this branch the four unrotated corners of box are tested.
                return ContainsCorners(box);
            }

        }

        /// <summary>
        /// All four corners of box must pass ContainsPointPrimitive; the first failing corner ends
        /// the test.
        /// </summary>
        internal bool ContainsCorners(Rectangle box)
        {
            if (!ContainsPointPrimitive(box.UpperRightX, box.UpperRightY))
            {
                return false;
            }

            if (!ContainsPointPrimitive(box.UpperRightX, box.LowerLeftY))
            {
                return false;
            }

            if (!ContainsPointPrimitive(box.LowerLeftX, box.UpperRightY))
            {
                return false;
            }

            if (!ContainsPointPrimitive(box.LowerLeftX, box.LowerLeftY))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Half-open test: the lower and left edges are inside, the upper and right edges are not.
        /// A box whose right edge equals this rectangle's right edge therefore fails
        /// ContainsCorners.
        /// </summary>
        private bool ContainsPointPrimitive(double urxnew, double urynew)
        {
            if (urxnew < LowerLeftX || urxnew >= UpperRightX)
            {
                return false; // x is not correct
            }

            if (urynew < LowerLeftY || urynew >= UpperRightY)
            {
                return false; // y is not correct
            }

            return true;
        }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

        /// <summary>
        /// Modifies current rectangle to fit page having rotation angle
        /// </summary>
        /// <param name="angle">Rotation angle</param>
        public void Rotate(Rotation angle)
        {
            // Only 90 and 270 change anything: the X and Y values of each corner are exchanged,
            // e.g. (0, 0, 612, 792) becomes (0, 0, 792, 612). Other angles leave the rectangle
            // unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double temp = llx;
                llx = lly;
                lly = temp;

                temp = urx;
                urx = ury;
                ury = temp;
            }
        }

        /// <summary>
        /// Modifies current rectangle to fit page having rotation angle
        /// </summary>
        /// <param name="angle">Rotation angle</param>
        public void Rotate(int angle)
        {
            // Both 0 and 360 are accepted.
            if (angle < 0 || angle > 360)
                throw new ArgumentOutOfRangeException("angle", "Angle must be a value between 0 and 360.");

            double rad = (angle * System.Math.PI) / 180.0;
            double cx, cy, width, height;
            // The center is taken before any field is overwritten and is rounded to two decimals.
            cx = System.Math.Round((llx + urx) / 2.0, 2);
            cy = System.Math.Round((lly + ury) / 2.0, 2);
            // Width and Height read the fields, so they must be captured before the assignments
            // below change them.
            width = Width;
            height = Height;
            // Each new coordinate is rounded to two decimals.
            llx = System.Math.Round(cx + (((width / 2.0) * System.Math.Cos(rad)) + ((height / 2.0) * System.Math.Sin(rad))), 2);
            lly = System.Math.Round(cy - ((height / 2.0) * System.Math.Cos(rad)) + ((width / 2.0) * System.Math.Sin(rad)), 2);
            urx = System.Math.Round(cx - (((width / 2.0) * System.Math.Cos(rad)) + ((height / 2.0) * System.Math.Sin(rad))), 2);
            ury = System.Math.Round(cy + (((height / 2.0) * System.Math.Cos(rad)) - ((width / 2.0) * System.Math.Sin(rad))), 2);
        }
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Copies the four coordinates into a new instance, so later changes to either rectangle
        /// leave the other untouched.
        /// </summary>
        public object Clone()
        {
            Rectangle rect = new Rectangle(LowerLeftX, LowerLeftY, UpperRightX, UpperRightY, true);
            return rect;
        }

        /// <summary>
        /// Corners in order: lower-left, upper-left, upper-right, lower-right.
        /// </summary>
        public Point[] ToPoints()
        {
            Point[] p = new Point[4];
            p[0] = new Point(LowerLeftX, LowerLeftY);
            p[1] = new Point(LowerLeftX, UpperRightY);
            p[2] = new Point(UpperRightX, UpperRightY);
            p[3] = new Point(UpperRightX, LowerLeftY);

            return p;
        }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

        /// <summary>
        /// Only the first non-null element is used and later elements are ignored. An empty or
        /// all-null array gives a new trivial rectangle.
        /// </summary>
        internal static Rectangle GetBoundingBox(IRangeValues[] ges)
        {
            //find first not null
            IRangeValues ge = null;
            for (int i = 0; i < ges.Length; i++)
            {
                if (ges[i] != null)
                {
                    ge = ges[i];
                    break;
                }
            }

            if (ge == null) return Trivial;

            double x1 = ge.GetMinimum();
            double y1 = ge.GetMaximum();
            double x2 = ge.GetStep();
            double y2 = ge.GetDefault();

            // GetMinimum and GetStep supply the X pair, GetMaximum and GetDefault the Y pair. Min
            // and Max order each pair, so the values may arrive in either order.
            return new Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2), true);
        }

        /// <summary>
        /// Smallest rectangle holding all points, e.g. (3, 1) and (0, 4) give (0, 1, 3, 4). An
        /// empty array gives a new trivial rectangle.
        /// </summary>
        internal static Rectangle FromPoints(Point[] pts)
        {
            if (pts.Length == 0)
                return Trivial;

            Rectangle rect = new Rectangle(pts[0].X, pts[0].Y, pts[0].X, pts[0].Y, true);

            // Starting at 0 re-checks the seed point, which changes nothing.
            for (int i = 0; i < pts.Length; i++)
            {
                if (pts[i].X < rect.LowerLeftX)
                    rect.LowerLeftX = pts[i].X;
                if (pts[i].X > rect.UpperRightX)
                    rect.UpperRightX = pts[i].X;
                if (pts[i].Y < rect.LowerLeftY)
                    rect.LowerLeftY = pts[i].Y;
                if (pts[i].Y > rect.UpperRightY)
                    rect.UpperRightY = pts[i].Y;
            }

            return rect;
        }
    }
}
