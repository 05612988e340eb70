/*
 * Stores a table cell's four margins as doubles and moves them between the object and XML
 * attributes. WriteAttributes emits all four sides, WriteNonZeroAttributes emits only nonzero
 * sides, and ReadAttributes assigns back any attribute whose name matches one of the same four
 * StringTable keys, so the output of either writer can be read back. Clone gives an independent
 * copy, while IsZero and HasAnyMargin report whether any side is set.
 */
using System;
using System.Xml;
using DraneZo.Text;
using System.Text;
namespace DraneZo
{
	/// <summary>
	/// This class represents margin information of table cell 
	/// </summary>
	public sealed partial class MarginInfo : ICloneable
	{
		private double leftMargin;

		private double rightMargin;

		private double topMargin;

		private double bottomMargin;

		/// <summary>
		/// Get or sets left margin
		/// </summary>
		public double Left
		{
			get
			{
				return leftMargin;
			}
			set
			{
				leftMargin = value;
			}
		}

		/// <summary>
		/// Get or sets right margin
		/// </summary>
		public double Right
		{
			get
			{
				return rightMargin;
			}
			set
			{
				rightMargin = value;
			}
		}

		/// <summary>
		/// Get or sets top margin
		/// </summary>
		public double Top
		{
			get
			{
				return topMargin;
			}
			set
			{
				topMargin = value;
			}
		}

		/// <summary>
		/// Get or sets bottom margin
		/// </summary>
		public double Bottom
		{
			get
			{
				return bottomMargin;
			}
			set
			{
				bottomMargin = value;
			}
		}

		/// <summary>
		///         Initializes a new instance of the <see cref="T:DraneZo.MarginInfo" /> class.
		/// </summary>
		/// <param name="left">Left margin</param>
		/// <param name="bottom">Bottom margin</param>
		/// <param name="right">Right margin</param>
		/// <param name="top">Top margin</param>
		public MarginInfo(double left, double bottom, double right, double top)
		{
			// Arguments arrive in left, bottom, right, top order, not the property order; new
			// MarginInfo(1, 2, 3, 4) gives Bottom 2 and Top 4.
			leftMargin = left;
			bottomMargin = bottom;
			rightMargin = right;
			topMargin = top;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>A clone of this instance.</returns>
		public object Clone()
		{
			// Copies each side into a fresh instance, so later changes to the clone leave this one
			// untouched.
			MarginInfo obj = new MarginInfo();
			obj.Left = Left;
			obj.Right = Right;
			obj.Top = Top;
			obj.Bottom = Bottom;
			return obj;
		}

		internal bool IsZero()
		{
			// Bottom is tested only when the other three sides compare equal to zero; any mismatch
			// falls through to false.
			if (NumberComparer.AreEqual(Left, 0.0) && NumberComparer.AreEqual(Right, 0.0) && NumberComparer.AreEqual(Top, 0.0))
			{
				return NumberComparer.AreEqual(Bottom, 0.0);
			}
			return false;
		}

		internal void WriteNonZeroAttributes(XmlTextWriter writer)
		{
			// When every side is zero under NumberComparer nothing is written; otherwise each side
			// is tested separately with exact equality.
			if (IsZero())
			{
				return;
			}
			if (!(Left == 0.0))
			{
				double left = Left;
				writer.WriteAttributeString(StringTable.GetString(-567107409), left.ToString());
			}
			if (!(Right == 0.0))
			{
				double left = Right;
				writer.WriteAttributeString(StringTable.GetString(-567107406), left.ToString());
			}
			if (!(Top == 0.0))
			{
				double left = Top;
				writer.WriteAttributeString(StringTable.GetString(-567087949), left.ToString());
			}
			if (!(Bottom == 0.0))
			{
				double left = Bottom;
				writer.WriteAttributeString(StringTable.GetString(-567099786), left.ToString());
			}
		}

		internal void WriteAttributes(XmlTextWriter writer)
		{
			// All four attributes are written even when a side is zero, unlike
			// WriteNonZeroAttributes.
			double left = Left;
			writer.WriteAttributeString(StringTable.GetString(-567107409), left.ToString());
			left = Right;
			writer.WriteAttributeString(StringTable.GetString(-567107406), left.ToString());
			left = Top;
			writer.WriteAttributeString(StringTable.GetString(-567087949), left.ToString());
			left = Bottom;
			writer.WriteAttributeString(StringTable.GetString(-567099786), left.ToString());
		}

		internal void ReadAttributes(XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			// Attributes are visited by index; unrecognised names are skipped, and sides with no
			// matching attribute keep their current values.
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				string name = reader.Name;
				if (name == StringTable.GetString(-567107409))
				{
					Left = Table.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-567107406))
				{
					Right = Table.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-567087949))
				{
					Top = Table.ParseDouble(reader.Value);
				}
				else if (name == StringTable.GetString(-567099786))
				{
					Bottom = Table.ParseDouble(reader.Value);
				}
			}
		}

		internal bool HasAnyMargin()
		{
			// Returns true when any side differs exactly from 0.0; for Left 0, Right 0, Top 0,
			// Bottom 5 the result comes from the Bottom test and is true.
			if ((Left == 0.0) && (Right == 0.0) && (Top == 0.0))
			{
				return Bottom != 0.0;
			}
			return true;
		}
	}
}
