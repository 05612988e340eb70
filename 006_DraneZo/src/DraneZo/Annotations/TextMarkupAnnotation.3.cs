using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Text;
using System.Text;

// ReSharper disable InconsistentNaming

namespace DraneZo.Annotations
{
    /// <summary>
    /// <para>Abstract Class Summary: Abstract class for:
    /// <see cref="HighlightAnnotation"/>,
    /// <see cref="SquigglyAnnotation"/>,
    /// <see cref="StrikeOutAnnotation"/>,
    /// <see cref="UnderlineAnnotation"/>.</para>
    /// </summary>
    public abstract class TextMarkupAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the TextMarkupAnnotation class.
        /// </summary>
        /// <param name="page">Instance of <see cref="Page">Page</see> that holds this <see cref="Annotation">annotation</see>.</param>
        /// <param name="rect">The <see cref="Rectangle"/> of the annotation.</param>
        protected TextMarkupAnnotation(Page page, Rectangle rect)
            : base(page, rect)
        {
            // Construct the quad points array based on the annotation rectangle.
            IItemList3 arr = new DirectPdfArray((INodeBase)page.DocumentNode);
            // One quadrilateral is stored as four corners in the order upper-left, upper-right,
            // lower-left, lower-right. GetMarkedTextFragments reads corners 0 and 3 as opposite
            // corners, so the order matters. A rect from (10,20) to (110,40) gives 10,40, 110,40,
            // 10,20, 110,20.
            arr.Add(new PdfNumber(Rect.LLX));
            arr.Add(new PdfNumber(Rect.URY));
            arr.Add(new PdfNumber(Rect.URX));
            arr.Add(new PdfNumber(Rect.URY));
            arr.Add(new PdfNumber(Rect.LLX));
            arr.Add(new PdfNumber(Rect.LLY));
            arr.Add(new PdfNumber(Rect.URX));
            arr.Add(new PdfNumber(Rect.LLY));
            this.Store.Add(PdfName.QuadPoints, (IDocumentObject)arr);
        }

        ///<inheritdoc/>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);
            if (!this.Store.ContainsKey(PdfName.QuadPoints))
            {
                throw new PdfException(ResourceStrings.GetString(937216877));
            }
            StringBuilder coords = new StringBuilder();
            foreach (Point point in QuadPoints)
            {
                coords.AppendFormat(NumberFormat, ResourceStrings.GetString(937202888), point.X, point.Y);
            }
            // Drops the one trailing character left after the last point; with no points the
            // value is written empty.
            writer.WriteAttributeString(ResourceStrings.GetString(936391219), coords.Length > 0 ? coords.Remove(coords.Length - 1, 1).ToString() : string.Empty);
        }

        ///<inheritdoc/>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            string attributeName = ResourceStrings.GetString(936391219);
            if (!reader.MoveToAttribute(attributeName))
            {
                throw new PdfException(ResourceStrings.GetString(937216877));
            }
            string[] values = reader.GetAttribute(attributeName).Split(new char[] { ',' });
            // An odd trailing value is ignored, so eight values give four points. Parsing uses the
            // same NumberFormat as writing, so the attribute round-trips.
            int pointCount = values.Length / 2;
            Point[] points = new Point[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                double x = double.Parse(values[2 * i], NumberFormat);
                double y = double.Parse(values[2 * i + 1], NumberFormat);
                points[i] = new Point(x, y);
            }
            // Assigning through the property stores the array and rebuilds the appearance.
            QuadPoints = points;
        }

        ///<inheritdoc/>
        internal override void ReadXfdf(XmlReader reader)
        {
            // Attributes are read first, while the reader is still positioned on this element.
            ReadXfdfAttributes(reader);
            base.ReadXfdfElements(XfdfReader.GetElements(reader));
        }

        #region PdfElement Methods

        /// <summary>
        /// Quadpoints are an array of 8 * N numbers specifying the coordinates of N 
        /// quadrilaterals to be highlighted. Each quadrilateral encompasses 
        /// a word or group of contiguous words in the text underneath the 
        /// annotation’s rectangle.
        /// </summary>
        public Point[] QuadPoints
        {
            get
            {
                if (this.Store.ContainsKey(PdfName.QuadPoints))
                {
                    IItemList3 arr = this.Store.GetObject(PdfName.QuadPoints).GetLayout();
                    // The getter builds a new array on each call, so changing its elements does
                    // not touch the annotation. The result must be assigned back, as
                    // ChangeAfterResize does. An odd trailing number is dropped.
                    int pointCount = arr.GetCount() / 2;
                    Point[] result = new Point[pointCount];
                    for (int i = 0; i < pointCount; i++)
                    {
                        result[i] = new Point(arr[2 * i].GetSource().ToDouble(), arr[2 * i + 1].GetSource().ToDouble());
                    }
                    return result;
                }
                // Callers must handle null when the annotation has no QuadPoints entry.
                return null;
            }
            set
            {
                IItemList3 arr = new DirectPdfArray((INodeBase)this.Store);
                foreach (Point p in value)
                {
                    arr.Add(new PdfNumber(p.X));
                    arr.Add(new PdfNumber(p.Y));
                }
                // Replaces the whole array while keeping the key's position, and every assignment
                // rebuilds the appearance. value must not be null.
                this.Store.ReplaceKeepPosition(PdfName.QuadPoints, (IDocumentObject)arr);
                CreateAppearance();
            }
        }

        /// <inheritdoc/>
        public override void ChangeAfterResize(Matrix transform)
        {
            Point[] pts = QuadPoints;
            if (pts == null)
            {
                return;
            }
            for (uint i = 0; i < pts.Length; i++)
            {
                pts[i] = transform.Transform(pts[i]);
            }
            QuadPoints = pts;
        }
        #endregion

        #region Text extraction

        /// <summary>
        /// Text marked by the annotation.
        /// Note: this property has a meaning for text annotations only.
        /// Highlight, Squiggly, StrikeOut, Underline
        /// Since this method takes into account a space between words
        /// it may return slightly not accurate result in some cases. 
        /// </summary>
        public string GetMarkedText()
        {
            // This is the fraction of the previous fragment's font size that a horizontal gap must
            // exceed to count as a space.
            const double spaceEpsilon = 0.13; // fraction of the font size
            var result = new StringBuilder();
            // Get TextFragments by QuadPoints
            TextFragmentCollection tfc = GetMarkedTextFragments();
            TextFragment prevTextFragment = null;
            foreach (TextFragment tf in tfc)
            {
                if (prevTextFragment != null)
                {
                    // A baseline shift of more than half the previous fragment's font size counts
                    // as a new line; at 12 pt that is 6 units. Otherwise a horizontal gap of more
                    // than 0.13 of that size (1.56 at 12 pt) inserts one space.
                    if (Math.Abs(prevTextFragment.Rectangle.LLY - tf.Rectangle.LLY) > prevTextFragment.TextState.FontSize / 2)
                    {
                        // it means new line
                        result.Append(Environment.NewLine);
                    }
                    else if (Math.Abs(tf.Rectangle.LLX - prevTextFragment.Rectangle.URX) > spaceEpsilon * prevTextFragment.TextState.FontSize)
                    {
                        result.Append(' ');
                    }
                }
                result.Append(tf.Text);
                prevTextFragment = tf;
            }

            return result.ToString();
        }

        public TextFragmentCollection GetMarkedTextFragments()
        {
            return GetMarkedTextFragments(null);
        }

        private TextFragmentCollection GetMarkedTextFragments(XForm form)
        {
            int startIndex, endIndex, newLength;
            TextFragmentCollection tfc = new TextFragmentCollection();
            if (QuadPoints != null)
            {
                Point[] pt = new Point[4];
                // Create rectangles based on QuadPoints
                List<Rectangle> rectangles = new List<Rectangle>();
                // Each quadrilateral is four points (eight numbers), so the point count must be a
                // multiple of 4 or the last Array.Copy runs past the end. Each read of QuadPoints
                // builds a fresh array from the store.
                for (int i = 0; i < QuadPoints.Length; i += 4)
                {
                    Array.Copy(QuadPoints, i, pt, 0, 4);
                    Rectangle annotationRectangle = new Rectangle(pt[0].X, pt[0].Y, pt[3].X, pt[3].Y, true);
                    rectangles.Add(annotationRectangle);
                }

                // Get all TextFragments from a page
                var absorber = new TextFragmentAbsorber();
                // With no form, the whole page at PageIndex is searched; the public overload
                // always takes this path.
                if (form == null)
                {
                    absorber.Visit(this.PageNoReference.Pages[PageIndex]);
                }
                else
                {
                    absorber.Visit(form);
                }
                            
                // check if TextFragment intersects with given AnnotationRectangle
                foreach (TextFragment tf in absorber.TextFragments)
                {
                    foreach (Rectangle annotationRectangle in rectangles)
                    {
                        // The Contains check only stops the same unsplit fragment from being added
                        // for a second quad. Trimmed fragments are new objects and are never
                        // matched by it.
                        if (tf.Rectangle.IsIntersect(annotationRectangle) && !tfc.Contains(tf))
                        {
                            startIndex = 0;
                            endIndex = 0;

                            int count = tf.Text.Length;                            
                            double startPosition = tf.Segments[1].GetTextInfo().GetStartX(0);
                            double currLetterWidth;
                            int i;
                            for (i = 0; i < count; i++)
                            {
                                // The returned width is used as the distance from startPosition to
                                // the right edge of letter i, so the sum is that letter's right
                                // edge. The 0.001 keeps a letter that only touches the quad edge
                                // through rounding from counting as inside.
                                currLetterWidth = tf.Segments[1].GetTextInfo().GetLetterWidth(0, i, false);
                                if (startPosition + currLetterWidth > annotationRectangle.LLX + 0.001)
                                {
                                    startIndex = i;
                                    break;
                                }
                            }

                            // When the quad starts inside the fragment and no letter crosses URX,
                            // the marked text runs to the end of the fragment.
                            if (startIndex > 0)
                            {
                                endIndex = count;
                            }
                            for (int j = startIndex; j < count; j++)
                            {
                                currLetterWidth = tf.Segments[1].GetTextInfo().GetLetterWidth(0, j, false);
                                if (startPosition + currLetterWidth > annotationRectangle.URX + 0.001)
                                {
                                    endIndex = j;
                                    break;
                                }
                            }

                            // Both indexes stay 0 when letter 0 already crosses LLX and either no
                            // letter or letter 0 itself crosses URX. In that case the fragment is
                            // added whole.
                            if (startIndex == 0 && endIndex == 0)
                            {
                                tfc.Add(tf);
                            }
                            // endIndex is exclusive: startIndex 6 and endIndex 9 give a
                            // three-letter substring starting at index 6.
                            if (endIndex > startIndex)
                            {
                                newLength = endIndex - startIndex;
                                var tflist = tf.IsolateTextSegments(startIndex, newLength);
                                TextFragment newTf = new TextFragment(tf.GetPageNumber(), tf.Text.Substring(startIndex, newLength), tflist);
                                tfc.Add(newTf);
                            }
                        }
                    }
                }
            }
            return tfc;
        }
        #endregion
    }
}
