/*
 * Holds four padding values for a PDF object, with a member-wise clone and helpers that move the
 * values to and from XML attributes. Both writers emit attributes named by the Stuff margin
 * constants. ReadAttributes matches those same names and parses them with Table.StrToDouble, so
 * writer and reader have to agree on the names. IsZero and HasAnyMargin report whether any padding
 * is set.
 */
using DraneZo.Facades;
using DraneZo.Text;
using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Sets paddings for a PDF object
    /// </summary>
	public sealed partial class MarginInfo : ICloneable
    {
        /// <summary>
        /// All four sides start at 0 unless a constructor or setter changes them.
        /// </summary>
        private double m_Left = 0;
        private double m_Right = 0;
        private double m_Top = 0;
        private double m_Bottom = 0;

        /// <summary>
        /// Sets padding values
        /// </summary>
        /// <param name="left">Left Padding value</param>
        /// <param name="bottom">Bottom Padding Value</param>
        /// <param name="right">Right Padding value</param>
        /// <param name="top">Top Padding value</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // Arguments come in left, bottom, right, top order, not the order the properties are
            // declared in. So new MarginInfo(1, 2, 3, 4) gives Bottom 2, Right 3 and Top 4.
            m_Left = left;
            m_Bottom = bottom;
            m_Right = right;
            m_Top = top;
        }

        /// <summary>
        /// Left padding
        /// </summary>
        public double Left
		{
            get { return m_Left; }
            set { m_Left = value; }
        }

        /// <summary>
        /// Right padding
        /// </summary>
        public double Right
        {
            get { return m_Right; }
            set { m_Right = value; }
        }

        /// <summary>
        /// Top padding
        /// </summary>
        public double Top
        {
            get { return m_Top; }
            set { m_Top = value; }
        }

        /// <summary>
        /// Bottom padding
        /// </summary>
        public double Bottom
        {
            get { return m_Bottom; }
            set { m_Bottom = value; }
        }
#pragma warning disable CS0114
        /// <summary>
        /// Clone margin info and all properties
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The four values are copied into a new instance, so later edits to the clone do not
            // change this object.
            MarginInfo new_obj = new MarginInfo();
            new_obj.Left = this.Left;
            new_obj.Right = this.Right;
            new_obj.Top = Top;
            new_obj.Bottom = Bottom;
            return new_obj;
        }
#pragma warning restore CS0114
        /// <summary>
        /// Return true if all paddings are zero
        /// </summary>
        /// <returns></returns>
        internal bool IsZero()
        {
            // IsZero returns true only when all four sides compare equal to 0 through
            // DoubleComparer. A single non-zero side makes it false.
            if (DoubleComparer.AreEqual(this.Left, 0d) && DoubleComparer.AreEqual(this.Right, 0d) && DoubleComparer.AreEqual(Top, 0d) && DoubleComparer.AreEqual(Bottom, 0d))
                return true;
            else
                return false;
        }

        internal void WriteNonZeroAttributes(XmlTextWriter writer)
        {
            if (IsZero())
                return;

            double val;
            // Each side is written only when it differs from exactly 0. For example, Left 5 with
            // the other sides 0 writes just the left attribute.
            if (this.Left != 0)
            {
                val = this.Left;
                writer.WriteAttributeString(Stuff.XmlMarginLeftAttr, val.ToString());
            }
            if (this.Right != 0)
            {
                val = this.Right;
                writer.WriteAttributeString(Stuff.XmlMarginRightAttr, val.ToString());
            }
            if (Top != 0)
            {
                val = Top;
                writer.WriteAttributeString(Stuff.XmlMarginTopAttr, val.ToString());
            }
            if (Bottom != 0)
            {
                val = Bottom;
                writer.WriteAttributeString(Stuff.XmlMarginBottomAttr, val.ToString());
            }
        }


        /// <summary>
        /// Unlike WriteNonZeroAttributes, this method writes all four attributes, zero values
        /// included, always in left, right, top, bottom order.
        /// </summary>
        internal void WriteAllAttributes(XmlTextWriter writer)
        {
            double val;
            val = this.Left;
            writer.WriteAttributeString(Stuff.XmlMarginLeftAttr, val.ToString());
            val = this.Right;
            writer.WriteAttributeString(Stuff.XmlMarginRightAttr, val.ToString());
            val = Top;
            writer.WriteAttributeString(Stuff.XmlMarginTopAttr, val.ToString());
            val = Bottom;
            writer.WriteAttributeString(Stuff.XmlMarginBottomAttr, val.ToString());
        }

        /// <summary>
        /// ReadAttributes walks every attribute of the current element by index. Names that match
        /// no margin constant are ignored. A side with no attribute keeps its current value.
        /// </summary>
        internal void ReadAttributes(XmlReader reader)
        {
            string tag;
            int cnt = reader.AttributeCount;

            for (int i = 0; i < cnt; i++)
            {
                reader.MoveToAttribute(i);
                tag = reader.Name;
                switch (tag)
                {
                    case Stuff.XmlMarginLeftAttr:
                        this.Left = Table.StrToDouble(reader.Value);
                        break;
                    case Stuff.XmlMarginRightAttr:
                        this.Right = Table.StrToDouble(reader.Value);
                        break;
                    case Stuff.XmlMarginTopAttr:
                        Top = Table.StrToDouble(reader.Value);
                        break;
                    case Stuff.XmlMarginBottomAttr:
                        Bottom = Table.StrToDouble(reader.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Any side that differs from exactly 0, negative values included, counts as a margin. The
        /// checks stop at the first such side.
        /// </summary>
        internal bool HasAnyMargin()
        {
            if (this.Left != 0)
                return true;

            if (this.Right != 0)
                return true;

            if (Top != 0)
                return true;

            if (Bottom != 0)
                return true;

            return false;
        }
    }
}
