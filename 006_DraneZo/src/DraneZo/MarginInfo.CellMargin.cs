using System;
using DraneZo.Facades;

namespace DraneZo
{
    /// <summary>
    /// Represents margin information for a cell or other element.
    /// </summary>
    public sealed partial class MarginInfo : ICloneable
    {
        /// <summary>
        /// The constructor takes its values in the order left, bottom, right, top. For example, new
        /// MarginInfo(1, 2, 3, 4) sets Bottom = 2 and Top = 4.
        /// </summary>
        private double _Left;
        private double _Right;
        private double _Top;
        private double _Bottom;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarginInfo"/> class with the specified margin values.
        /// </summary>
        /// <param name="left">Left margin</param>
        /// <param name="bottom">Bottom margin</param>
        /// <param name="right">Right margin</param>
        /// <param name="top">Top margin</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            _Left = left;
            _Bottom = bottom;
            _Right = right;
            _Top = top;
        }

        /// <summary>
        /// Gets or sets the left margin.
        /// </summary>
        public double Left { get { return _Left; } set { _Left = value; } }

        /// <summary>
        /// Gets or sets the right margin.
        /// </summary>
        public double Right { get { return _Right; } set { _Right = value; } }

        /// <summary>
        /// Gets or sets the top margin.
        /// </summary>
        public double Top { get { return _Top; } set { _Top = value; } }

        /// <summary>
        /// Gets or sets the bottom margin.
        /// </summary>
        public double Bottom { get { return _Bottom; } set { _Bottom = value; } }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        /// <example>
		/// <code>
		/// // Open PDF document
		/// Document pdfDocument = new Document(dataDir + "Table.pdf");
		/// if (pdfDocument.Pages.Count >= 4)
		/// {
		///     // Get the fourth page
		///     Page pdfPage = pdfDocument.Pages[4];
		///     Table table = new Table();
		/// 
		///     MarginInfo margin = new MarginInfo();
		///     // Set the left, right, top and bottom margin
		///     margin.Left = 5;
		///     margin.Right = 5;
		///     margin.Top = 5;
		///     margin.Bottom = 5;
		///     // Set Cell Padding using CellPadding Object
		///     table.DefaultCellPadding = (MarginInfo)margin.Clone();
		/// }
		/// </code>
		/// </example>
        public object Clone()
        {
            // The clone is a new instance holding copies of the four doubles, so later changes to
            // either object do not affect the other.
            MarginInfo mi = new MarginInfo();
            mi.Left = this.Left;
            mi.Right = this.Right;
            mi.Top = Top;
            mi.Bottom = Bottom;
            return mi;
        }

        internal bool IsZero()
        {
            // All four sides must compare equal to 0 through AnnotationFactory.AreEqual for the
            // margin to count as zero.
            if (AnnotationFactory.AreEqual(Left, 0d) && AnnotationFactory.AreEqual(Right, 0d) && AnnotationFactory.AreEqual(Top, 0d) && AnnotationFactory.AreEqual(Bottom, 0d))
                return true;
            return false;
        }

        internal void WriteXml(System.Xml.XmlTextWriter writer)
        {
            // When every side is zero, no attributes are written at all.
            if (this.IsZero())
                return;
            // Past the early return, each side uses an exact comparison, and only non-zero sides
            // are written. A reader must therefore treat a missing attribute as zero or as
            // unchanged.
            if (Left != 0)
            {
                double l = this.Left;
                // double.ToString() formats with the current thread culture, so the decimal
                // separator in the attribute text depends on that culture.
                writer.WriteAttributeString(StringDecoder.Decode(-1297262382), l.ToString());
            }
            if (Right != 0)
            {
                double r = this.Right;
                writer.WriteAttributeString(StringDecoder.Decode(-1297262375), r.ToString());
            }
            if (Top != 0)
            {
                double t = this.Top;
                writer.WriteAttributeString(StringDecoder.Decode(-1297280288), t.ToString());
            }
            if (Bottom != 0)
            {
                double b = this.Bottom;
                writer.WriteAttributeString(StringDecoder.Decode(-1297261291), b.ToString());
            }
        }

        /// <summary>
        /// Writes all four attributes, including zeros, under the same names WriteXml uses.
        /// </summary>
        internal void WriteAllXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteAttributeString(StringDecoder.Decode(-1297262382), Left.ToString());
            writer.WriteAttributeString(StringDecoder.Decode(-1297262375), Right.ToString());
            writer.WriteAttributeString(StringDecoder.Decode(-1297280288), Top.ToString());
            writer.WriteAttributeString(StringDecoder.Decode(-1297261291), Bottom.ToString());
        }

        internal void ReadXml(System.Xml.XmlReader reader)
        {
            // Attributes are visited by index. Unknown names are ignored, absent ones leave the
            // current value, and a repeated name takes its last value. The reader is left on the
            // last attribute.
            int j = reader.AttributeCount;
            for (int i = 0; i < j; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == StringDecoder.Decode(-1297262382))
                    this.Left = Table.ParseDouble(reader.Value);
                else if (name == StringDecoder.Decode(-1297262375))
                    this.Right = Table.ParseDouble(reader.Value);
                else if (name == StringDecoder.Decode(-1297280288))
                    this.Top = Table.ParseDouble(reader.Value);
                else if (name == StringDecoder.Decode(-1297261291))
                    this.Bottom = Table.ParseDouble(reader.Value);
            }
        }

        internal bool HasAnyMargin()
        {
            // This uses an exact comparison, unlike IsZero. Any side that is not exactly 0,
            // including a negative one, counts as a margin.
            if (this.Left != 0 || this.Right != 0 || this.Top != 0 || this.Bottom != 0)
                return true;
            return false;
        }
    }
}
