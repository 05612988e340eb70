/*
 * Marks text on a page with quadrilaterals stored as a flat list of numbers in the annotation's
 * engine dictionary, and recovers the marked text from them. The constructor seeds one
 * quadrilateral from the bounding rectangle. QuadPoints converts between that list and Point
 * pairs, building a fresh array on each get and rewriting the list and the appearance on each set.
 * The XFDF reader and writer carry the same points as one separator-split attribute. GetMarkedText
 * builds on GetMarkedTextFragments, which absorbs the page's text, keeps fragments that overlap a
 * quadrilateral's rectangle, and trims them by character offsets to that rectangle's horizontal
 * extent.
 */
using System;
using System.Text;
using System.Xml;
using DraneZo.Text;
using DraneZo.Operators;
using System.Collections.Generic;
using DraneZo.Facades;
using Point = DraneZo.Point;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Abstract class representing all annotations which are based on
    /// text-marking. Used internally.
    /// </summary>
    public abstract class TextMarkupAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TextMarkupAnnotation"/> class.
        /// </summary>
        /// <param name="page">Page to which annotation must be added.</param>
        /// <param name="rect">Rectangle which bounds the annotation.</param>
        protected TextMarkupAnnotation(Page page, Rectangle rect)
            : base(page, rect)
        {
            // Seeds the quadrilateral list with the four corners of Rect, two numbers per corner,
            // in the order upper-left, upper-right, lower-left, lower-right. For a rect from
            // (10,20) to (110,40) the list is 10 40 110 40 10 20 110 20.
            IMutableNodeList quadpts = new JsonArrayNode(page.EngineContext);

            quadpts.Add(new NumericValue4(Rect.LLX));
            quadpts.Add(new NumericValue4(Rect.URY));
            quadpts.Add(new NumericValue4(Rect.URX));
            quadpts.Add(new NumericValue4(Rect.URY));
            quadpts.Add(new NumericValue4(Rect.LLX));
            quadpts.Add(new NumericValue4(Rect.LLY));
            quadpts.Add(new NumericValue4(Rect.URX));
            quadpts.Add(new NumericValue4(Rect.LLY));
            // SetChild stores the list under the same key that QuadPoints reads and writes, so the
            // getter sees these corners at once.
            this.GetEngineDict().SetChild(StringDecoder2.GetString(1581210002), quadpts);
        }



        /// <summary>
        /// Writes all the annotation attributes to XFDF.
        /// </summary>
        /// <param name="writer">The writer to write the annotation to.</param>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            base.WriteXfdfAttributes(writer);
            // When no quadrilaterals are stored, the attribute is not written empty: the else
            // branch throws PdfException.
            if (this.GetEngineDict().ContainsKey(StringDecoder2.GetString(1581210002)))
            {
                var builder = new System.Text.StringBuilder();
                // QuadPoints builds a new array on each read, so this loops over a snapshot of the
                // stored list.
                foreach (var point in this.QuadPoints)
                {
                    builder.AppendFormat(InvariantFormat, StringDecoder2.GetString(1581166389), 
                        point.X, point.Y);
                }
                // The builder's final character is dropped before writing. With no points the
                // attribute is written as an empty string.
                writer.WriteAttributeString(StringDecoder2.GetString(1580461518),
                    builder.Length > 0 ? builder.Remove(builder.Length - 1, 1).ToString() : string.Empty
                );
            }
            else
            {
                throw new PdfException(StringDecoder2.GetString(1581204512));
            }
        }

        /// <summary>
        /// Reads all the annotation attributes from XFDF XmlReader.
        /// </summary>
        /// <param name="reader">XmlReader.</param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringDecoder2.GetString(1580461518)))
            {
                // Values are paired in order into points. Count uses integer division, so an odd
                // trailing value is ignored; for example, five values give two points.
                var floats = reader.GetAttribute(StringDecoder2.GetString(1580461518)).Split(CommaSplitter);
                var count = floats.Length / 2;
                var points = new Point[count];
                for (int i = 0; i < count; i++)
                {
                    // InvariantFormat keeps parsing independent of the current culture, matching
                    // the format used by WriteXfdfAttributes.
                    var x = double.Parse(floats[2 * i], InvariantFormat);
                    var y = double.Parse(floats[2 * i + 1], InvariantFormat);
                    points[i] = new Point(x, y);
                }
                // Assigning through QuadPoints replaces the stored list and refreshes the
                // appearance.
                this.QuadPoints = points;
            }
            else
            {
                throw new PdfException(StringDecoder2.GetString(1581204512));
            }
        }

        internal override void ReadXfdf(XmlReader reader)
        {
            // Attributes are read before child elements. ReadXfdfAttributes throws when the
            // quadrilateral attribute is missing, so no elements are read in that case.
            ReadXfdfAttributes(reader);
            ReadXfdfElements(XfdfReader.GetElements(reader));
        }



        /// <summary>
        /// Gets or sets collection of four tuple points that specify the
        /// coordinates of the quadrilaterals that make up the annotation.
        /// </summary>
        public Point[] QuadPoints
        {
            get
            {
                // Returns null, not an empty array, when the key is absent; ChangeAfterResize and
                // GetMarkedTextFragments test for that null.
                if (this.GetEngineDict().ContainsKey(StringDecoder2.GetString(1581210002)))
                {
                    IMutableNodeList var = this.GetEngineDict().GetChild(StringDecoder2.GetString(1581210002)).GetSdl();
                    // Consecutive numbers form x,y pairs, so the eight numbers of one
                    // quadrilateral yield four points.
                    int count = var.GetCount() / 2;
                    Point[] result = new Point[count];

                    for (int i = 0; i < count; i++)
                    {
                        result[i] = new Point(var[2 * i].GetSm().DoubleValue(), var[2 * i + 1].GetSm().DoubleValue());
                    }

                    return result;
                }
                return null;
            }
            set
            {
                // A new list is built and stored with AddChild instead of editing the old one in
                // place, so arrays returned earlier by the getter keep their own values.
                IMutableNodeList quadpts = new JsonArrayNode(this.GetEngineDict());
                foreach (var point in value)
                {
                    quadpts.Add(new NumericValue4(point.X));
                    quadpts.Add(new NumericValue4(point.Y));
                }
                this.GetEngineDict().AddChild(StringDecoder2.GetString(1581210002), quadpts);
                // The appearance is regenerated after every assignment, so each set re-renders the
                // annotation.
                this.UpdateAppearance();
            }
        }

        /// <summary>
        /// Change objects coordinates if it's necessary after resize of parent.
        /// </summary>
        /// <param name="transform">Transformation matrix.</param>
        public override void ChangeAfterResize(Matrix transform)
        {
            // The getter returns a fresh array, so transforming it changes nothing until it is
            // assigned back below.
            var points = this.QuadPoints;
            if (points == null)
            {
                return;
            }
            for (uint i = 0; i < points.Length; i++)
            {
                points[i] = transform.Transform(points[i]);
            }
            this.QuadPoints = points;
        }

        /// <summary>
        /// Gets the marked text.
        /// </summary>
        /// <returns>Marked text</returns>
        public string GetMarkedText()
        {
            // Gap factor: a space is inserted when the horizontal gap between fragments exceeds
            // this fraction of the previous font size. With size 12 the limit is 0.13 × 12 = 1.56
            // units.
            const double verticalSpacing = 0.13;
            var markedText = new StringBuilder();
            var markedTextFrags = GetMarkedTextFragments();

            if (markedTextFrags.Count == 0)
            {
                return string.Empty;
            }

            // The fragment collection is indexed from 1, so the first fragment is at 1 and the
            // loop below runs through Count inclusive.
            var previousTextFragment = markedTextFrags[1];
            markedText.Append(previousTextFragment.Text);

            for (var i = 2; i <= markedTextFrags.Count; i++)
            {
                var textFrag = markedTextFrags[i];
                // A shift in bottom edge of more than half the previous font size starts a new
                // line. With size 12, bottoms at 700 and 686 differ by 14 > 6, so a newline is
                // added. Otherwise a horizontal gap larger than the factor above adds one space,
                // and closer fragments are joined directly.
                if (System.Math.Abs(previousTextFragment.Rectangle.LLY - textFrag.Rectangle.LLY) > previousTextFragment.TextState.FontSize / 2)
                {
                    markedText.Append(Environment.NewLine);
                }
                else if (System.Math.Abs(textFrag.Rectangle.LLX - previousTextFragment.Rectangle.URX) > verticalSpacing * previousTextFragment.TextState.FontSize)
                {
                    markedText.Append(' ');
                }

                markedText.Append(textFrag.Text);
                previousTextFragment = textFrag;
            }

            return markedText.ToString();
        }

        /// <summary>
        /// Gets the TextFragments inside the Rectangle
        /// </summary>
        /// <returns>Marked Text as TextFragment</returns>
        public TextFragmentCollection GetMarkedTextFragments()
        {
            // Passing null makes the search use the page the annotation sits on instead of a form.
            return GetMarkedTextFragments(null);
        }



        /// <summary>
        /// Returns fragments of the page, or of xForm when one is given, that overlap any
        /// quadrilateral, cut down to the characters inside that quadrilateral's horizontal range.
        /// An empty collection comes back when there are no quadrilaterals.
        /// </summary>
        private TextFragmentCollection GetMarkedTextFragments(XForm xForm)
        {
            var markedTextFrags = new TextFragmentCollection();
            var rectangles = new List<Rectangle>();

            if (QuadPoints != null)
            {
                var temp = new Point[4];

                #region Fill rectangles

                // Points are taken four at a time. The first and fourth points of each group are
                // opposite corners in the constructor's order, and they define the rectangle
                // tested for overlap.
                for (var i = 0; i < QuadPoints.Length; i = i + 4)
                {
                    Array.Copy(QuadPoints, i, temp, 0, 4);
                    var rect = new Rectangle(temp[0].X, temp[0].Y, temp[3].X, temp[3].Y, true);
                    rectangles.Add(rect);
                }
                #endregion

                // Perform text fragment absorbing.
                var absorber = new TextFragmentAbsorber();

                if (xForm == null)
                {
                    absorber.Visit(this.OwnerDocument.Pages[PageIndex]);
                }
                else
                {
                    absorber.Visit(xForm);
                }

                foreach (var textFrag in absorber.TextFragments)
                {
                    foreach (var rect in rectangles)
                    {
                        // The Contains check skips a fragment that was already added as is, so
                        // overlapping quadrilaterals do not add it twice.
                        if (textFrag.Rectangle.IsIntersect(rect) && !markedTextFrags.Contains(textFrag))
                        {
                            // Two cases are possible here:
                            // 1. Text fragment contains only segments which are inside quadpoint
                            // 2. Text fragment segments may not lay inside quadpoint. So find and 
                            //    include only them.

                            // Determine the first segment that lays inside the rect
                            var beginIdx = 0;
                            var endIdx = 0;
                            var numChars = textFrag.Text.Length;
                            // Character positions come only from the first segment's render info.
                            // Each character's offset from this start X is compared with the
                            // rectangle's edges, with a 0.001 tolerance.
                            var currPos = textFrag.Segments[1].GetRenderInfo().GetStartX(0);

                            // beginIdx becomes the first character whose offset passes the left
                            // edge; if no character does, it stays 0.
                            for (var i = 0; i < numChars; i++)
                            {
                                var width = textFrag.Segments[1].GetRenderInfo().GetCharOffset(0, i, false);
                                if (currPos + width > rect.LLX + .001)
                                {
                                    beginIdx = i;
                                    break;
                                }
                            }

                            // endIdx becomes the first character at or after beginIdx whose offset
                            // passes the right edge. A value of 0 means no character passed it.
                            for (var i = beginIdx; i < numChars; i++)
                            {
                                var width = textFrag.Segments[1].GetRenderInfo().GetCharOffset(0, i, false);
                                if (currPos + width > rect.URX + .001)
                                {
                                    endIdx = i;
                                    break;
                                }
                            }

                            // Both indexes at 0 means the fragment starts inside and no character
                            // passes the right edge, so the whole fragment is added.
                            if (beginIdx == 0 && endIdx == 0)
                            {
                                markedTextFrags.Add(textFrag);
                            }
                            else if (endIdx > beginIdx || endIdx == 0)
                            {
                                // Otherwise the characters from beginIdx up to endIdx, or up to
                                // the end when endIdx is 0, are isolated into a new fragment. With
                                // ten characters, begin 3 and end 7 give length 4, and begin 3
                                // with end 0 gives length 7. A nonzero endIdx that is not above
                                // beginIdx adds nothing.
                                var length = (endIdx == 0 ? numChars : endIdx) - beginIdx;
                                var segments = textFrag.IsolateTextSegments(beginIdx, length);
                                var extractedTextFrag = new TextFragment(textFrag.GetPageContext(), textFrag.Text.Substring(beginIdx, length), segments);
                                markedTextFrags.Add(extractedTextFrag);
                            }
                        }
                    }
                }
            }

            return markedTextFrags;
        }
    }
}
