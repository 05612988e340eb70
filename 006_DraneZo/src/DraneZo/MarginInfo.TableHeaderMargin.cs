/*
 * Holds four side distances for table margins or padding, copies them through Clone, and moves
 * them to and from XML attributes. WriteAttributes writes all four sides, and
 * WriteNonZeroAttributes writes only the nonzero ones. Both use the same four StringLookup keys
 * that ReadAttributes matches, so either output reads back in. IsEmpty and HasValue let callers
 * skip empty margins.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Text;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Represent a MarginInfo, used in TableTHElement.
	/// </summary>
	public sealed partial class MarginInfo : ICloneable
	{
		private double left;

		private double right;

		private double top;

		private double bottom;

		/// <summary>
		/// Gets or sets Left value.
		/// </summary>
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

		/// <summary>
		/// Gets or sets Right value.
		/// </summary>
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

		/// <summary>
		/// Gets or sets Top value.
		/// </summary>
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

		/// <summary>
		/// Gets or sets Bottom value.
		/// </summary>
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
		/// Initializes a new instance of the <see cref="T:DraneZo.MarginInfo" /> class.
		/// </summary>
		/// <param name="left">left margin</param>
		/// <param name="bottom">bottom margin</param>
		/// <param name="right">right margin</param>
		/// <param name="top">top margin</param>
		public MarginInfo(double left, double bottom, double right, double top)
		{
			// Parameters arrive in left, bottom, right, top order, so new MarginInfo(1, 2, 3, 4)
			// gives Bottom 2 and Top 4, not Right 2.
			this.left = left;
			this.bottom = bottom;
			this.right = right;
			this.top = top;
		}

		/// <summary>
		/// Clone MarginInfo.
		/// </summary>
		/// <returns>Returns object.</returns>
		public object Clone()
		{
			// Copies each of the four sides into a new instance, so later changes to the copy do
			// not reach this one.
			return new MarginInfo
			{
				Left = Left,
				Right = Right,
				Top = Top,
				Bottom = Bottom
			};
		}

		internal bool IsEmpty()
		{
			// Checks the sides through PdfHelpers.IsEqual rather than ==, and returns true only
			// when all four pass against zero.
			if (PdfHelpers.IsEqual(Left, 0.0) && PdfHelpers.IsEqual(Right, 0.0) && PdfHelpers.IsEqual(Top, 0.0))
			{
				return PdfHelpers.IsEqual(Bottom, 0.0);
			}
			return false;
		}

		internal void WriteNonZeroAttributes(XmlTextWriter writer)
		{
			if (IsEmpty())
			{
				return;
			}
			// This runs only when IsEmpty found a nonzero side; then each side is written only if
			// it is exactly nonzero, and an omitted attribute reads back as the field's existing
			// value.
			if (Left != 0.0)
			{
				writer.WriteAttributeString(StringLookup.GetString(392092539), Left.ToString());
			}
			if (Right != 0.0)
			{
				writer.WriteAttributeString(StringLookup.GetString(392092534), Right.ToString());
			}
			if (Top != 0.0)
			{
				writer.WriteAttributeString(StringLookup.GetString(392079279), Top.ToString());
			}
			if (Bottom != 0.0)
			{
				writer.WriteAttributeString(StringLookup.GetString(392090971), Bottom.ToString());
			}
		}

		internal void WriteAttributes(XmlTextWriter writer)
		{
			// Always emits all four attributes, zeros included.
			writer.WriteAttributeString(StringLookup.GetString(392092539), Left.ToString());
			writer.WriteAttributeString(StringLookup.GetString(392092534), Right.ToString());
			writer.WriteAttributeString(StringLookup.GetString(392079279), Top.ToString());
			writer.WriteAttributeString(StringLookup.GetString(392090971), Bottom.ToString());
		}

		internal void ReadAttributes(XmlReader reader)
		{
			int count = reader.AttributeCount;
			// Visits every attribute by index and ignores names that match none of the four keys;
			// if a name repeats, the last value wins. The reader is left on the last attribute.
			for (int i = 0; i < count; i++)
			{
				reader.MoveToAttribute(i);
				string value = reader.Name;
				if (!(value == StringLookup.GetString(392092539)))
				{
					if (!(value == StringLookup.GetString(392092534)))
					{
						if (!(value == StringLookup.GetString(392079279)))
						{
							if (value == StringLookup.GetString(392090971))
							{
								Bottom = Table.ParseDouble(reader.Value);
							}
						}
						else
						{
							Top = Table.ParseDouble(reader.Value);
						}
					}
					else
					{
						Right = Table.ParseDouble(reader.Value);
					}
				}
				else
				{
					Left = Table.ParseDouble(reader.Value);
				}
			}
		}

		internal bool HasValue()
		{
			// Uses exact comparison with zero; any one nonzero side is enough to return true.
			if (Left != 0.0 || Right != 0.0 || Top != 0.0)
			{
				return true;
			}
			return Bottom != 0.0;
		}
	}
}
