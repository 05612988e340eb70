/*
 * Holds the content and layout settings of a page header or footer: a main paragraph collection,
 * two further paragraph collections reached through getters and setters, four distances, clipping
 * rectangles, a margin and an owning layout object. The margin is created on first read with left
 * and right set to 90. WriteXml and ReadXml round-trip the margin and the main paragraphs. Clone
 * and CopyParagraphs build new collections in which some paragraph objects are copied and others
 * are shared with the source.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Represents header or footer of page in document.
	/// </summary>
	public sealed class HeaderFooter : ICloneable
	{
		private MarginInfo margin;

		private bool isClipExtraContent;

		private bool isBackground;

		private double distanceTop;

		private double distanceBottom;

		private double distanceLeft;

		private Paragraphs headerParagraphs;

		private Paragraphs footerParagraphs;

		private double distanceRight;

		private Paragraphs paragraphs;

		private List<Rectangle> clippingRectangles;

		private ParagraphLayout2 owner;

		/// <summary>
		/// Indicates whether content will be clipped by page rectangle.
		/// </summary>
		public bool IsClipExtraContent
		{
			get
			{
				return isClipExtraContent;
			}
			set
			{
				isClipExtraContent = value;
			}
		}

		internal bool GetIsBackground()
		{
			return isBackground;
		}

		internal void SetIsBackground(bool value)
		{
			isBackground = value;
		}

		internal double GetDistanceTop()
		{
			return distanceTop;
		}

		internal void SetDistanceTop(double value)
		{
			distanceTop = value;
		}

		internal double GetDistanceBottom()
		{
			return distanceBottom;
		}

		internal void SetDistanceBottom(double value)
		{
			distanceBottom = value;
		}

		internal double GetDistanceLeft()
		{
			return distanceLeft;
		}

		internal void SetDistanceLeft(double value)
		{
			distanceLeft = value;
		}

		internal Paragraphs GetHeaderParagraphs()
		{
			return headerParagraphs;
		}

		internal void SetHeaderParagraphs(Paragraphs value)
		{
			headerParagraphs = value;
		}

		internal Paragraphs GetFooterParagraphs()
		{
			return footerParagraphs;
		}

		internal void SetFooterParagraphs(Paragraphs value)
		{
			footerParagraphs = value;
		}

		internal double GetDistanceRight()
		{
			return distanceRight;
		}

		internal void SetDistanceRight(double value)
		{
			distanceRight = value;
		}

		/// <summary>
		/// Returns a new collection. With false it clones the header collection, with true the
		/// footer collection, and then appends every item of the main Paragraphs to it. The
		/// appended items are the same objects, not copies.
		/// </summary>
		internal Paragraphs CopyParagraphs(bool isFirstHeader)
		{
			// Throws if the chosen collection is null, because Clone is called on it directly.
			Paragraphs paragraphs = ((!isFirstHeader) ? (GetHeaderParagraphs().Clone() as Paragraphs) : (GetFooterParagraphs().Clone() as Paragraphs));
			Paragraphs paragraphs3;
			Paragraphs paragraphs2 = (paragraphs3 = paragraphs);
			foreach (BaseParagraph paragraph in Paragraphs)
			{
				paragraphs2.Add(paragraph);
			}
			return paragraphs3;
		}

		/// <summary>
		/// Gets collection <see cref="T:DraneZo.Paragraphs" /> of <see cref="T:DraneZo.Page" />'s header or footer.
		/// </summary>
		public Paragraphs Paragraphs
		{
			get
			{
				return paragraphs;
			}
			set
			{
				paragraphs = value;
			}
		}

		internal List<Rectangle> GetClippingRectangles()
		{
			return clippingRectangles;
		}

		internal void SetClippingRectangles(List<Rectangle> value)
		{
			clippingRectangles = value;
		}

		/// <summary>
		/// Creates HeaderFooter object.
		/// </summary>
		public HeaderFooter()
		{
			SetHeaderParagraphs(new Paragraphs());
			SetFooterParagraphs(new Paragraphs());
			Paragraphs = new Paragraphs();
			SetClippingRectangles(new List<Rectangle>());
		}

		/// <summary>
		/// Left and right are set to 90, and the other sides keep the MarginInfo defaults. WriteXml
		/// treats exactly this shape as the default: top 0, bottom 0, left 90, right 90.
		/// </summary>
		internal static MarginInfo CreateDefaultMargin()
		{
			MarginInfo marginInfo = new MarginInfo();
			marginInfo.Left = 90.0;
			marginInfo.Right = 90.0;
			return marginInfo;
		}

		/// <summary>
		/// Gets or sets the margin <see cref="T:DraneZo.MarginInfo" />.
		/// </summary>
		public MarginInfo Margin
		{
			get
			{
				// Reading Margin on an instance without a margin stores a default one, so later
				// changes made through the getter persist.
				if (margin == null)
				{
					margin = CreateDefaultMargin();
				}
				return margin;
			}
			set
			{
				margin = value;
			}
		}

		internal ParagraphLayout2 GetOwner()
		{
			return owner;
		}

		internal void SetOwner(ParagraphLayout2 value)
		{
			owner = value;
		}

		/// <summary>
		/// Creates a copy of the object.
		/// </summary>
		public object Clone()
		{
			// The new instance starts with empty collections from the constructor. Only the fields
			// copied below carry over.
			HeaderFooter headerFooter = new HeaderFooter();
			if (margin != null)
			{
				headerFooter.Margin = margin.Clone() as MarginInfo;
			}
			foreach (BaseParagraph paragraph in Paragraphs)
			{
				// Only text fragments are cloned. Any other paragraph is added by reference, so
				// the original and the copy share it.
				if (paragraph is DraneZo.Text.TextFragment)
				{
					headerFooter.Paragraphs.Add((paragraph as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
				}
				else
				{
					headerFooter.Paragraphs.Add(paragraph);
				}
			}
			foreach (BaseParagraph item in GetHeaderParagraphs())
			{
				if (item is DraneZo.Text.TextFragment)
				{
					headerFooter.GetHeaderParagraphs().Add((item as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
				}
				else
				{
					headerFooter.GetHeaderParagraphs().Add(item);
				}
			}
			// Of the four distances, only the bottom distance is transferred.
			headerFooter.SetDistanceBottom(GetDistanceBottom());
			headerFooter.IsClipExtraContent = IsClipExtraContent;
			headerFooter.SetIsBackground(GetIsBackground());
			return headerFooter;
		}

		internal object ResolveField(string text)
		{
			return Document.FindParagraphObject(text, Paragraphs);
		}

		/// <summary>
		/// Saves HeaderFooter to xml stream.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer)
		{
			// The margin element is written only when at least one side differs from the default
			// margin. On reading, a missing element leaves the lazy default in place.
			if (Margin.Top != 0.0 || Margin.Bottom != 0.0 || Margin.Left != 90.0 || Margin.Right != 90.0)
			{
				writer.WriteStartElement("Margin");
				Margin.WriteNonZeroAttributes(writer);
				writer.WriteEndElement();
			}
			foreach (BaseParagraph paragraph in Paragraphs)
			{
				paragraph.WriteXml(writer);
			}
		}

		/// <summary>
		/// Loads HeaderFooter from xml stream.
		/// </summary>
		internal void ReadXml(XmlReader reader)
		{
			// The flag is set after a paragraph reads its own XML. In that case the reader already
			// sits on the next node, so the loop skips one Read call and avoids losing that node.
			bool flag = false;
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
					if (reader.Name == "Margin")
					{
						MarginInfo marginInfo = new MarginInfo();
						marginInfo.ReadAttributes(reader);
						// A margin read from XML replaces the current one entirely, so sides that
						// are absent take MarginInfo's defaults rather than 90.
						margin = marginInfo;
					}
					else
					{
						// The element name decides which paragraph type is created, and that
						// paragraph then consumes its own subtree.
						BaseParagraph baseParagraph = ParagraphLayout2.CreateByTagName(reader.Name);
						baseParagraph.ReadXml(reader);
						Paragraphs.Add(baseParagraph);
						flag = true;
					}
					break;
				case XmlNodeType.EndElement:
					flag = false;
					// Reading stops at the closing HeaderInfo or FooterInfo element. Other closing
					// elements are passed over. If neither occurs, the loop runs until Read
					// returns false.
					if (reader.Name == "HeaderInfo" || reader.Name == "FooterInfo")
					{
						return;
					}
					break;
				}
			}
		}
	}
}
