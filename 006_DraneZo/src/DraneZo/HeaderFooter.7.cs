/*
 * Keeps the content and layout of a page header or footer: a margin, four offsets, overlay and
 * clipping flags, and three paragraph lists. The public Paragraphs list is shared across pages,
 * while GetParagraphsForPage copies either the default or the alternate list and appends the
 * shared items. WriteXml and ReadXml round-trip the margin and the Paragraphs list only, and Clone
 * copies a subset of the state.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Text;

namespace DraneZo
{
	public sealed class HeaderFooter : ICloneable
	{
		private MarginInfo margin = null;

		private bool isClipExtraContent = false;

		private bool isOverlay = false;

		private double topOffset = 0.0;

		private double bottomOffset = 0.0;

		private double leftOffset = 0.0;

		private Paragraphs defaultParagraphs;

		private Paragraphs alternateParagraphs;

		private double rightOffset = 0.0;

		private Paragraphs paragraphs;

		private List<Rectangle> rectangles;

		private HyperlinkAnnotator paragraphFactory;

		public HeaderFooter()
		{
			SetDefaultParagraphs(new Paragraphs());
			SetAlternateParagraphs(new Paragraphs());
			Paragraphs = new Paragraphs();
			SetRectangles(new List<Rectangle>());
		}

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

		internal bool GetIsOverlay()
		{
			return isOverlay;
		}

		internal void SetIsOverlay(bool value)
		{
			isOverlay = value;
		}

		internal double GetTopOffset()
		{
			return topOffset;
		}

		internal void SetTopOffset(double value)
		{
			topOffset = value;
		}

		internal double GetBottomOffset()
		{
			return bottomOffset;
		}

		internal void SetBottomOffset(double value)
		{
			bottomOffset = value;
		}

		internal double GetLeftOffset()
		{
			return leftOffset;
		}

		internal void SetLeftOffset(double value)
		{
			leftOffset = value;
		}

		internal Paragraphs GetDefaultParagraphs()
		{
			return defaultParagraphs;
		}

		internal void SetDefaultParagraphs(Paragraphs value)
		{
			defaultParagraphs = value;
		}

		internal Paragraphs GetAlternateParagraphs()
		{
			return alternateParagraphs;
		}

		internal void SetAlternateParagraphs(Paragraphs value)
		{
			alternateParagraphs = value;
		}

		internal double GetRightOffset()
		{
			return rightOffset;
		}

		internal void SetRightOffset(double value)
		{
			rightOffset = value;
		}

		/// <summary>
		/// With two default paragraphs and one shared paragraph, the result is the clone of the
		/// default list followed by the shared paragraph object itself, not a copy; the stored
		/// lists are not changed.
		/// </summary>
		internal Paragraphs GetParagraphsForPage(bool useAlternate)
		{
			Paragraphs paragraphs = ((!useAlternate) ? (GetDefaultParagraphs().Clone() as Paragraphs) : (GetAlternateParagraphs().Clone() as Paragraphs));
			foreach (BaseParagraph paragraph in Paragraphs)
			{
				paragraphs.Add(paragraph);
			}
			return paragraphs;
		}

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

		internal List<Rectangle> GetRectangles()
		{
			return rectangles;
		}

		internal void SetRectangles(List<Rectangle> value)
		{
			rectangles = value;
		}

		/// <summary>
		/// WriteXml treats this margin, with top and bottom at 0, as the default and then writes no
		/// margin element.
		/// </summary>
		internal static MarginInfo CreateDefaultMargin()
		{
			return new MarginInfo
			{
				Left = 90.0,
				Right = 90.0
			};
		}

		/// <summary>
		/// Created on first read, so reading Margin, even from WriteXml, fills the field and a
		/// later Clone then copies it.
		/// </summary>
		public MarginInfo Margin
		{
			get
			{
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

		internal HyperlinkAnnotator GetParagraphFactory()
		{
			return paragraphFactory;
		}

		internal void SetParagraphFactory(HyperlinkAnnotator value)
		{
			paragraphFactory = value;
		}

		/// <summary>
		/// The margin is cloned only if it was set or read before. TextFragment items of Paragraphs
		/// and of the default list are cloned, other paragraphs are shared by reference. Of the
		/// offsets only the bottom one is copied; the alternate list, rectangles and paragraph
		/// factory of the copy stay as the constructor leaves them.
		/// </summary>
		public object Clone()
		{
			HeaderFooter headerFooter = new HeaderFooter();
			if (margin != null)
			{
				headerFooter.Margin = margin.Clone() as MarginInfo;
			}
			foreach (BaseParagraph paragraph in Paragraphs)
			{
				BaseParagraph baseParagraph = paragraph;
				if (baseParagraph is TextFragment)
				{
					headerFooter.Paragraphs.Add((baseParagraph as TextFragment).Clone() as TextFragment);
				}
				else
				{
					headerFooter.Paragraphs.Add(baseParagraph);
				}
			}
			foreach (BaseParagraph item in GetDefaultParagraphs())
			{
				if (item is TextFragment)
				{
					headerFooter.GetDefaultParagraphs().Add((item as TextFragment).Clone() as TextFragment);
				}
				else
				{
					headerFooter.GetDefaultParagraphs().Add(item);
				}
			}
			headerFooter.SetBottomOffset(GetBottomOffset());
			headerFooter.IsClipExtraContent = IsClipExtraContent;
			headerFooter.SetIsOverlay(GetIsOverlay());
			return headerFooter;
		}

		internal object EvaluateField(string fieldName)
		{
			return Document.ResolveField(fieldName, Paragraphs);
		}

		internal void WriteXml(XmlTextWriter writer)
		{
			if (Margin.Top != 0.0 || Margin.Bottom != 0.0 || Margin.Left != 90.0 || Margin.Right != 90.0)
			{
				writer.WriteStartElement(StringTable.GetString(-292735560));
				Margin.WriteXml(writer);
				writer.WriteEndElement();
			}
			foreach (BaseParagraph paragraph in Paragraphs)
			{
				paragraph.WriteXml(writer);
			}
		}

		internal void ReadXml(XmlReader reader)
		{
			bool isPositioned = false;
			// Read is skipped right after a paragraph has read itself, so the node the reader was
			// left on is handled next instead of being stepped over.
			while (isPositioned || reader.Read())
			{
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
					if (reader.Name == StringTable.GetString(-292735560))
					{
						MarginInfo marginInfo = new MarginInfo();
						marginInfo.ReadXml(reader);
						margin = marginInfo;
						isPositioned = false;
						continue;
					}
					// Every other child element becomes a paragraph chosen by its element name and
					// is added to Paragraphs.
					BaseParagraph baseParagraph = HyperlinkAnnotator.CreateParagraph(reader.Name);
					baseParagraph.ReadXml(reader);
					Paragraphs.Add(baseParagraph);
					isPositioned = true;
					break;
				case XmlNodeType.EndElement:
					isPositioned = false;
					// Reading stops at the first end element with either of these two names; other
					// end elements are passed over.
					if (reader.Name == StringTable.GetString(-293250685) || reader.Name == StringTable.GetString(-293250672))
					{
						return;
					}
					break;
				default:
					isPositioned = false;
					break;
				}
			}
		}
	}
}
