/*
 * Holds the content and layout of a page header or footer. This covers a lazily created margin,
 * the main paragraph list, separate first and alternate lists, positions, spacings and clip
 * rectangles. GetParagraphsCopy merges the first or alternate list with the main one. WriteXml
 * emits a margin element only when it differs from the default, then each main paragraph. ReadXml
 * reads them back until it meets one of two end elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Devices;

namespace DraneZo;

public sealed class HeaderFooter : ICloneable
{
	private MarginInfo margin;

	private bool isClipExtraContent;

	private bool isFixedPosition;

	private double spacing;

	private double topPosition;

	private double bottomPosition;

	private Paragraphs firstParagraphs;

	private Paragraphs alternateParagraphs;

	private double innerSpacing;

	private Paragraphs paragraphs;

	private List<Rectangle> clipRectangles;

	private ParagraphFactory factory;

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

	public MarginInfo Margin
	{
		get
		{
			// Reading the property creates the default margin when none is set, so WriteXml always
			// sees a margin object.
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

	internal bool IsFixedPosition()
	{
		return isFixedPosition;
	}

	internal void SetFixedPosition(bool value)
	{
		isFixedPosition = value;
	}

	internal double GetSpacing()
	{
		return spacing;
	}

	internal void SetSpacing(double value)
	{
		spacing = value;
	}

	internal double GetTopPosition()
	{
		return topPosition;
	}

	internal void SetTopPosition(double value)
	{
		topPosition = value;
	}

	internal double GetBottomPosition()
	{
		return bottomPosition;
	}

	internal void SetBottomPosition(double value)
	{
		bottomPosition = value;
	}

	internal Paragraphs GetFirstParagraphs()
	{
		return firstParagraphs;
	}

	internal void SetFirstParagraphs(Paragraphs value)
	{
		firstParagraphs = value;
	}

	internal Paragraphs GetAlternateParagraphs()
	{
		return alternateParagraphs;
	}

	internal void SetAlternateParagraphs(Paragraphs value)
	{
		alternateParagraphs = value;
	}

	internal double GetInnerSpacing()
	{
		return innerSpacing;
	}

	internal void SetInnerSpacing(double value)
	{
		innerSpacing = value;
	}

	internal Paragraphs GetParagraphsCopy(bool alternate)
	{
		// Clones the alternate list when alternate is true, otherwise the first list, then appends
		// the main paragraphs themselves. For example, first [A] and main [B, C] give the clone of
		// A followed by B and C.
		Paragraphs paragraphs = ((!alternate) ? (GetFirstParagraphs().Clone() as Paragraphs) : (GetAlternateParagraphs().Clone() as Paragraphs));
		foreach (BaseParagraph paragraph in this.Paragraphs)
		{
			paragraphs.Add(paragraph);
		}
		return paragraphs;
	}

	internal List<Rectangle> GetClipRectangles()
	{
		return clipRectangles;
	}

	internal void SetClipRectangles(List<Rectangle> value)
	{
		clipRectangles = value;
	}

	public HeaderFooter()
	{
		SetFirstParagraphs(new Paragraphs());
		SetAlternateParagraphs(new Paragraphs());
		Paragraphs = new Paragraphs();
		SetClipRectangles(new List<Rectangle>());
	}

	/// <summary>
	/// Left and right are 90. WriteXml treats top 0, bottom 0, left 90 and right 90 as the default
	/// and skips the margin element for it.
	/// </summary>
	internal static MarginInfo CreateDefaultMargin()
	{
		return new MarginInfo
		{
			Left = 90.0,
			Right = 90.0
		};
	}

	internal ParagraphFactory GetFactory()
	{
		return factory;
	}

	internal void SetFactory(ParagraphFactory value)
	{
		factory = value;
	}

	/// <summary>
	/// Text fragments are cloned, while other paragraphs are shared with the source. Alternate
	/// paragraphs, spacings, bottom position, clip rectangles and factory are not copied, so the
	/// copy keeps its constructor defaults for them.
	/// </summary>
	public object Clone()
	{
		HeaderFooter headerFooter = new HeaderFooter();
		if (margin != null)
		{
			headerFooter.Margin = margin.Clone() as MarginInfo;
		}
		foreach (BaseParagraph paragraph in this.Paragraphs)
		{
			if (paragraph is DraneZo.Text.TextFragment)
			{
				headerFooter.Paragraphs.Add((paragraph as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
			}
			else
			{
				headerFooter.Paragraphs.Add(paragraph);
			}
		}
		foreach (BaseParagraph item in GetFirstParagraphs())
		{
			if (item is DraneZo.Text.TextFragment)
			{
				headerFooter.GetFirstParagraphs().Add((item as DraneZo.Text.TextFragment).Clone() as DraneZo.Text.TextFragment);
			}
			else
			{
				headerFooter.GetFirstParagraphs().Add(item);
			}
		}
		headerFooter.SetTopPosition(GetTopPosition());
		headerFooter.IsClipExtraContent = IsClipExtraContent;
		headerFooter.SetFixedPosition(IsFixedPosition());
		return headerFooter;
	}

	internal object GetNamedValue(string name)
	{
		return Document.hdbb(name, this.Paragraphs);
	}

	internal void WriteXml(XmlTextWriter writer)
	{
		// For example, a left margin of 72 makes this true, and the element is written with its
		// non-zero attributes.
		if (Margin.Top != 0.0 || Margin.Bottom != 0.0 || Margin.Left != 90.0 || Margin.Right != 90.0)
		{
			writer.WriteStartElement(StringTable.bcuv(516514765));
			Margin.WriteNonZeroAttributes(writer);
			writer.WriteEndElement();
		}
		foreach (BaseParagraph paragraph in this.Paragraphs)
		{
			paragraph.__ne1a1274ad85ba605a4cd88d5(writer);
		}
	}

	internal void ReadXml(XmlReader reader)
	{
		bool flag = false;
		// A paragraph's own reader leaves the reader on the next node. The flag makes the loop
		// examine that node before calling Read again, so the node is not skipped. The flag is
		// cleared once that node has been examined.
		while (flag || reader.Read())
		{
			flag = false;
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
			{
				// A margin element replaces the margin with a new one built from its attributes.
				// Any other element name goes to ParagraphFactory.azko, and the paragraph reads
				// its own content before being appended.
				if (reader.Name == StringTable.bcuv(516514765))
				{
					MarginInfo marginInfo = new MarginInfo();
					marginInfo.ReadAttributes(reader);
					margin = marginInfo;
				}
				else
				{
					BaseParagraph paragraph = ParagraphFactory.azko(reader.Name);
					paragraph.__n342a2b93b3a74889b9c6e3fa(reader);
					Paragraphs.Add(paragraph);
					flag = true;
				}
				break;
			}
			case XmlNodeType.EndElement:
				flag = false;
				// Either of these two end elements ends the read. Other end elements are passed
				// over, and the loop also stops when the reader has no more nodes.
				if (reader.Name == StringTable.bcuv(515965608) || reader.Name == StringTable.bcuv(515965627))
				{
					return;
				}
				break;
			}
		}
	}
}
