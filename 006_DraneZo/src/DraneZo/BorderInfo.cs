/*
 * Holds the line style of the four border sides of a box plus a corner radius, builds and
 * deep-copies them, and writes and reads them as XML. Constructors turn BorderSide flags into
 * non-null side objects, leaving unflagged sides null, and null sides are skipped on output.
 * WriteXml collapses four matching sides into one element via HasUniformSides, and ReadXml expands
 * that element back into four separate copies, so the two methods must agree on the element and
 * attribute names taken from MessageLookup.
 */
using DraneZo.Annotations;
using System;
using System.Buffers;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

namespace DraneZo
{
    // Summary:
    //     Represents information about borders.
    public sealed partial class BorderInfo : ICloneable
    {
        /// <summary>
        /// A null side means no border on that side: WriteSide writes nothing for it and
        /// HasUniformSides returns false.
        /// </summary>
        private GraphInfo left;
        private GraphInfo right;
        private GraphInfo top;
        private GraphInfo bottom;
        /// <summary>
        /// Zero is the default radius and is left out of the XML by WriteXml.
        /// </summary>
        private double roundedBorderRadius;

        // Summary:
        //     Initializes a new instance of the DraneZo.BorderInfo class by BorderSide.
        public BorderInfo(BorderSide borderSide)
        {
            // Each side whose flag is set gets its own fresh GraphInfo; the other sides stay null.
            this.InitializeSides(borderSide);
        }

        //
        // Summary:
        //     Initializes a new instance of the DraneZo.BorderInfo class by BorderSide
        //     and width.
        public BorderInfo(BorderSide borderSide, float borderWidth)
        {
            // Sides are created first so the width can be set on them; for example Left | Top with
            // width 2 gives Left and Top a line width of 2 while Right and Bottom stay null.
            this.InitializeSides(borderSide);
            BorderSide borderSide2 = borderSide;
            if ((borderSide & BorderSide.Left) != 0)
            {
                this.Left.LineWidth = borderWidth;
            }

            if ((borderSide2 & BorderSide.Top) != 0)
            {
                this.Top.LineWidth = borderWidth;
            }

            if ((borderSide2 & BorderSide.Right) != 0)
            {
                this.Right.LineWidth = borderWidth;
            }

            if ((borderSide2 & BorderSide.Bottom) != 0)
            {
                this.Bottom.LineWidth = borderWidth;
            }
        }

        //
        // Summary:
        //     Initializes a new instance of the DraneZo.BorderInfo class by BorderSide,
        //     width and color.
        public BorderInfo(BorderSide borderSide, float borderWidth, Color borderColor)
        {
            // Works like the width constructor, with the color also set on each side that was
            // created.
            this.InitializeSides(borderSide);
            BorderSide borderSide2 = borderSide;
            if ((borderSide & BorderSide.Left) != 0)
            {
                this.Left.LineWidth = borderWidth;
                this.Left.Color = borderColor;
            }

            if ((borderSide2 & BorderSide.Top) != 0)
            {
                this.Top.LineWidth = borderWidth;
                this.Top.Color = borderColor;
            }

            if ((borderSide2 & BorderSide.Right) != 0)
            {
                this.Right.LineWidth = borderWidth;
                this.Right.Color = borderColor;
            }

            if ((borderSide2 & BorderSide.Bottom) != 0)
            {
                this.Bottom.LineWidth = borderWidth;
                this.Bottom.Color = borderColor;
            }
        }

        //
        // Summary:
        //     Initializes a new instance of the DraneZo.BorderInfo class by BorderSide
        //     and GraphInfo.
        public BorderInfo(BorderSide borderSide, GraphInfo info)
        {
            // The one info object is assigned to every flagged side, not copied, so a later change
            // made through one of those sides shows on the others too; unflagged sides stay null.
            BorderSide borderSide2 = borderSide;
            if ((borderSide & BorderSide.Left) != 0)
            {
                this.Left = info;
            }

            if ((borderSide2 & BorderSide.Top) != 0)
            {
                this.Top = info;
            }

            if ((borderSide2 & BorderSide.Right) != 0)
            {
                this.Right = info;
            }

            if ((borderSide2 & BorderSide.Bottom) != 0)
            {
                this.Bottom = info;
            }
        }

        //
        // Summary:
        //     Gets or sets the info about left border.
        public GraphInfo Left
        {
            get
            {
                return this.left;
            }

            set
            {
                this.left = value;
            }
        }

        //
        // Summary:
        //     Gets or sets the info about right border.
        public GraphInfo Right
        {
            get
            {
                return this.right;
            }

            set
            {
                this.right = value;
            }
        }

        //
        // Summary:
        //     Gets or sets the info about top border.
        public GraphInfo Top
        {
            get
            {
                return this.top;
            }

            set
            {
                this.top = value;
            }
        }

        //
        // Summary:
        //     Gets or sets info about bottom border.
        public GraphInfo Bottom
        {
            get
            {
                return this.bottom;
            }

            set
            {
                this.bottom = value;
            }
        }

        //
        // Summary:
        //     Gets or sets radius of rounded rectangle corners.
        public double RoundedBorderRadius
        {
            get
            {
                return this.roundedBorderRadius;
            }

            set
            {
                this.roundedBorderRadius = value;
            }
        }

        /// <summary>
        /// Returns true only when all four sides exist and agree in dash phase, color, doubling,
        /// dash array, and line width within 0.01 as judged by PdfUtility.AreEqualWithinTolerance;
        /// each property compares Top with Bottom, Left with Right and Top with Left, which links
        /// all four sides together.
        /// </summary>
        internal bool HasUniformSides()
        {
            if (Top == null || Bottom == null || Left == null || Right == null)
            {
                return false;
            }

            return Top.DashPhase == Bottom.DashPhase && Left.DashPhase == Right.DashPhase && Top.DashPhase == Left.DashPhase && Top.Color == Bottom.Color && Left.Color == Right.Color && Top.Color == Left.Color && Top.IsDoubled == Bottom.IsDoubled && Left.IsDoubled == Right.IsDoubled && Top.IsDoubled == Left.IsDoubled && PdfUtility.AreEqualWithinTolerance(Top.LineWidth, Bottom.LineWidth, 0.01) && PdfUtility.AreEqualWithinTolerance(Left.LineWidth, Right.LineWidth, 0.01) && PdfUtility.AreEqualWithinTolerance(Top.LineWidth, Left.LineWidth, 0.01) && DashArraysEqual(Top.DashArray, Bottom.DashArray) && DashArraysEqual(Left.DashArray, Right.DashArray) && DashArraysEqual(Top.DashArray, Left.DashArray);
        }

        /// <summary>
        /// The same reference, including both null, counts as equal and exactly one null as
        /// unequal; otherwise lengths and then items are compared in order, so {3,2} against {3,2}
        /// is true and {3,2} against {3} is false.
        /// </summary>
        private static bool DashArraysEqual(int[] a, int[] b)
        {
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            if (a.Length != b.Length)
            {
                return false;
            }

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }

            return true;
        }

        private void InitializeSides(BorderSide a)
        {
            BorderSide borderSide = a;
            if ((a & BorderSide.Left) != 0)
            {
                this.Left = new GraphInfo();
            }

            if ((borderSide & BorderSide.Top) != 0)
            {
                this.Top = new GraphInfo();
            }

            if ((borderSide & BorderSide.Right) != 0)
            {
                this.Right = new GraphInfo();
            }

            if ((borderSide & BorderSide.Bottom) != 0)
            {
                this.Bottom = new GraphInfo();
            }
        }

        /// <summary>
        /// Deep copy: each non-null side is cloned through GraphInfo.Clone so changes to the copy's
        /// sides do not reach this instance; null sides stay null and the radius is copied by
        /// value.
        /// </summary>
        public object Clone()
        {
            BorderInfo borderInfo = new BorderInfo();
            if (this.Left != null)
            {
                borderInfo.Left = this.Left.Clone() as GraphInfo;
            }

            if (this.Right != null)
            {
                borderInfo.Right = this.Right.Clone() as GraphInfo;
            }

            if (this.Top != null)
            {
                borderInfo.Top = this.Top.Clone() as GraphInfo;
            }

            if (this.Bottom != null)
            {
                borderInfo.Bottom = this.Bottom.Clone() as GraphInfo;
            }

            borderInfo.RoundedBorderRadius = this.RoundedBorderRadius;
            return borderInfo;
        }

        /// <summary>
        /// Writes nothing for a null side; otherwise one element with the given name, left without
        /// attributes when GraphInfo reports a default style.
        /// </summary>
        internal void WriteSide(XmlTextWriter writer, string side, GraphInfo graphInfo)
        {
            GraphInfo graphInfo2 = graphInfo;
            if (graphInfo2 == null)
            {
                return;
            }

            writer.WriteStartElement(side);
            if (!graphInfo.HasDefaultStyle())
            {
                graphInfo.WriteAttributes(writer);
            }

            writer.WriteEndElement();
        }

        internal void WriteXml(XmlTextWriter writer)
        {
            // The radius attribute has to be written before any side element, since XmlWriter
            // rejects attributes once child content has begun; the invariant culture keeps the
            // decimal point the same form that ReadXml parses first.
            if (this.RoundedBorderRadius != 0.0)
            {
                writer.WriteAttributeString(MessageLookup.GetString(1581167017), RoundedBorderRadius.ToString(CultureInfo.InvariantCulture));
            }

            // Matching sides are written as a single element taken from Top, which ReadXml copies
            // into all four sides.
            if (HasUniformSides())
            {
                WriteSide(writer, MessageLookup.GetString(1581167027), Top);
                return;
            }

            // Otherwise each side goes out under its own name in Top, Bottom, Left, Right order,
            // and WriteSide drops the null ones.
            WriteSide(writer, MessageLookup.GetString(1581218582), Top);
            WriteSide(writer, MessageLookup.GetString(1581168514), Bottom);
            WriteSide(writer, MessageLookup.GetString(1581166661), Left);
            WriteSide(writer, MessageLookup.GetString(1581166686), Right);
        }

        internal void ReadXml(XmlReader reader)
        {
            // The depth of this element is taken before the reader moves to an attribute, so the
            // loop below can recognise the matching end tag.
            int startDepth = reader.Depth;
            int i = 0;
            while (i < reader.AttributeCount)
            {
                reader.MoveToAttribute(i);
                if (reader.Name == MessageLookup.GetString(1581167017))
                {
                    double radius;
                    this.RoundedBorderRadius = double.TryParse(reader.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out radius)
                        ? radius
                        : Convert.ToDouble(reader.Value);
                }

                break;
            }

            // Moves back to the element node so IsEmptyElement describes the element itself rather
            // than an attribute.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                // A self-closing element has no side children; one Read moves past it so the
                // caller continues at the next node.
                reader.Read();
                return;
            }

            // Text, whitespace and inner end-element nodes are skipped; the end of this element
            // ends reading with the reader on the node after it. If a side appears twice, the
            // later one wins because each match replaces the side with a fresh GraphInfo.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth <= startDepth)
                {
                    reader.Read();
                    return;
                }

                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                string name = reader.Name;
                if (!(name == MessageLookup.GetString(1581166661)))
                {
                    if (!(name == MessageLookup.GetString(1581166686)))
                    {
                        if (name == MessageLookup.GetString(1581218582))
                        {
                            Top = new GraphInfo();
                            Top.ReadAttributes(reader);
                        }
                        else if (name == MessageLookup.GetString(1581168514))
                        {
                            Bottom = new GraphInfo();
                            Bottom.ReadAttributes(reader);
                        }
                        else if (name == MessageLookup.GetString(1581167027))
                        {
                            // The shared form fills all four sides; Bottom, Right and Left get
                            // clones of Top, so each side can later be changed without affecting
                            // the others.
                            Top = new GraphInfo();
                            Top.ReadAttributes(reader);
                            Bottom = Top.Clone() as GraphInfo;
                            Right = Top.Clone() as GraphInfo;
                            Left = Top.Clone() as GraphInfo;
                        }
                        else
                        {
                            return;
                        }

                        continue;
                    }

                    Right = new GraphInfo();
                    Right.ReadAttributes(reader);
                }
                else
                {
                    Left = new GraphInfo();
                    Left.ReadAttributes(reader);
                }
            }
        }
    }
}
