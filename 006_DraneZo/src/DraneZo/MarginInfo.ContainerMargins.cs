using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Provides the information about margins (left, right, top and bottom) by float values.
    /// </summary>
    /// <example>
    /// Sets the margin information for container (table, table cell, table row and so on) in Left, Bottom, Right and Top parameters:
    /// <code>
    /// // Initialize a new table
    /// Table table = new Table();  
    /// // Specify the margin information in Left, Bottom, Right and Top arguments
    /// table.Margin = new MarginInfo(10, 5, 10, 5);
    /// </code>
    /// </example>
    public sealed partial class MarginInfo : ICloneable
    {
        #region fields
        private double _left;
        private double _right;
        private double _top;
        private double _bottom;        
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MarginInfo"/> class.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="bottom">The bottom.</param>
        /// <param name="right">The right.</param>
        /// <param name="top">The top.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // The parameter order is left, bottom, right, top, not clockwise. For example, new
            // MarginInfo(10, 5, 10, 5) gives Left 10, Bottom 5, Right 10, Top 5.
            _left = left;
            _bottom = bottom;
            _right = right;
            _top = top;
        }        
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        /// <value>The left.</value>
        /// <example>
        /// Specifies the left border margin value for container (table, table cell, table row and so on):
        /// <code>
        /// // Initialize a new table
        /// Table table = new Table();  
        /// // Initialize a new margin info object
        /// MarginInfo margin = new MarginInfo();
        /// // Specify the left border margin
        /// margin.Left = 15;
        /// // Set the margin to table
        /// table.Margin = margin;
        /// </code>
        /// </example>
        public double Left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// Gets or sets the right.
        /// </summary>
        /// <value>The right.</value>
        /// <example>
        /// Specifies the right border margin value for container (table, table cell, table row and so on):
        /// <code>
        /// // Initialize a new table
        /// Table table = new Table();  
        /// // Initialize a new margin info object
        /// MarginInfo margin = new MarginInfo();
        /// // Specifies the right border margin
        /// margin.Right = 15;
        /// // Set the margin to table
        /// table.Margin = margin; 
        /// </code>
        /// </example>
        public double Right
        {
            get { return _right; }
            set { _right = value; }
        }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        /// <value>The top.</value>
        /// <example>
        /// Specifies the top border value for container (table, table cell, table row and so on):
        /// <code>
        /// // Initialize a new table
        /// Table table = new Table();  
        /// // Initialize a new margin info object
        /// MarginInfo margin = new MarginInfo();
        /// // Specifies the top border margin
        /// margin.Top = 15;
        /// // Set the margin to table
        /// table.Margin = margin;
        /// </code>
        /// </example>
        public double Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Gets or sets the bottom.
        /// </summary>
        /// <value>The bottom.</value>
        /// <example>
        /// Specifies the bottom border value for container (table, table cell, table row and so on):
        /// <code>
        /// // Initialize a new table
        /// Table table = new Table();  
        /// // Initialize a new margin info object
        /// MarginInfo margin = new MarginInfo();
        /// // Specifies the bottom border margin
        /// margin.Bottom = 15;
        /// // Set the margin to table
        /// table.Margin = margin;
        /// </code>
        /// </example>
        public double Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        #endregion

        #region public methods
       
        public object Clone()
        {
            // All four sides are doubles, so the copy shares nothing with the source. Changing one
            // does not affect the other.
            MarginInfo cloned = new MarginInfo();
            cloned.Left = this.Left;
            cloned.Right = this.Right;
            cloned.Top = Top;
            cloned.Bottom = Bottom;

            return cloned;
        }
        #endregion

        #region internal methods
        internal bool IsEmpty()
        {
            // The sides are compared through DoubleComparer.AreEqual, whereas HasValue and the
            // writers below use exact comparison with zero.
            if (DoubleComparer.AreEqual(Left, 0) && DoubleComparer.AreEqual(Right, 0) && DoubleComparer.AreEqual(Top, 0) && DoubleComparer.AreEqual(Bottom, 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes only the sides that are exactly non-zero, and writes nothing at all when IsEmpty
        /// is true. For example, Left 10 with the other sides 0 writes only Left="10".
        /// </summary>
        internal void WriteNonZeroAttributes(XmlTextWriter writer)
        {
            if (this.IsEmpty())
            {
                return;
            }

            double val;

            if (Left != 0)
            {
                val = Left;
                // double.ToString() formats with the current thread culture, so the written text
                // depends on that culture. Reading back goes through Table.ParseDouble.
                writer.WriteAttributeString("Left", val.ToString());
            }

            if (Right != 0)
            {
                val = Right;
                writer.WriteAttributeString("Right", val.ToString());
            }

            if (Top != 0)
            {
                val = Top;
                writer.WriteAttributeString("Top", val.ToString());
            }

            if (Bottom != 0)
            {
                val = Bottom;
                writer.WriteAttributeString("Bottom", val.ToString());
            }
        }

        /// <summary>
        /// Always writes all four attributes, zeros included, in the order Left, Right, Top,
        /// Bottom.
        /// </summary>
        internal void WriteAllAttributes(XmlTextWriter writer)
        {
            double val = Left;
            writer.WriteAttributeString("Left", val.ToString());

            val = Right;
            writer.WriteAttributeString("Right", val.ToString());

            val = Top;
            writer.WriteAttributeString("Top", val.ToString());

            val = Bottom;
            writer.WriteAttributeString("Bottom", val.ToString());
        }
        
        /// <summary>
        /// Attributes are visited by index. Unknown names are ignored, and sides whose attribute is
        /// missing keep their current value. With no attributes, nothing changes.
        /// </summary>
        internal void ReadAttributes(XmlReader reader)
        {
            int attrCount = reader.AttributeCount; 
            for (int i = 0; i < attrCount; i++) 
            { 
                // MoveToAttribute leaves the reader on the last attribute visited. A caller that
                // needs the element again must move back to it.
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "Left":
                        this.Left = Table.ParseDouble(reader.Value);
                        break;
                    case "Right":
                        this.Right = Table.ParseDouble(reader.Value);
                        break;
                    case "Top":
                        this.Top = Table.ParseDouble(reader.Value);
                        break;
                    case "Bottom":
                        this.Bottom = Table.ParseDouble(reader.Value);
                        break;
                    default:
                        break;
                }
            }
        }

        internal bool HasValue()
        {
            // The test is exact equality with zero. A NaN side therefore counts as a value,
            // because NaN never equals 0.
            if (Left == 0 && Right == 0 && Top == 0 && Bottom == 0)
                return false;
            return true;
        }
        #endregion
    }
}
