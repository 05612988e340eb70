/*
 * Implements text markup annotations whose marked area is a list of quadrilaterals, stored in the
 * "QuadPoints" array as flat x,y number pairs. The QuadPoints property converts between that array
 * and Point values. Its setter rebuilds the array and refreshes the appearance, so XFDF import,
 * resizing and direct assignment all go through it. XFDF export and import carry the same pairs as
 * a comma-separated "coords" attribute. Text extraction splits the points into groups of four,
 * turns each group into a rectangle, and keeps the page or form text fragments (or the part of
 * each fragment) that fall inside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using DraneZo;
using DraneZo.Text;


namespace DraneZo.Annotations
{
    public abstract class TextMarkupAnnotation : MarkupAnnotation
    {
        #region Constructors

        /// <summary>
        /// Starts with one quadrilateral covering the whole annotation rectangle.
        /// </summary>
        protected TextMarkupAnnotation(Page page, Rectangle rect)
            : base(page, rect)
        {
            // The eight numbers are the four corners in order: upper-left, upper-right,
            // lower-left, lower-right. Text extraction later takes the first and fourth points of
            // each group as opposite corners.
            IItemList3 quadPoints = new PdfArray2((INodeContainer)page.PageDictionary);
            quadPoints.Append(new PdfNumber(Rect.LowerLeftX));
            quadPoints.Append(new PdfNumber(Rect.UpperRightY));
            quadPoints.Append(new PdfNumber(Rect.UpperRightX));
            quadPoints.Append(new PdfNumber(Rect.UpperRightY));
            quadPoints.Append(new PdfNumber(Rect.LowerLeftX));
            quadPoints.Append(new PdfNumber(Rect.LowerLeftY));
            quadPoints.Append(new PdfNumber(Rect.UpperRightX));
            quadPoints.Append(new PdfNumber(Rect.LowerLeftY));
            GetDictionary().Add("QuadPoints", (PdfObject)quadPoints);
        }

        #endregion

        /// <summary>
        /// Fails with PdfException when the dictionary has no QuadPoints entry, so every written
        /// text markup element carries "coords".
        /// </summary>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);
            
            if (GetDictionary().Contains("QuadPoints"))
            {
                StringBuilder pointsString = new StringBuilder();

                foreach (Point point in this.QuadPoints)
                    pointsString.AppendFormat(FormatProvider, "{0},{1},", point.X, point.Y);

                // Each point adds "x,y," and the final comma is dropped, so the points (10,20) and
                // (30,40) are written as "10,20,30,40".
                writer.WriteAttributeString("coords", pointsString.Length > 0 ? pointsString.Remove(pointsString.Length - 1, 1).ToString() : string.Empty);
            }
            else
            {
                throw new PdfException("QuadPoints");
            }
        }

        /// <summary>
        /// "coords" is required here as well; it is read after the base attributes and then
        /// assigned through QuadPoints, which also refreshes the appearance.
        /// </summary>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);

            if (reader.MoveToAttribute("coords"))
            {
                string[] quadCoords = reader.GetAttribute("coords").Split(',');

                // Integer division drops an odd trailing value, so "1,2,3" gives the single point
                // (1,2).
                int pointsCount = quadCoords.Length / 2;

                Point[] newQuadPoints = new Point[pointsCount];

                for (int i = 0; i < pointsCount; i++)
                {
                    double X = double.Parse(quadCoords[2 * i], FormatProvider);
                    double Y = double.Parse(quadCoords[2 * i + 1], FormatProvider);

                    newQuadPoints[i] = new Point(X, Y);
                }

                this.QuadPoints = newQuadPoints;
            }
            else
            {
                throw new PdfException("QuadPoints");
            }
        }

        /// <summary>
        /// Attributes must be read before the child elements, and the elements come from the same
        /// reader position.
        /// </summary>
        internal override void ReadXfdf(XmlReader reader)
        {
            this.ReadXfdfAttributes(reader);
            base.ReadXfdfElements(XfdfReader.GetElements(reader));
        }

        /// <summary>
        /// Returns null rather than an empty array when the entry is absent; callers such as
        /// ChangeAfterResize and text extraction check for that null.
        /// </summary>
        public Point[] QuadPoints
        {
            get
            {
                if (GetDictionary().Contains("QuadPoints"))
                {
                    IItemList3 coords = GetDictionary().Get("QuadPoints").AsArray();

                    // As on the XFDF side, an odd count ignores the last number.
                    int pointsCount = coords.Count() / 2;

                    Point[] coordsArray = new Point[pointsCount];

                    for (int i = 0; i < pointsCount; i++)
                    {
                        coordsArray[i] = new Point(coords[2 * i].AsNumber().ToDouble(), coords[2 * i + 1].AsNumber().ToDouble());
                    }

                    return coordsArray;
                }
                else
                    return null;
            }
            // Replaces the whole array instead of editing it in place.
            set
            {
                IItemList3 quadPointsArray = new PdfArray2((INodeContainer)GetDictionary());

                foreach (Point point in value)
                {
                    quadPointsArray.Append(new PdfNumber(point.X));
                    quadPointsArray.Append(new PdfNumber(point.Y));
                }

                GetDictionary().Set("QuadPoints", (PdfObject)quadPointsArray);

                RefreshAppearance();
            }

        }

        /// <summary>
        /// Moves every stored point through the matrix and writes the result back through the
        /// setter. Annotations without QuadPoints are left unchanged.
        /// </summary>
        public override void ChangeAfterResize(Matrix transform)
        {
            Point[] oldQuadPoints = this.QuadPoints;
            if (oldQuadPoints == null)
                return;
            for (uint i = 0; i < oldQuadPoints.Length; i++)
            {
                oldQuadPoints[i] = transform.Transform(oldQuadPoints[i]);
            }
            this.QuadPoints = oldQuadPoints;
        }

        /// <summary>
        /// Joins the marked fragments into one string. A line break goes where the baseline jumps
        /// by more than half the previous font size, and a space goes where the horizontal gap is
        /// wider than 0.13 of it. With a 12 pt font, those limits are 6 and 1.56 units.
        /// </summary>
        public string GetMarkedText()
        {
            const double SpaceWidth = 0.13;

            StringBuilder stringBuilder = new StringBuilder();
            
            var tmpList = GetMarkedTextFragments();

            if (tmpList.Count == 0)
                return string.Empty;
            
            // The collection is walked from index 1 through Count, so the first fragment is at
            // index 1.
            var prevTextFrag = tmpList[1];
            stringBuilder.Append(prevTextFrag.Text);
            for (int i = 2; i <= tmpList.Count; i++)
            {
                DraneZo.Text.TextFragment textFragment = tmpList[i];
                bool differentLine = (Math.Abs(prevTextFrag.Rectangle.LowerLeftY - textFragment.Rectangle.LowerLeftY) > prevTextFrag.TextState.FontSize / 2f);
                if (differentLine)
                {
                    stringBuilder.Append(Environment.NewLine);
                }
                else
                {
                    // The gap runs from the previous fragment's right edge to this fragment's left
                    // edge. It is measured only when both fragments are on the same line.
                    if (Math.Abs(textFragment.Rectangle.LowerLeftX - prevTextFrag.Rectangle.UpperRightX) > (SpaceWidth * (prevTextFrag.TextState.FontSize)))
                    {
                        stringBuilder.Append(' ');
                    }
                }

                stringBuilder.Append(textFragment.Text);
                prevTextFrag = textFragment;

            }

            return stringBuilder.ToString();
        }

        public TextFragmentCollection GetMarkedTextFragments()
        {
            return PrivateGetMarkedText(null);
        }

        /// <summary>
        /// A null xForm means the page at PageIndex is searched; otherwise the given form is
        /// searched.
        /// </summary>
        private TextFragmentCollection PrivateGetMarkedText(XForm xForm)
        {
            TextFragmentCollection resultFragments = new TextFragmentCollection();
            List<Rectangle> rectangles = new List<Rectangle>();

            if (this.QuadPoints == null)
                return resultFragments;

            // Points are taken four at a time, so the array is expected to hold a multiple of four
            // points.
            Point[] currentQuadPoints = new Point[4];
            for (int j = 0; j < this.QuadPoints.Length; j += 4)
            {
                Array.Copy(this.QuadPoints, j, currentQuadPoints, 0, 4);

                Rectangle rectangle = new Rectangle(currentQuadPoints[0].X, currentQuadPoints[0].Y, currentQuadPoints[3].X,
                    currentQuadPoints[3].Y, true);

                rectangles.Add(rectangle);
            }

            #region create absorber to get text of the page or form

            TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();

            if (xForm == null)
                textFragmentAbsorber.Visit(this.Document.Pages[PageIndex]);
            else
                textFragmentAbsorber.Visit(xForm);

            #endregion

            #region Find any fragments that intersect rectangle and, if so, add it to result collection
            // Every fragment is tested against every rectangle. A fragment already added whole is
            // not added again when it crosses a second rectangle.
            foreach (DraneZo.Text.TextFragment fragment in textFragmentAbsorber.TextFragments)
            {
                foreach (Rectangle rectangle in rectangles)
                {
                    if (fragment.Rectangle.IsIntersect(rectangle))
                    {
                        if (!resultFragments.Contains(fragment))
                        {
                            // cut off characters which have left boundary less than rectangle left boundary  
                            int start = 0;
                            
                            int end = fragment.Text.Length;
                            int length = fragment.Text.Length;
                            // Character positions are offsets from the line origin in the first
                            // segment of the fragment. The 0.001 margins allow for rounding when a
                            // character sits exactly on the rectangle edge.
                            var left = fragment.Segments[1].GetTextLine().GetOrigin(0);
                            // start becomes the first character whose offset passes the left edge.
                            // For example, with origin 100, offsets 0, 5, 10, 15 and a left edge
                            // of 107, start is 2.
                            for (int i = 0; i < length; i++)
                            {
                                double charWidth = fragment.Segments[1].GetTextLine().GetCharacterOffset(0, i, false);
                                if (left + charWidth > rectangle.LowerLeftX + 0.001)
                                {
                                    start = i;
                                    break;
                                }
                            }

                            // cut off characters which exceed right boundary of rect
                            for (int i = start; i < length; i++)
                            {
                                double charWidth = fragment.Segments[1].GetTextLine().GetCharacterOffset(0, i, false);
                                if (left + charWidth > rectangle.UpperRightX + 0.001)
                                {
                                    end = i;
                                    break;
                                }
                            }

                            // end is the first character past the right edge, or the length if
                            // none is. With a right edge of 117, the example above keeps
                            // characters 2 and 3 as a new fragment. When end is not greater than
                            // start, nothing is added.
                            if (start == 0 && end == length)
                            {
                                // The text in fragment fits in rectangle entirely
                                resultFragments.Add(fragment);
                            }
                            else if (end > start)
                            {
                                // isolate necessary text segments
                                int lengthOfText = end - start;
                                TextSegmentCollection textSegments = fragment.IsolateTextSegments(start, lengthOfText);

                                // save fragment with text portion of this fragment that lies within Rect
                                TextFragment textFragment = new TextFragment(fragment.GetContentSource(),
                                        fragment.Text.Substring(start, lengthOfText), textSegments);

                                resultFragments.Add(textFragment);
                            }
                        }
                    }
                }
            }
            #endregion

            return resultFragments;
        }
    }
}
