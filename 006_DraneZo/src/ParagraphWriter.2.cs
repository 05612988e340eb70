using System.Collections.Generic;

/// <summary>
/// Holds the settings of one run-level item and writes them as XML through ContentWriter. The
/// settings are character properties, break, spacing, field code, flags, link, highlight and a list
/// of shape items. GetRules lists every field as a named ChildNode2. WriteParagraph is the writing
/// entry point: it adds a run element, fills it through WriteCharacterProperties, adds break,
/// spacing, field code, markers, highlight and centered indent, and then writes each shape item.
/// </summary>
internal sealed class ParagraphWriter : IStyleCatalog
{
	/// <summary>
	/// Starts as an empty list; GetRules and WriteParagraph both iterate it, so SetItems(null)
	/// makes those calls throw.
	/// </summary>
	private List<ShapeItem2> items = new List<ShapeItem2>();

	private CharacterProperties characterProps;

	private BreakRun breakInfo;

	private SpacingInfo spacingInfo;

	private string title;

	private string fieldCode;

	private string anchor;

	/// <summary>
	/// When true, WriteParagraph appends a fixed string to the run's text; appendSecondMarker then
	/// appends another one after it.
	/// </summary>
	private bool appendFirstMarker;

	private bool appendSecondMarker;

	/// <summary>
	/// option1 to option6 are only listed by GetRules; no writing method here reads them.
	/// </summary>
	private bool option1;

	private bool option2;

	private bool option3;

	private bool option4;

	private bool option5;

	/// <summary>
	/// A non-null value here, in secondaryOptions or in link makes WriteParagraph return without
	/// writing anything.
	/// </summary>
	private SelectionOptionsProvider primaryOptions;

	private SelectionOptionsProvider secondaryOptions;

	private ShadingStyle highlight;

	private bool option6;

	private bool hidden;

	private StringAttributes frame;

	private TextNode7 symbol;

	/// <summary>
	/// When true, WriteParagraph adds an indent of 705, which WriteIndent writes as 35.25.
	/// </summary>
	private bool centered;

	private LinkInfo link;

	internal ParagraphWriter()
	{
	}

	public bool GetHidden()
	{
		bool result = hidden;
		return result;
	}

	public void SetHidden(bool value)
	{
		hidden = value;
	}

	public CharacterProperties GetCharacterProps()
	{
		CharacterProperties result = characterProps;
		return result;
	}

	public void SetCharacterProps(CharacterProperties value)
	{
		characterProps = value;
	}

	public BreakRun GetBreakInfo()
	{
		BreakRun result = breakInfo;
		return result;
	}

	public void SetBreakInfo(BreakRun value)
	{
		breakInfo = value;
	}

	public SpacingInfo GetSpacingInfo()
	{
		SpacingInfo result = spacingInfo;
		return result;
	}

	public void SetSpacingInfo(SpacingInfo value)
	{
		spacingInfo = value;
	}

	public string GetTitle()
	{
		string result = title;
		return result;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetFieldCode()
	{
		string result = fieldCode;
		return result;
	}

	public void SetFieldCode(string value)
	{
		fieldCode = value;
	}

	public string GetAnchor()
	{
		string result = anchor;
		return result;
	}

	public void SetAnchor(string value)
	{
		anchor = value;
	}

	public ShadingStyle GetHighlight()
	{
		ShadingStyle result = highlight;
		return result;
	}

	public void SetHighlight(ShadingStyle value)
	{
		highlight = value;
	}

	public bool GetCentered()
	{
		bool result = centered;
		return result;
	}

	public void SetCentered(bool value)
	{
		centered = value;
	}

	public LinkInfo GetLink()
	{
		LinkInfo result = link;
		return result;
	}

	public void SetLink(LinkInfo value)
	{
		link = value;
	}

	public List<ShapeItem2> GetItems()
	{
		List<ShapeItem2> result = items;
		return result;
	}

	public void SetItems(List<ShapeItem2> value)
	{
		items = value;
	}

	public StringAttributes GetFrame()
	{
		StringAttributes result = frame;
		return result;
	}

	public void SetFrame(StringAttributes value)
	{
		frame = value;
	}

	public TextNode7 GetSymbol()
	{
		TextNode7 result = symbol;
		return result;
	}

	public void SetSymbol(TextNode7 value)
	{
		symbol = value;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	/// <summary>
	/// Adds one named entry per field in a fixed order, null values included, and then one entry
	/// per shape item, all under the same name.
	/// </summary>
	public ChildNode2[] GetRules()
	{
		List<ChildNode2> list = new List<ChildNode2>();
		list.Add(new ChildNode2(StringTable5.Lookup(-844725200), characterProps));
		list.Add(new ChildNode2(StringTable5.Lookup(-844736253), breakInfo));
		list.Add(new ChildNode2(StringTable5.Lookup(-844727583), spacingInfo));
		list.Add(new ChildNode2(StringTable5.Lookup(-844726007), title));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725990), anchor));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725962), appendFirstMarker));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725822), appendSecondMarker));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725807), option1));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725779), option2));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725765), option3));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725878), option4));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725862), option5));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725826), primaryOptions));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725681), secondaryOptions));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725679), highlight));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725657), option6));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725653), hidden));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725646), centered));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725640), link));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725750), fieldCode));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725734), frame));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725706), symbol));
		foreach (ShapeItem2 item in items)
		{
			list.Add(new ChildNode2(StringTable5.Lookup(-844725564), item));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Writes run attributes in three stages: toggles checked against both the character style and
	/// the paragraph style, then values from the character style alone, then the direct
	/// characterProps. Both styles are looked up through context.cpgk() by the bzdf() key of the
	/// referenced style. Each style is kept only when its kind matches, Character for the run and
	/// Paragraph for the numbering, so a missing or mismatched style counts as absent.
	/// </summary>
	internal void WriteCharacterProperties(ContentWriter writer, DocumentContext3 context, ParagraphNumbering numbering)
	{
		CharacterProperties runStyle = null;
		if (characterProps != null && characterProps.GetStyle() != null)
		{
			ExportItem characterStyle = context.cpgk()[characterProps.GetStyle().bzdf()];
			if (characterStyle != null && characterStyle.fnaj() == ExportItem.WstyleKindValue.Character)
			{
				runStyle = characterStyle.fnaf();
			}
		}
		CharacterProperties paragraphRunStyle = null;
		if (numbering.GetNumbering() != null && numbering.GetNumbering().gxib() != null)
		{
			ExportItem paragraphStyle = context.cpgk()[numbering.GetNumbering().gxib().bzdf()];
			if (paragraphStyle != null && paragraphStyle.fnaj() == ExportItem.WstyleKindValue.Paragraph)
			{
				paragraphRunStyle = paragraphStyle.fnaf();
			}
		}
		// This rule holds for bold and the five toggles below: the attribute is written only when
		// the character style sets the value. It is skipped when dilh() is false and the paragraph
		// style also sets the value. E.g. run bold set with dilh() false and no paragraph bold
		// writes the second string; with paragraph bold set, nothing is written.
		if (runStyle == null || runStyle.GetBold() == null || paragraphRunStyle == null || paragraphRunStyle.GetBold() == null || runStyle.GetBold().dilh())
		{
			if (runStyle != null && runStyle.GetBold() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736871), runStyle.GetBold().dilh() ? StringTable5.Lookup(-844748619) : StringTable5.Lookup(-844725559)));
			}
		}
		if (runStyle == null || runStyle.GetItalic() == null || paragraphRunStyle == null || paragraphRunStyle.GetItalic() == null || runStyle.GetItalic().dilh())
		{
			if (runStyle != null && runStyle.GetItalic() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736771), runStyle.GetItalic().dilh() ? StringTable5.Lookup(-844748461) : StringTable5.Lookup(-844725559)));
			}
		}
		if (runStyle == null || runStyle.GetAllCaps() == null || paragraphRunStyle == null || paragraphRunStyle.GetAllCaps() == null || runStyle.GetAllCaps().dilh())
		{
			if (runStyle != null && runStyle.GetAllCaps() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725540), runStyle.GetAllCaps().dilh() ? StringTable5.Lookup(-844725513) : StringTable5.Lookup(-844747028)));
			}
		}
		if (runStyle == null || runStyle.GetSmallCaps() == null || paragraphRunStyle == null || paragraphRunStyle.GetSmallCaps() == null || runStyle.GetSmallCaps().dilh())
		{
			if (runStyle != null && runStyle.GetSmallCaps() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736884), runStyle.GetSmallCaps().dilh() ? StringTable5.Lookup(-844725625) : StringTable5.Lookup(-844725559)));
			}
		}
		if (runStyle == null || runStyle.GetStrike() == null || paragraphRunStyle == null || paragraphRunStyle.GetStrike() == null || runStyle.GetStrike().dilh())
		{
			if (runStyle != null && runStyle.GetStrike() != null)
			{
				// Strike, double strike and the underline below all use the same attribute name
				// id, and they are written in this order when several are set.
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738505), runStyle.GetStrike().dilh() ? StringTable5.Lookup(-844748507) : StringTable5.Lookup(-844747028)));
			}
		}
		if (runStyle == null || runStyle.GetDoubleStrike() == null || paragraphRunStyle == null || paragraphRunStyle.GetDoubleStrike() == null || runStyle.GetDoubleStrike().dilh())
		{
			if (runStyle != null && runStyle.GetDoubleStrike() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738505), runStyle.GetDoubleStrike().dilh() ? StringTable5.Lookup(-844748507) : StringTable5.Lookup(-844747028)));
			}
		}
		// From here on, values come from the character style alone, with no check against the
		// paragraph style.
		if (runStyle != null)
		{
			if (runStyle.GetTextDirection() != null)
			{
				runStyle.GetTextDirection().cphk(writer, context);
			}
			if (runStyle.GetColor() != null)
			{
				// The colour value is written after a fixed prefix string.
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844749415), StringTable5.Lookup(-844751025) + runStyle.GetColor().__n168f61d6d443b2d11432b7ee()));
			}
			if (runStyle.GetSpacing() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738376), NumberFormatting.FormatWithSpace(runStyle.GetSpacing().dwvi())));
			}
			if (runStyle.GetFontSize() != null)
			{
				// Float division keeps the half point, e.g. 23 gives 11.5, as for the complex
				// size below.
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725610), NumberFormatting.FormatFloat(runStyle.GetFontSize().bczv() / 2f)));
			}
			if (runStyle.GetComplexFontSize() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736787), NumberFormatting.FormatWithSpace((float)runStyle.GetComplexFontSize().dmcy() / 2f)));
			}
			// NullValue writes nothing and None writes one value; every other underline kind
			// writes the same second value, so the kind itself is not kept.
			if (runStyle.GetUnderline() != null && runStyle.GetUnderline().GetUnderline() != UnderlineFormat.WunderlineValues.NullValue)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738505), (runStyle.GetUnderline().GetUnderline() == UnderlineFormat.WunderlineValues.None) ? StringTable5.Lookup(-844747028) : StringTable5.Lookup(-844748523)));
			}
			if (runStyle.GetHighlight() != null)
			{
				runStyle.GetHighlight().edjo(writer);
			}
			if (runStyle.GetShading() != null)
			{
				runStyle.GetShading().bbza(writer);
			}
			if (runStyle.GetVerticalAlign() != null)
			{
				runStyle.GetVerticalAlign().fypb(writer);
			}
			if (runStyle.GetFontFamily() != null)
			{
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725599), runStyle.GetFontFamily().edvk()));
			}
			if (runStyle.GetLanguage() != null)
			{
				// The language key is turned into its output text by context.cpfz().bknh.
				writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736801), context.cpfz().bknh(runStyle.GetLanguage().bzdf())));
			}
		}
		// Direct properties are written last, after every style-derived attribute.
		if (characterProps != null)
		{
			characterProps.WriteRunProperties(writer, context);
		}
	}

	/// <summary>
	/// Trims leading spaces; the first matching prefix then decides the output. The result is an
	/// empty child element, a child with a fresh DocumentBodyWriter.NextId() value, a child whose
	/// attribute holds part of the code, nothing at all, or, for any other code, the code appended
	/// to the parent's text.
	/// </summary>
	internal void WriteFieldCode(ContentWriter parent, string code)
	{
		char[] trimChars = new char[1] { ' ' };
		code = code.TrimStart(trimChars);
		if (code.StartsWith(StringTable5.Lookup(-844725582)))
		{
			parent.bmmc(new ContentWriter(StringTable5.Lookup(-844725433)));
		}
		else if (code.StartsWith(StringTable5.Lookup(-844725419)))
		{
			ContentWriter element = new ContentWriter(StringTable5.Lookup(-844725402));
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725381), DocumentBodyWriter.NextId().ToString()));
			parent.bmmc(element);
		}
		else if (code.StartsWith(StringTable5.Lookup(-844725490)))
		{
			ContentWriter element = new ContentWriter(StringTable5.Lookup(-844725484));
			parent.bmmc(element);
			// The attribute is attached before its value is set. Its value is the text after the
			// first three characters, cut at the first delimiter string, or the whole text when no
			// delimiter occurs.
			XmlAttribute2 attribute = new XmlAttribute2(StringTable5.Lookup(-844725469));
			element.bmmb(attribute);
			string text = code.Substring(3);
			int end = text.IndexOf(StringTable5.Lookup(-844751177));
			if (end == -1)
			{
				attribute.fbvr(text);
			}
			else
			{
				attribute.fbvr(text.Substring(0, end));
			}
		}
		else if (!code.StartsWith(StringTable5.Lookup(-844725448)))
		{
			// Text is appended by reading the current text with cbkd and writing the joined string
			// with cbke.
			IXmlNodeChild node = parent;
			node.cbke(node.cbkd() + code);
		}
	}

	/// <summary>
	/// Adds a child element with a fixed attribute and a width of indent / 20, e.g. 705 gives
	/// 35.25. It then appends one of four fixed texts: each of the three known alignment strings
	/// has its own text, and any other value, null included, takes the last one.
	/// </summary>
	internal void WriteIndent(ContentWriter parent, string alignment, int indent)
	{
		ContentWriter element = new ContentWriter(StringTable5.Lookup(-844727196));
		parent.bmmc(element);
		element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727177), StringTable5.Lookup(-844725304)));
		element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727242), NumberFormatting.FormatWithSpace((float)indent / 20f)));
		IXmlNodeChild node = element;
		if (alignment == StringTable5.Lookup(-844725274))
		{
			node.cbke(node.cbkd() + StringTable5.Lookup(-844751033));
		}
		else if (alignment == StringTable5.Lookup(-844725259))
		{
			node.cbke(node.cbkd() + StringTable5.Lookup(-844748075));
		}
		else if (alignment == StringTable5.Lookup(-844725256))
		{
			node.cbke(node.cbkd() + StringTable5.Lookup(-844757322));
		}
		else
		{
			node.cbke(node.cbkd() + StringTable5.Lookup(-844725362));
		}
	}

	/// <summary>
	/// The run element is attached to the parent before it is filled, and character properties are
	/// written before any content. Shape items are written afterwards, as siblings of the run under
	/// the parent.
	/// </summary>
	internal void WriteParagraph(ContentWriter parent, DocumentContext3 context, ParagraphNumbering numbering)
	{
		if (primaryOptions != null || secondaryOptions != null || link != null)
		{
			return;
		}
		ContentWriter run = new ContentWriter(StringTable5.Lookup(-844748546));
		parent.bmmc(run);
		IXmlNodeChild runNode = run;
		WriteCharacterProperties(run, context, numbering);
		if (breakInfo != null)
		{
			// Page and column breaks set an attribute on the parent, not on the run; any other
			// break kind adds two child elements to the run.
			switch (breakInfo.azzr())
			{
			case BreakRun.WbrType.Page:
				parent.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724821), StringTable5.Lookup(-844729412)));
				break;
			case BreakRun.WbrType.Column:
				parent.bmmb(new XmlAttribute2(StringTable5.Lookup(-844724821), StringTable5.Lookup(-844725359)));
				break;
			default:
				run.bmmc(new ContentWriter(StringTable5.Lookup(-844727196)));
				run.bmmc(new ContentWriter(StringTable5.Lookup(-844750416)));
				break;
			}
		}
		if (spacingInfo != null)
		{
			ContentWriter spacing = new ContentWriter(StringTable5.Lookup(-844727196));
			run.bmmc(spacing);
			spacing.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727242), StringTable5.Lookup(-844746791)));
			// The spacing text is appended to the run's own text after its child element is added.
			runNode.cbke(runNode.cbkd() + spacingInfo.akar());
		}
		// A null or empty field code is skipped; otherwise the same spacing element comes before
		// the output of WriteFieldCode.
		if (fieldCode != null && fieldCode.Length > 0)
		{
			ContentWriter spacing = new ContentWriter(StringTable5.Lookup(-844727196));
			run.bmmc(spacing);
			spacing.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727242), StringTable5.Lookup(-844746791)));
			WriteFieldCode(run, fieldCode.ToString());
		}
		if (appendFirstMarker)
		{
			runNode.cbke(runNode.cbkd() + StringTable5.Lookup(-844725340));
		}
		if (appendSecondMarker)
		{
			runNode.cbke(runNode.cbkd() + StringTable5.Lookup(-844725322));
		}
		if (highlight != null)
		{
			highlight.akhl(run, context);
		}
		if (centered)
		{
			WriteIndent(run, StringTable5.Lookup(-844747028), 705);
		}
		// sizeOffset stays 0 unless the parent already has the complex-size attribute. The first
		// match has a fixed string removed and is parsed with NumberFormatting.Culture and halved,
		// e.g. 23 gives 11.5; text that does not parse throws.
		float sizeOffset = 0f;
		NameValuePair2[] attributes = parent.__n1799696a66a52f9637f9f89f();
		foreach (NameValuePair2 pair in attributes)
		{
			if (!(pair.fbvo() != StringTable5.Lookup(-844736787)))
			{
				sizeOffset = float.Parse(pair.fbvq().Replace(StringTable5.Lookup(-844752525), string.Empty), NumberFormatting.Culture) / 2f;
				break;
			}
		}
		foreach (ShapeItem2 item in items)
		{
			ContentWriter target = parent;
			// An item with a non-empty position gets a wrapper whose coordinates are divided by
			// 20, with sizeOffset added to Y. E.g. X 200, Y 100 and offset 11.5 give 10 and 16.5.
			// The item is then written into an inner element instead of the parent.
			if (!item.euuf().IsEmpty)
			{
				ContentWriter position = new ContentWriter(StringTable5.Lookup(-844724904));
				position.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736838), NumberFormatting.FormatWithSpace(item.euuf().X / 20f)));
				position.bmmb(new XmlAttribute2(StringTable5.Lookup(-844748791), NumberFormatting.FormatWithSpace(item.euuf().Y / 20f + sizeOffset)));
				position.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738537), StringTable5.Lookup(-844747502)));
				parent.bmmc(position);
				ContentWriter content = new ContentWriter(StringTable5.Lookup(-844750416));
				position.bmmc(content);
				target = content;
			}
			item.euuj(target, context);
		}
	}
}
