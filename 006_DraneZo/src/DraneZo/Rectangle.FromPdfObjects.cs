namespace DraneZo
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Defines a rectangle.
    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        /// <summary>
        /// Lower left x-coordinate
        /// </summary>
        private double llx;

        /// <summary>
        /// Lower left y-coordinate
        /// </summary>
        private double lly;

        /// <summary>
        /// Upper right x-coordinate
        /// </summary>
        private double urx;

        /// <summary>
        /// Upper right y-coordinate
        /// </summary>
        private double ury;

        /// <summary>
        /// Determines if a rectangle will be called empty.
        /// </summary>
        private bool empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.Rectangle"/> class.
        /// </summary>
        /// <param name='llx'>Lower left x-coordinate</param>
        /// <param name='lly'>Lower left y-coordinate</param>
        /// <param name='urx'>Upper right x-coordinate</param>
        /// <param name='ury'>Upper right y-coordinate</param>
        /// <param name="empty">Whether the rectangle is marked as empty.</param>
        /// <param name='trivial'>Skips the coordinate checks and normalizes the coordinates instead.</param>
        private Rectangle(double llx, double lly, double urx, double ury, bool empty, bool trivial)
        {
            // With trivial false the corners must already be ordered, or ArgumentException is
            // thrown. With trivial true any order is accepted, and Normalize sorts it after the
            // fields are set: (5,0,2,3) becomes (2,0,5,3).
            if (!trivial)
            {
                if (llx > urx)
                {
                    throw new ArgumentException("llx > urx!");
                }

                if (lly > ury)
                {
                    throw new ArgumentException("lly > ury!");
                }
            }

            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
            this.empty = empty;

            if (trivial)
            {
                Normalize();
            }
        }

        /// <summary>
        /// Stores the shared empty rectangle.
        /// </summary>
        private static Rectangle empty_rect = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// Gets the width of the rectangle.
        /// </summary>
        /// <value>A double value specifying the width.</value>
        /// <remarks>
        /// This is the absolute value of the difference between "URX-LLX".
        /// </remarks>
        public double Width
        {
            get
            {
                // Math.Abs keeps the width non-negative even when the setters or Rotate(int) leave
                // LLX above URX: LLX 10 and URX 4 give 6.
                return Math.Abs(URX - LLX);
            }
        }

        /// <summary>
        /// Gets the height of the rectangle.
        /// </summary>
        /// <value>A double value specifying the height.</value>
        /// <remarks>
        /// This is the absolute value of the difference between "URY-LLY".
        /// </remarks>
        public double Height
        {
            get
            {
                return Math.Abs(URY - LLY);
            }
        }

        /// <summary>
        /// Gets or sets the lower left x-coordinate value.
        /// </summary>
        /// <value>A double value specifying the lower left x-coordinate field.</value>
        public double LLX
        {
            get
            {
                return this.llx;
            }

            // The setters write the field directly with no ordering check, so a rectangle can hold
            // LLX > URX until Normalize runs.
            set
            {
                llx = value;
            }
        }

        /// <summary>
        /// Gets or sets the lower left y-coordinate value.
        /// </summary>
        /// <value>A double value specifying the lower left y-coordinate field.</value>
        public double LLY
        {
            get
            {
                return this.lly;
            }

            set
            {
                lly = value;
            }
        }

        /// <summary>
        /// Gets or sets the upper right x-coordinate value.
        /// </summary>
        /// <value>A double value specifying the upper right x-coordinate field.</value>
        public double URX
        {
            get
            {
                return this.urx;
            }

            set
            {
                urx = value;
            }
        }

        /// <summary>
        /// Gets or sets the upper right y-coordinate value.
        /// </summary>
        /// <value>A double value specifying the upper right y-coordinate field.</value>
        public double URY
        {
            get
            {
                return this.ury;
            }

            set
            {
                ury = value;
            }
        }

        /// <summary>
        /// Orders the coordinates so that the lower left corner lies below and left of the upper right corner.
        /// </summary>
        private void Normalize()
        {
            // Results go to locals first, since writing this.llx before computing urx would lose
            // the original value. Example: llx 5, urx 2 becomes llx 2, urx 5.
            double llx, lly, urx, ury;

            llx = Math.Min(this.llx, this.urx);
            lly = Math.Min(this.lly, this.ury);
            urx = Math.Max(this.llx, this.urx);
            ury = Math.Max(this.lly, this.ury);

            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
        }

        /// <summary>
        /// Returns a value that specifies rectangle converted to a System.Drawing.Rectangle object.
        /// </summary>
        /// <returns>A System.Drawing.Rectangle object that represents the rectangle.</returns>
        public System.Drawing.Rectangle ToRect()
        {
            // Each cast truncates toward zero on its own. LLX 1.9, LLY 0.5, URX 5.6, URY 3.0 give
            // x 1, y 0, width 3, height 2. LLY becomes the drawing Y with no flip of the vertical
            // axis.
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }

        /// <summary>
        /// Returns a value that specifies rectangle converted to a System.Drawing.RectangleF object.
        /// </summary>
        /// <returns>A System.Drawing.RectangleF object that represents the rectangle.</returns>
        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }

        /// <summary>
        /// To rects. Creates DraneZo.Rectangle from System.Drawing.Rectangle
        /// </summary>
        /// <param name='src'>System.Drawing.Rectangle src</param>
        /// <returns>DraneZo.Rectangle </returns>
        public static DraneZo.Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // The drawing rectangle's Top is taken as the lower y and Top + Height as the upper y,
            // mirroring ToRect.
            return new Rectangle(
                                 src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// From (System.Drawing.RectangleF) Rect. Creates DraneZo.Rectangle from System.Drawing.RectangleF
        /// </summary>
        /// <param name='src'>System.Drawing.RectangleF src</param>
        /// <returns>DraneZo.Rectangle</returns>
        public static DraneZo.Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(
                                 src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Returns the rectangle converted to a PDF array.
        /// </summary>
        /// <param name='provider'>The node the array belongs to.</param>
        /// <returns>A PdfArray object that represents the rectangle as separate elements.</returns>
        internal PdfArray ToPdfArray(INodeBase provider)
        {
            var converter = provider;
            IDocumentNode[] pdfObjects = new IDocumentNode[4];
            // Written in the order llx, lly, urx, ury, the same order ToPdfString uses.
            pdfObjects[0] = new PdfNumber(llx);
            pdfObjects[1] = new PdfNumber(lly);
            pdfObjects[2] = new PdfNumber(urx);
            pdfObjects[3] = new PdfNumber(ury);
            PdfArray returnedPdfArray = new PdfArray(converter, pdfObjects);
            return returnedPdfArray;
        }

        #region overide methods               

        /// <summary>
        /// Returns a string that represents the current rectangle.
        /// </summary>
        /// <returns>A String that represents the current rectangle.</returns>
        public override string ToString()
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // "f" with no precision takes the invariant culture's two decimal digits, so (0, 0,
            // 10.5, 20) prints "[0.00 0.00 10.50 20.00]".
            return string.Format(ci, "[{0:f} {1:f} {2:f} {3:f}]", this.llx, this.lly, this.urx, this.ury);
        }

        /// <summary>
        /// Represents the rectangle as a PDF string.
        /// </summary>
        /// <returns>Rectangle PDF string "llx lly urx ury".</returns>
        internal string ToPdfString()
        {
            // Each value is rounded to two decimals with a dot separator in any culture, space
            // separated and without brackets: 3.14159 prints "3.14".
            return this.llx.ToString("f2", System.Globalization.CultureInfo.InvariantCulture) + " "
                + this.lly.ToString("f2", System.Globalization.CultureInfo.InvariantCulture) + " "
                + urx.ToString("f2", System.Globalization.CultureInfo.InvariantCulture) + " "
                + ury.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses the specified string and creates a new rectangle object.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>New rectangle object. </returns>
        /// <exception cref="DraneZo.PdfException">
        /// Thrown when the value cannot be parsed.
        /// </exception>
        public static Rectangle Parse(string value)
        {
            CultureInfo fmt = CultureInfo.InvariantCulture;
            try
            {
                // Expects comma-separated values such as "0,0,100,50". Only the first four fields
                // are read; any beyond them are ignored. A null string, fewer than four fields or
                // a bad number all end in the catch below.
                string[] coordinates = value.Split(new char[] { ',' });
                double lowerLeftX = double.Parse(coordinates[0], fmt);
                double lowerLeftY = double.Parse(coordinates[1], fmt);
                double upperRightX = double.Parse(coordinates[2], fmt);
                double upperRightY = double.Parse(coordinates[3], fmt);
                return new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
            }
            catch (System.Exception)
            {
                // Every failure is reported as the same PdfException, and the original exception
                // is not attached.
                throw new PdfException("Invalid input parameter!");
            }
        }

        #endregion

        #region status property methods

        /// <summary>
        /// Gets the empty rectangle.
        /// </summary>
        /// <value>A Rectangle object that represents an actually empty rectangle.</value>
        public static Rectangle Empty
        {
            // Every call returns the same shared instance, and the coordinate setters are public,
            // so changing its coordinates changes Empty for every user.
            get { return empty_rect; }
        }

        /// <summary>
        /// Gets the trivial rectangle.
        /// </summary>
        /// <value>A Rectangle object that represents a trivial empty rectangle.</value>
        public static Rectangle Trivial
        {
            get
            {
                // Built fresh on each call, so a caller may change the result without affecting
                // others.
                return new Rectangle(0, 0, 0, 0, true);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is trivial.
        /// </summary>
        /// <value><c>true</c> if this instance is trivial; otherwise, <c>false</c>.</value>
        public bool IsTrivial
        {
            get
            {
                // Only the coordinates are compared; the empty flag plays no part.
                if (LLX == 0 && LLY == 0 && URX == 0 && URY == 0)
                {
                    return true;
                }

                return false;
            }
        }


        #endregion

        #region status properties

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get
            {
                // Reflects only the flag given at construction. A zero-size rectangle is not empty
                // unless it was built that way.
                return this.empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is point.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is point; otherwise, <c>false</c>.
        /// </value>
        public bool IsPoint
        {
            get
            {
                if (StreamCopier.eces(LLX, URX))
                {
                    return StreamCopier.eces(LLY, URY);
                }

                return false;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if all coordinates are equal; otherwise, <c>false</c>.</returns>
        public bool Equals(Rectangle other)
        {
            // Exact double comparison of the four coordinates; the empty flag is not compared. A
            // null argument throws NullReferenceException.
            if (LLX == other.LLX
                && LLY == other.LLY
                && URX == other.URX
                && URY == other.URY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nears the equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="delta">The delta.</param>
        /// <returns><c>true</c> if all coordinates differ by less than the delta; otherwise, <c>false</c>.</returns>
        public bool NearEquals(Rectangle other, double delta)
        {
            // Strict less-than: a delta of 0 never matches, even for equal rectangles. With delta
            // 0.01, a difference of 0.005 passes and 0.01 fails.
            if ((System.Math.Abs(LLX - other.LLX) < delta)
                && (System.Math.Abs(LLY - other.LLY) < delta)
                && (System.Math.Abs(URX - other.URX) < delta)
                && (System.Math.Abs(URY - other.URY) < delta))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Intersections the range.
        /// </summary>
        /// <param name="x1">The x1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="x3">The x3.</param>
        /// <param name="x4">The x4.</param>
        /// <returns>The common range, or null if the ranges do not overlap.</returns>
        private double[] IntersectionRange(double x1, double x2, double x3, double x4)
        {
            double lower = System.Math.Max(x1, x3);
            double upper = System.Math.Min(x2, x4);
            // Ranges that meet at a single value give a zero-length range, not null: [0,5] and
            // [5,9] give [5,5].
            return lower > upper ? null : new double[] { lower, upper };
        }

        /// <summary>
        /// Intersects the specified other rect.
        /// </summary>
        /// <param name="otherRect">The other rect.</param>
        /// <returns>The intersection, or null if the rectangles do not intersect.</returns>
        public DraneZo.Rectangle Intersect(Rectangle otherRect)
        {
            // Assumes both rectangles have LLX <= URX and LLY <= URY. Edges that only touch still
            // intersect: (0,0,10,10) with (10,0,20,10) gives the zero-width (10,0,10,10). Null
            // comes back only when the rectangles are separated.
            double llx = this.LLX > otherRect.LLX ? this.LLX : otherRect.LLX;
            double urx = this.URX < otherRect.URX ? this.URX : otherRect.URX;
            if (llx <= urx)
            {
                double lly = this.LLY > otherRect.LLY ? this.LLY : otherRect.LLY;
                double ury = this.URY < otherRect.URY ? this.URY : otherRect.URY;
                if (lly <= ury)
                {
                    return new Rectangle(llx, lly, urx, ury, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Joins the specified other rect.
        /// </summary>
        /// <param name="otherRect">The other rect.</param>
        /// <returns>Joined <see cref="DraneZo.Rectangle"/>.</returns>
        public DraneZo.Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
            {
                // Returns this same instance, not a copy.
                return this;
            }

            // Normalizes the argument in place, so the caller's rectangle may have its corners
            // reordered. This instance is read as it is.
            otherRect.Normalize();
            double llx = System.Math.Min(this.LLX, otherRect.LLX);
            double urx = System.Math.Max(this.URX, otherRect.URX);
            double lly = System.Math.Min(this.LLY, otherRect.LLY);
            double ury = System.Math.Max(this.URY, otherRect.URY);
            return new Rectangle(llx, lly, urx, ury, true);
        }

        /// <summary>
        /// Intersects this instance with the specified rectangle.
        /// </summary>
        /// <param name="a">A <see cref="DraneZo.Rectangle"/>.</param>
        internal void IntersectWith(Rectangle a)
        {
            // Updates this instance in place. If the ranges do not overlap, Normalize swaps the
            // bounds. So x ranges [0,2] and [5,8] leave llx 2 and urx 5, the gap between them,
            // rather than an empty result.
            llx = System.Math.Max(this.LLX, a.LLX);
            urx = System.Math.Min(this.URX, a.URX);
            lly = System.Math.Max(this.LLY, a.LLY);
            ury = System.Math.Min(this.URY, a.URY);
            Normalize();
        }

        /// <summary>
        /// Determines whether the specified other rect is intersect.
        /// </summary>
        /// <param name="otherRect">The other rect.</param>
        /// <returns>
        /// 	<c>true</c> if the specified other rect is intersect; otherwise, <c>false</c>.
        /// </returns>
        public bool IsIntersect(DraneZo.Rectangle otherRect)
        {
            // Closed test: touching edges count, matching Intersect, which returns a zero-size
            // rectangle for them.
            if (this.LLX <= otherRect.URX && this.URX >= otherRect.LLX)
            {
                if (this.LLY <= otherRect.URY && this.URY >= otherRect.LLY)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether the point lies inside the rectangle.
        /// If inclusive is true, points on the border are counted as inside.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="inclusive">Whether the border belongs to the rectangle.</param>
        /// <returns><c>true</c> if the point lies inside; otherwise, <c>false</c>.</returns>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
            {
                if (point.X >= this.LLX && point.X <= this.URX && point.Y >= this.LLY && point.Y <= this.URY)
                {
                    return true;
                }
                return false;
            }
            // The default is exclusive: a point on any edge is outside unless inclusive is true.
            return point.X > this.LLX && point.X < this.URX && point.Y > this.LLY && point.Y < this.URY;
        }

        /// <summary>
        /// Determines whether [contains line] [the specified x1].
        /// </summary>
        /// <param name="x1">The x1.</param>
        /// <param name="y1">The y1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="y2">The y2.</param>
        /// <returns>
        /// 	<c>true</c> if [contains line] [the specified x1]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Both endpoints must lie strictly inside. The rectangle is convex, so the whole
            // segment then lies inside too. An endpoint on an edge fails.
            if (this.ContainsPoint(x1, y1) && this.ContainsPoint(x2, y2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified x is contained.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>
        /// 	<c>true</c> if the specified x is contained; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsPoint(double x, double y)
        {
            // Always exclusive, unlike Contains with inclusive set and unlike the half-open
            // containz.
            if (x > LLX && x < URX && y > LLY && y < URY)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the center of the rectangle.
        /// </summary>
        /// <returns>The center point.</returns>
        public Point Center()
        {
            // Midpoint of the corners: (0,0,10,4) gives (5,2).
            return new Point((this.LLX + this.URX) / 2, (this.LLY + this.URY) / 2);
        }

        /// <summary>
        /// Determines whether the rectangle contains the rectangle specified with the help of the angles.
        /// </summary>
        /// <param name="a">The rectangle to test.</param>
        /// <param name="angle">Angle of rotation in radians </param>
        /// <returns><c>true</c> if all corners of the rotated rectangle lie inside; otherwise, <c>false</c>.</returns>
        internal bool ContainsRotated(Rectangle a, double angle)
        {
            // Normalizes this instance in place first, because containz assumes LLX <= URX and LLY
            // <= URY. The caller's rectangle is changed by this.
            this.Normalize();
            if (!AngleHelper.gdxd(angle, 0, 1e-4))
            {
                if (!this.containz(a.LLX, a.LLY))
                {
                    return false;
                }
                double x1 = a.LLX;
                double y1 = a.LLY;
                // The corners of a are rotated counter-clockwise by angle radians about a's
                // lower-left corner, which stays fixed; this one is the opposite corner. For width
                // 4, height 2 and angle π/2, the corners checked are (0,0), (-2,4), (0,4) and
                // (-2,0) relative to that corner.
                double x = x1 + a.Width * System.Math.Cos(angle) - a.Height * System.Math.Sin(angle);
                double y = y1 + a.Width * System.Math.Sin(angle) + a.Height * System.Math.Cos(angle);
                if (!this.containz(x, y))
                {
                    return false;
                }
                x = x1 + a.Width * System.Math.Cos(angle);
                y = y1 + a.Width * System.Math.Sin(angle);
                if (!this.containz(x, y))
                {
                    return false;
                }
                x = x1 - a.Height * System.Math.Sin(angle);
                y = y1 + a.Height * System.Math.Cos(angle);
                if (!this.containz(x, y))
                {
                    return false;
                }
                return true;
            }
            // Otherwise the four axis-aligned corners of a are tested with the same half-open
            // rule.
            return this.ContainsRectangle(a);
        }

        /// <summary>
        /// Determines whether the specified a is contains.
        /// </summary>
        /// <param name="a">A <see cref="DraneZo.Rectangle"/>.</param>
        /// <returns>
        /// 	<c>true</c> if the specified a is contains; otherwise, <c>false</c>.
        /// </returns>
        internal bool ContainsRectangle(Rectangle a)
        {
            if (this.containz(a.URX, a.URY)
                && this.containz(a.URX, a.LLY)
                && this.containz(a.LLX, a.URY)
                && this.containz(a.LLX, a.LLY))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the specified x is containz.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>
        /// 	<c>true</c> if the specified x is containz; otherwise, <c>false</c>.
        /// </returns>
        private bool containz(double x, double y)
        {
            // Half-open test: the lower and left edges count as inside, the upper and right edges
            // do not. So ContainsRectangle of (0,0,10,10) against an equal rectangle is false,
            // because corner (10,10) fails x < URX.
            if (x >= LLX && x < URX && y >= LLY && y < URY)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rotates the specified angle.
        /// </summary>
        /// <param name="angle">The angle.</param>
        public void Rotate(Rotation angle)
        {
            // A quarter turn swaps x and y of both corners, which trades width and height:
            // (0,0,10,20) becomes (0,0,20,10). Any other Rotation value leaves the rectangle
            // unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double tmp = this.llx;
                this.llx = this.lly;
                this.lly = tmp;
                tmp = this.urx;
                this.urx = this.ury;
                this.ury = tmp;
            }
        }

        /// <summary>
        ///
        /// Rotates the specified angle.
        ///
        /// </summary>
        ///
        /// <param name="angle">The angle.</param>
        ///
        /// <exception cref="System.ArgumentOutOfRangeException"/>
        public void Rotate(int angle)
        {
            // Both 0 and 360 are accepted. Anything outside throws before any field changes.
            if (angle < 0 || angle > 360)
            {
                throw (
                    new ArgumentOutOfRangeException(
                            "angle",
                            "Parameter 'angle' have to be set between 0 and 360 inclusive."));
            }
            double dblAngle = (angle * Math.PI) / 180;

            // The centre is rounded to two decimals before the corners are rebuilt around it, and
            // each corner is rounded again. Results therefore carry at most two decimals, and
            // residues such as cos(90°) ≈ 6e-17 vanish.
            var midX = Math.Round((this.llx + this.urx) / 2, 2);
            var midY = Math.Round((this.lly + this.ury) / 2, 2);

            var height = this.Height;
            var width = this.Width;

            // The corners are written without normalizing. For (0,0,10,4) at 0 degrees this gives
            // llx 10, lly 0, urx 0, ury 4. At 90 degrees it gives (7,7,3,-3), so Width and Height
            // read 4 and 10. They read correctly only because they use Math.Abs.
            this.llx = Math.Round(midX + (width / 2) * Math.Cos(dblAngle) + (height / 2) * Math.Sin(dblAngle), 2);
            this.lly = Math.Round(midY - (height / 2) * Math.Cos(dblAngle) + (width / 2) * Math.Sin(dblAngle), 2);
            this.urx = Math.Round(midX - (width / 2) * Math.Cos(dblAngle) - (height / 2) * Math.Sin(dblAngle), 2);
            this.ury = Math.Round(midY + (height / 2) * Math.Cos(dblAngle) - (width / 2) * Math.Sin(dblAngle), 2);
        }

        #endregion

        #region other methods

        /// <summary>
        /// Creates a new object that is a clone of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a clone of this instance.
        /// </returns>
        public object Clone()
        {
            return new Rectangle(this.LLX, this.LLY, this.URX, this.URY, true);
        }

        /// <summary>
        /// Converts the rect to array of points.
        /// </summary>
        /// <returns>The four corner points.</returns>
        public Point[] ToPoints()
        {            
            Point[] drawingPoints = new Point[4];
            // Corners run lower-left, upper-left, upper-right, lower-right, clockwise with y
            // pointing up.
            drawingPoints[0] = new Point(LLX, LLY);
            drawingPoints[1] = new Point(LLX, URY);
            drawingPoints[2] = new Point(URX, URY);
            drawingPoints[3] = new Point(URX, LLY);
            return drawingPoints;
        }

        /// <summary>
        /// Creates a rectangle from the first non-null bounds.
        /// </summary>
        /// <param name="a">The bounds.</param>
        /// <returns>The rectangle, or a trivial one if no bounds are given.</returns>
        internal static Rectangle FromPdfObjects(IBounds[] a)
        {
            IBounds tmpRect = null;
            // Only the first non-null entry is used; the rest are ignored. A null array throws
            // NullReferenceException at the foreach. An empty or all-null array gives a new
            // trivial rectangle.
            foreach (IBounds quad in a)
            {
                if (quad != null)
                {
                    tmpRect = quad;
                    break;
                }
            }
            if (tmpRect == null)
            {
                return Trivial;
            }
            
            {
                double x1 = tmpRect.Left();
                {
                    double y1 = tmpRect.Top();
                    {
                        double x2 = tmpRect.Right();
                        {
                            double y2 = tmpRect.Bottom();
                            // Min and Max order the corners, so it does not matter whether Top
                            // lies above or below Bottom.
                            return new Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Points to rect.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <returns>The bounding rectangle of the points.</returns>
        internal static Rectangle FromPoints(Point[] a)
        {
            // An empty array gives a trivial rectangle. A null array throws NullReferenceException
            // here.
            if (a.Length == 0)
            {
                return Trivial;
            }
            // Seeded with the first point as a zero-size rectangle, so each comparison only widens
            // it: points (1,5) and (3,2) give (1,2,3,5).
            Rectangle rect = new Rectangle(a[0].X, a[0].Y, a[0].X, a[0].Y, true);
            for (int i = 1; i < a.Length; i++)
            {
                if (a[i].X < rect.LLX)
                {
                    rect.LLX = a[i].X;
                }
                if (a[i].X > rect.URX)
                {
                    rect.URX = a[i].X;
                }
                if (a[i].Y < rect.LLY)
                {
                    rect.LLY = a[i].Y;
                }
                if (a[i].Y > rect.URY)
                {
                    rect.URY = a[i].Y;
                }
            }
            return rect;
        }

        /// <summary>
        /// Returns the surface of the rectangle defined by its margins.
        /// </summary>
        /// <returns>The surface.</returns>
        internal double GetArea()
        {
            // Never negative, since Width and Height use Math.Abs.
            return Width * Height;
        }


        #endregion

        /// <summary>
        /// Adds the given point to this instance. Value of this instance changes.
        /// </summary>
        /// <param name="dx">The x distance the rectangle will be moved.</param>
        /// <param name="dy">The y distance the rectangle will be moved</param>
        public void MoveBy(double dx, double dy)
        {
            // Both corners shift by the same amount, so the size is unchanged.
            llx = llx + dx;
            lly = lly + dy;
            urx = urx + dx;
            ury = ury + dy;
        }

        /// <summary>
        /// Clamps coordiantes to 16 bit range
        /// </summary>
        internal void ClampAllToInt16()
        {
            llx = ClampTo16bit(llx);
            lly = ClampTo16bit(lly);
            urx = ClampTo16bit(urx);
            ury = ClampTo16bit(ury);
        }

        /// <summary>
        /// Clamps single coordinate to 16 bit range
        /// </summary>
        /// <param name="arg">The coordinate.</param>
        /// <returns>The clamped coordinate.</returns>
        private double ClampTo16bit(double arg)
        {
            // Limits match Int16, -32768 to 32767. Each coordinate is clamped on its own, so a
            // rectangle wholly beyond the range collapses: llx 40000 and urx 50000 both become
            // 32767. NaN passes through unchanged because both comparisons are false.
            if (arg < -32768) return -32768;
            if (arg > 32767) return 32767;
            return arg;
        }

        /// <summary>
        /// Gets outer rectangle for a rotated rectangle
        /// </summary>
        /// <param name="angle">Angle of rotation in degrees</param>
        /// <returns>A rectangle outer to the shape</returns>
        internal Rectangle GetRotatedBounds(double angle)
        {
            // Unlike ContainsRotated, this takes degrees. Each corner is rotated about the centre
            // and the box around all four is returned. A 10×4 rectangle at 90 degrees gives a 4×10
            // box with the same centre, and a 2×2 square at 45 degrees gives about 2.83×2.83.
            double rad = angle * Math.PI / 180.0;
            var center = Center();

            var w = Width;
            var h = Height;

            // Min fields start at double.MaxValue and max fields at double.MinValue, the most
            // negative double, so the first corner always replaces both.
            var ctx = new RotationState
            {
                Radians = rad,
                Center2 = center,
                MinX = double.MaxValue,
                MinY = double.MaxValue,
                MaxX = double.MinValue,
                MaxY = double.MinValue
            };
            RotNewCoord(-w / 2, -h / 2, ref ctx);
            RotNewCoord(+w / 2, -h / 2, ref ctx);
            RotNewCoord(+w / 2, +h / 2, ref ctx);
            RotNewCoord(-w / 2, +h / 2, ref ctx);
            return new Rectangle(ctx.MinX, ctx.MinY, ctx.MaxX, ctx.MaxY, true);
        }

        /// <summary>
        /// Counter-clockwise rotation of an offset from the centre. The state is passed by ref so
        /// the running min and max survive across the four calls; a by-value copy would drop each
        /// update.
        /// </summary>
        private static void RotNewCoord(double x, double y, ref RotationState mmx)
        {
            var x2 = x * Math.Cos(mmx.Radians) - y * Math.Sin(mmx.Radians);
            var y2 = x * Math.Sin(mmx.Radians) + y * Math.Cos(mmx.Radians);
            var mmX = mmx.Center2.X + x2;
            var mmY = mmx.Center2.Y + y2;
            mmx.MinX = Math.Min(mmx.MinX, mmX);
            mmx.MinY = Math.Min(mmx.MinY, mmY);
            mmx.MaxX = Math.Max(mmx.MaxX, mmX);
            mmx.MaxY = Math.Max(mmx.MaxY, mmY);
        }

        [StructLayout(LayoutKind.Auto)]
        private struct RotationState
        {
            public double Radians;
            public Point Center2;
            public double MinX;
            public double MinY;
            public double MaxX;
            public double MaxY;
        }
    }
}
