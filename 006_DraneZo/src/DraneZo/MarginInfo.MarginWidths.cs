/*
 * Holds four page margin widths as doubles and moves them to and from XML attributes named left,
 * right, top and bot. One writer emits all four attributes and the other only the non-zero ones.
 * ReadAttributes sets a margin for each matching attribute it finds, and Clone copies the values
 * into a separate instance.
 */
namespace DraneZo
{
    /// <summary>
    /// Class for margin's information
    /// </summary>
    public sealed partial class MarginInfo : System.ICloneable
    {
        private double left;
        private double right;
        private double top;
        private double bottom;

        /// <summary>
        /// Constructor for MarginInfo.
        /// </summary>
        /// <param name="left">Left margin.</param>
        /// <param name="bottom">Bottom margin.</param>
        /// <param name="right">Right margin.</param>
        /// <param name="top">Top margin.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // Arguments run left, bottom, right, top, which differs from the property order: new
            // MarginInfo(10, 20, 30, 40) gives Left 10, Bottom 20, Right 30, Top 40.
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.top = top;
        }

        /// <summary>
        /// Gets or sets the left margin width.
        /// </summary>
        public double Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        /// <summary>
        /// Gets or sets the right margin width.
        /// </summary>
        public double Right
        {
            get { return this.right; }
            set { this.right = value; }
        }

        /// <summary>
        /// Gets or sets the top margin width.
        /// </summary>
        public double Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        /// <summary>
        /// Gets or sets the bottom margin width.
        /// </summary>
        public double Bottom
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }

        /// <summary>
        /// Creates a clone instance of the MarginInfo.
        /// </summary>
        /// <returns>Margins info create as a clone.</returns>
        public object Clone()
        {
            // Copies the four values into a new instance, so changing the clone leaves this one
            // untouched.
            var marginInfo = new MarginInfo();
            marginInfo.Left = this.Left;
            marginInfo.Right = this.Right;
            marginInfo.Top = this.Top;
            marginInfo.Bottom = this.Bottom;
            return marginInfo;
        }

        internal bool IsEmpty()
        {
            // The margins count as empty only when all four equal zero as judged by
            // StreamUtil.AreEqual.
            if (StreamUtil.AreEqual(this.Left, 0) && StreamUtil.AreEqual(this.Right, 0) && StreamUtil.AreEqual(Top, 0) && StreamUtil.AreEqual(this.Bottom, 0))
            {
                return true;
            }

            return false;
        }

        internal void WriteNonZeroAttributes(System.Xml.XmlTextWriter xmlTextWriter)
        {
            if (IsEmpty())
            {
                return;
            }

            // Each margin is written only when it is exactly non-zero, so Left 10 with the rest 0
            // writes just left="10"; values are formatted by double.ToString(), which uses the
            // current culture.
            if (Left != 0)
            {
                xmlTextWriter.WriteAttributeString("left", Left.ToString());
            }

            if (Right != 0)
            {
                xmlTextWriter.WriteAttributeString("right", Right.ToString());
            }

            if (Top != 0)
            {
                xmlTextWriter.WriteAttributeString("top", Top.ToString());
            }

            if (Bottom != 0)
            {
                // The bottom margin is stored under the short name bot, the same name
                // ReadAttributes looks for.
                xmlTextWriter.WriteAttributeString("bot", Bottom.ToString());
            }
        }

        internal void WriteAllAttributes(System.Xml.XmlTextWriter xmlTextWriter)
        {
            // All four attributes are written even when zero, in the order left, right, top, bot.
            xmlTextWriter.WriteAttributeString("left", Left.ToString());
            xmlTextWriter.WriteAttributeString("right", Right.ToString());
            xmlTextWriter.WriteAttributeString("top", Top.ToString());
            xmlTextWriter.WriteAttributeString("bot", Bottom.ToString());
        }

        internal void ReadAttributes(System.Xml.XmlReader xr)
        {
            // Attributes are visited by index; names other than the four are ignored, margins with
            // no attribute keep their current value, and the reader is left positioned on the last
            // attribute.
            int cnt = xr.AttributeCount;
            for (int i = 0; i < cnt; i++)
            {
                xr.MoveToAttribute(i);
                switch (xr.Name)
                {
                    case "left":
                        Left = Table.ParseDouble(xr.Value);
                        break;

                    case "right":
                        Right = Table.ParseDouble(xr.Value);
                        break;

                    case "top":
                        Top = Table.ParseDouble(xr.Value);
                        break;

                    case "bot":
                        Bottom = Table.ParseDouble(xr.Value);
                        break;
                }
            }
        }

        internal bool HasAnyValue()
        {
            // Compares each margin with zero exactly, unlike IsEmpty, which compares through
            // StreamUtil.AreEqual.
            if ((this.Left != 0) || (this.Right != 0) || (Top != 0) || (Bottom != 0))
            {
                return true;
            }

            return false;
        }
    }
}
