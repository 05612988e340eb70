/*
 * Holds the four side distances of a margin, with copying, emptiness checks, and reading and
 * writing the sides as XML attributes. The write and read methods use the same StringTable keys
 * for each side, so attributes written here can be read back by ReadAttributes.
 */
namespace DraneZo
{
	public sealed partial class MarginInfo : System.ICloneable
	{
		private double left;

		private double right;

		private double top;

		private double bottom;

		/// <summary>
		/// Parameters come in left, bottom, right, top order, which differs from the field order;
		/// swapping arguments silently swaps sides.
		/// </summary>
		public MarginInfo(double left, double bottom, double right, double top)
		{
			this.left = left;
			this.bottom = bottom;
			this.right = right;
			this.top = top;
		}

		public double Left
		{
			get
			{
				return left;
			}
			set
			{
				left = value;
			}
		}

		public double Right
		{
			get
			{
				return right;
			}
			set
			{
				right = value;
			}
		}

		public double Top
		{
			get
			{
				return top;
			}
			set
			{
				top = value;
			}
		}

		public double Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				bottom = value;
			}
		}

		/// <summary>
		/// Builds a new instance and copies the four doubles, so later edits to the clone do not
		/// affect this one.
		/// </summary>
		public object Clone()
		{
			MarginInfo clone = new MarginInfo();
			clone.Left = Left;
			clone.Right = Right;
			clone.Top = Top;
			clone.Bottom = Bottom;
			return clone;
		}

		/// <summary>
		/// Uses FloatUtil.AreEqual against zero for each side rather than exact equality.
		/// </summary>
		internal bool IsEmpty()
		{
			return FloatUtil.AreEqual(Left, 0d)
				&& FloatUtil.AreEqual(Right, 0d)
				&& FloatUtil.AreEqual(Top, 0d)
				&& FloatUtil.AreEqual(Bottom, 0d);
		}

		internal void WriteNonZeroAttributes(System.Xml.XmlTextWriter writer)
		{
			// Returns early when IsEmpty holds for all four sides; otherwise each side is tested
			// with exact != 0, so a side that is not exactly zero is written.
			if (IsEmpty())
			{
				return;
			}
			if (Left != 0d)
			{
				writer.WriteAttributeString(StringTable.GetString(-701804198), Left.ToString());
			}
			if (Right != 0d)
			{
				writer.WriteAttributeString(StringTable.GetString(-701804243), Right.ToString());
			}
			if (Top != 0d)
			{
				writer.WriteAttributeString(StringTable.GetString(-701817554), Top.ToString());
			}
			if (Bottom != 0d)
			{
				writer.WriteAttributeString(StringTable.GetString(-701804655), Bottom.ToString());
			}
		}

		internal void WriteAllAttributes(System.Xml.XmlTextWriter writer)
		{
			writer.WriteAttributeString(StringTable.GetString(-701804198), Left.ToString());
			writer.WriteAttributeString(StringTable.GetString(-701804243), Right.ToString());
			writer.WriteAttributeString(StringTable.GetString(-701817554), Top.ToString());
			writer.WriteAttributeString(StringTable.GetString(-701804655), Bottom.ToString());
		}

		/// <summary>
		/// Visits attributes by index; unknown names are skipped and sides with no attribute keep
		/// their current values.
		/// </summary>
		internal void ReadAttributes(System.Xml.XmlReader reader)
		{
			for (int count = reader.AttributeCount, index = 0; index < count; index++)
			{
				reader.MoveToAttribute(index);
				string name = reader.Name;
				if (name == StringTable.GetString(-701804198))
				{
					Left = Table.ParseUnit(reader.Value);
				}
				else if (name == StringTable.GetString(-701804243))
				{
					Right = Table.ParseUnit(reader.Value);
				}
				else if (name == StringTable.GetString(-701817554))
				{
					Top = Table.ParseUnit(reader.Value);
				}
				else if (name == StringTable.GetString(-701804655))
				{
					Bottom = Table.ParseUnit(reader.Value);
				}
			}
		}

		/// <summary>
		/// Uses exact comparison, so a tiny nonzero side counts as a value here even when IsEmpty
		/// also returns true.
		/// </summary>
		internal bool HasAnyValue()
		{
			return Left != 0d || Right != 0d || Top != 0d || Bottom != 0d;
		}
	}
}
