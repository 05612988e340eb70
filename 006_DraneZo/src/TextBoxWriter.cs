/*
 * Collects the settings of one text block and writes them as nested RtfContainer items. WriteBody
 * is the entry point: it builds a body container and fills it through WriteCharacterProperties,
 * WriteText and WriteMargin. It then places each segment, wrapping those with bounds in a
 * positioned container. WriteCharacterProperties looks up the character style and the paragraph
 * style by name in the style catalog and writes the style's run properties before the direct ones.
 * BuildLinkEntries exposes every field as a labelled entry, while BuildEntries returns none.
 */
using System.Collections.Generic;

internal sealed class TextBoxWriter : IResources
{
	private RunProperties2 characterFormat;

	private WordBreakSettings wrapSettings;

	private TextContent indentation;

	private string typeface;

	private string fieldCode;

	private string title;

	private bool appendFirstCode;

	private bool appendSecondCode;

	private bool optionA;

	private bool optionB;

	private bool optionC;

	private bool optionD;

	private bool optionE;

	private MenuItemSource firstMenuSource;

	private MenuItemSource secondMenuSource;

	private NamedNode5 tabulation;

	private bool optionF;

	private bool suppressed;

	private KeyValueProvider frame;

	private AnchorFormat anchor;

	private bool pageBreakBefore;

	private FieldCodeInfo columnLayout;

	/// <summary>
	/// Starts as an empty list, so BuildLinkEntries and WriteBody can iterate it unless SetSegments
	/// stores null.
	/// </summary>
	private List<ReportBlock> segments = new List<ReportBlock>();

	internal TextBoxWriter()
	{
	}

	public bool GetSuppressed()
	{
		return suppressed;
	}

	public void SetSuppressed(bool value)
	{
		suppressed = value;
	}

	public RunProperties2 GetCharacterFormat()
	{
		return characterFormat;
	}

	public void SetCharacterFormat(RunProperties2 value)
	{
		characterFormat = value;
	}

	public WordBreakSettings GetWrapSettings()
	{
		return wrapSettings;
	}

	public void SetWrapSettings(WordBreakSettings value)
	{
		wrapSettings = value;
	}

	public TextContent GetIndentation()
	{
		return indentation;
	}

	public void SetIndentation(TextContent value)
	{
		indentation = value;
	}

	public string GetTypeface()
	{
		return typeface;
	}

	public void SetTypeface(string value)
	{
		typeface = value;
	}

	public string GetFieldCode()
	{
		return fieldCode;
	}

	public void SetFieldCode(string value)
	{
		fieldCode = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public NamedNode5 GetTabulation()
	{
		return tabulation;
	}

	public void SetTabulation(NamedNode5 value)
	{
		tabulation = value;
	}

	public bool GetPageBreakBefore()
	{
		return pageBreakBefore;
	}

	public void SetPageBreakBefore(bool value)
	{
		pageBreakBefore = value;
	}

	public FieldCodeInfo GetColumnLayout()
	{
		return columnLayout;
	}

	public void SetColumnLayout(FieldCodeInfo value)
	{
		columnLayout = value;
	}

	public List<ReportBlock> GetSegments()
	{
		return segments;
	}

	public void SetSegments(List<ReportBlock> value)
	{
		segments = value;
	}

	public KeyValueProvider GetFrame()
	{
		return frame;
	}

	public void SetFrame(KeyValueProvider value)
	{
		frame = value;
	}

	public AnchorFormat GetAnchor()
	{
		return anchor;
	}

	public void SetAnchor(AnchorFormat value)
	{
		anchor = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		// Always empty, unlike BuildLinkEntries.
		return new ItemDescriptor2[0];
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		// One entry per field in a fixed order, null values included, then one entry per segment,
		// with every segment sharing the same label.
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672477), characterFormat));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580726288), wrapSettings));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719090), indentation));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671018), typeface));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671035), title));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671175), appendFirstCode));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671187), appendSecondCode));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671202), optionA));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671118), optionB));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671128), optionC));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671147), optionD));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671163), optionE));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671839), firstMenuSource));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671852), secondMenuSource));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671842), tabulation));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671860), optionF));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671752), suppressed));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671747), pageBreakBefore));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671765), columnLayout));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671787), fieldCode));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671803), frame));
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671943), anchor));
		foreach (ReportBlock segment in segments)
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671953), segment));
		}
		return list.ToArray();
	}

	internal void WriteCharacterProperties(RtfContainer container, StyleCatalog2 styles, ParagraphWriter paragraph)
	{
		RunProperties2 styleFormat = null;
		// The character style only counts when a style of that name exists and its kind is
		// Character; its run properties come from GetNumbering.
		if (characterFormat != null && characterFormat.GetCharacterStyle() != null)
		{
			StyleDefinition characterStyle = styles.GetStylesByName()[characterFormat.GetCharacterStyle().GetValue()];
			if (characterStyle != null && characterStyle.GetKind() == StyleDefinition.WstyleKindValue.Character)
			{
				styleFormat = characterStyle.GetNumbering();
			}
		}
		RunProperties2 paragraphFormat = null;
		// Likewise, the paragraph's section style must exist and be of kind Paragraph.
		if (paragraph.GetSection() != null && paragraph.GetSection().GetStyle() != null)
		{
			StyleDefinition paragraphStyle = styles.GetStylesByName()[paragraph.GetSection().GetStyle().GetValue()];
			if (paragraphStyle != null && paragraphStyle.GetKind() == StyleDefinition.WstyleKindValue.Paragraph)
			{
				paragraphFormat = paragraphStyle.GetNumbering();
			}
		}
		// This toggle rule repeats for each flag below: the style's value is written unless the
		// paragraph style also sets that flag and the style has it off. E.g. style bold off with
		// paragraph style bold set writes nothing, but with no bold in the paragraph style the off
		// value is written.
		if (styleFormat == null || styleFormat.GetBold() == null || paragraphFormat == null || paragraphFormat.GetBold() == null || styleFormat.GetBold().IsOn())
		{
			if (styleFormat != null && styleFormat.GetBold() != null)
			{
				// On and off write different value constants under the same bold label.
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726202), styleFormat.GetBold().IsOn() ? StringDecoder2.GetString(1580697670) : StringDecoder2.GetString(1580671978)));
			}
		}
		if (styleFormat == null || styleFormat.GetItalic() == null || paragraphFormat == null || paragraphFormat.GetItalic() == null || styleFormat.GetItalic().IsOn())
		{
			if (styleFormat != null && styleFormat.GetItalic() != null)
			{
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726174), styleFormat.GetItalic().IsOn() ? StringDecoder2.GetString(1580697696) : StringDecoder2.GetString(1580671978)));
			}
		}
		if (styleFormat == null || styleFormat.GetCaps() == null || paragraphFormat == null || paragraphFormat.GetCaps() == null || styleFormat.GetCaps().IsOn())
		{
			if (styleFormat != null && styleFormat.GetCaps() != null)
			{
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671993), styleFormat.GetCaps().IsOn() ? StringDecoder2.GetString(1580671876) : StringDecoder2.GetString(1580699529)));
			}
		}
		if (styleFormat == null || styleFormat.GetSmallCaps() == null || paragraphFormat == null || paragraphFormat.GetSmallCaps() == null || styleFormat.GetSmallCaps().IsOn())
		{
			if (styleFormat != null && styleFormat.GetSmallCaps() != null)
			{
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726185), styleFormat.GetSmallCaps().IsOn() ? StringDecoder2.GetString(1580671892) : StringDecoder2.GetString(1580671978)));
			}
		}
		if (styleFormat == null || styleFormat.GetStrike() == null || paragraphFormat == null || paragraphFormat.GetStrike() == null || styleFormat.GetStrike().IsOn())
		{
			if (styleFormat != null && styleFormat.GetStrike() != null)
			{
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), styleFormat.GetStrike().IsOn() ? StringDecoder2.GetString(1580697654) : StringDecoder2.GetString(1580699529)));
			}
		}
		if (styleFormat == null || styleFormat.GetDoubleStrike() == null || paragraphFormat == null || paragraphFormat.GetDoubleStrike() == null || styleFormat.GetDoubleStrike().IsOn())
		{
			if (styleFormat != null && styleFormat.GetDoubleStrike() != null)
			{
				// Double strike is written under the same label constant as strike and as the
				// underline step.
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), styleFormat.GetDoubleStrike().IsOn() ? StringDecoder2.GetString(1580697654) : StringDecoder2.GetString(1580699529)));
			}
		}
		// The remaining style properties are written whenever the style sets them, without
		// comparing against the paragraph style.
		if (styleFormat != null)
		{
			if (styleFormat.GetRevisionMark() != null)
			{
				styleFormat.GetRevisionMark().Write(container, styles);
			}
			if (styleFormat.GetColor() != null)
			{
				// The colour's hex value is prefixed with a fixed string.
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580711850) + styleFormat.GetColor().GetHexValue()));
			}
			if (styleFormat.GetCharacterSpacing() != null)
			{
				// Character spacing is written in points through NumberText.FormatFloatTagged.
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724309), NumberText.FormatFloatTagged(styleFormat.GetCharacterSpacing().GetPoints())));
			}
			if (styleFormat.GetTextPosition() != null)
			{
				// Integer division: 5 half points becomes 2.
				int position = styleFormat.GetTextPosition().GetHalfPoints() / 2;
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671911), position.ToString()));
			}
			if (styleFormat.GetFontSize() != null)
			{
				// Float division: 21 half points becomes 10.5.
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726158), NumberText.FormatFloatTagged((float)styleFormat.GetFontSize().GetHalfPointSize() / 2f)));
			}
			// NullValue writes nothing; None writes one value, and every other underline style
			// writes the other.
			if (styleFormat.GetUnderline() != null && styleFormat.GetUnderline().GetUnderlineStyle() != UnderlineFormat.WunderlineValues.NullValue)
			{
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724676), (styleFormat.GetUnderline().GetUnderlineStyle() == UnderlineFormat.WunderlineValues.None) ? StringDecoder2.GetString(1580699529) : StringDecoder2.GetString(1580697638)));
			}
			if (styleFormat.GetHighlight() != null)
			{
				styleFormat.GetHighlight().Write(container);
			}
			if (styleFormat.GetShading() != null)
			{
				styleFormat.GetShading().Write(container);
			}
			if (styleFormat.GetVerticalAlign() != null)
			{
				styleFormat.GetVerticalAlign().Write(container);
			}
			if (styleFormat.GetLanguageTag() != null)
			{
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671922), styleFormat.GetLanguageTag().GetTag()));
			}
			if (styleFormat.GetFontName() != null)
			{
				// The font name passes through the catalog options' ResolveFontName before it is
				// written.
				container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726268), styles.GetOptions().ResolveFontName(styleFormat.GetFontName().GetValue())));
			}
		}
		// Direct run formatting goes after the style-derived items.
		if (characterFormat != null)
		{
			characterFormat.WriteRunAttributes(container, styles);
		}
	}

	internal void WriteText(RtfContainer container, string text)
	{
		// Only leading spaces are trimmed, and the trimmed text is what gets appended at the end.
		text = text.TrimStart(' ');
		// The prefixes are checked in order, and the first match handles the text and returns.
		if (text.StartsWith(StringDecoder2.GetString(1580671555)))
		{
			// Adds an empty child container in place of the text.
			container.AddHost(new RtfContainer(StringDecoder2.GetString(1580671572)));
			return;
		}
		if (text.StartsWith(StringDecoder2.GetString(1580671590)))
		{
			RtfContainer sequence = new RtfContainer(StringDecoder2.GetString(1580671607));
			// Each sequence entry gets the next number from SectionWriter3.NextSequence.
			int number = SectionWriter3.NextSequence();
			sequence.AddItem(new TextDefaults(StringDecoder2.GetString(1580671512), number.ToString()));
			container.AddHost(sequence);
			return;
		}
		if (text.StartsWith(StringDecoder2.GetString(1580671535)))
		{
			// The target is added by reference, so setting its description afterwards still
			// changes what the reference holds.
			RtfContainer reference = new RtfContainer(StringDecoder2.GetString(1580671521));
			container.AddHost(reference);
			TextDefaults target = new TextDefaults(StringDecoder2.GetString(1580671536));
			reference.AddItem(target);
			// Drops the first three characters, then keeps the text up to the separator, or all of
			// it when there is none.
			string rest = text.Substring(3);
			int end = rest.IndexOf(StringDecoder2.GetString(1580711810));
			if (end == -1)
			{
				target.Description = rest;
				return;
			}
			target.Description = rest.Substring(0, end);
			return;
		}
		// Text with this prefix writes nothing.
		if (text.StartsWith(StringDecoder2.GetString(1580671701)))
		{
			return;
		}
		// Plain text is appended to the container's own value.
		ReadableTag tag = container;
		tag.SetValue(tag.GetValue() + text);
	}

	/// <summary>
	/// Adds a margin child holding a fixed item and the twips converted to points, then appends a
	/// code chosen by kind to that child's value; e.g. 705 twips gives 35.25. Unknown kinds take
	/// the last branch.
	/// </summary>
	internal void WriteMargin(RtfContainer container, string kind, int twips)
	{
		RtfContainer margin = new RtfContainer(StringDecoder2.GetString(1580719473));
		container.AddHost(margin);
		margin.AddItem(new TextDefaults(StringDecoder2.GetString(1580719364), StringDecoder2.GetString(1580671717)));
		margin.AddItem(new TextDefaults(StringDecoder2.GetString(1580719559), NumberText.FormatFloatTagged((float)twips / 20f)));
		// The kind-specific code goes onto the margin child's value, not onto the container passed
		// in.
		ReadableTag tag = margin;
		if (kind == StringDecoder2.GetString(1580671735))
		{
			tag.SetValue(tag.GetValue() + StringDecoder2.GetString(1580711826));
		}
		else if (kind == StringDecoder2.GetString(1580671622))
		{
			tag.SetValue(tag.GetValue() + StringDecoder2.GetString(1580698598));
		}
		else if (kind == StringDecoder2.GetString(1580671637))
		{
			tag.SetValue(tag.GetValue() + StringDecoder2.GetString(1580704052));
		}
		else
		{
			tag.SetValue(tag.GetValue() + StringDecoder2.GetString(1580671663));
		}
	}

	internal void WriteBody(RtfContainer container, StyleCatalog2 styles, ParagraphWriter paragraph)
	{
		// With either menu source or a column layout set, nothing is written at all.
		if (firstMenuSource == null && secondMenuSource == null && columnLayout == null)
		{
			RtfContainer body = new RtfContainer(StringDecoder2.GetString(1580698015));
			container.AddHost(body);
			// WriteCharacterProperties runs first, so the run properties come before anything the
			// later steps add to the body.
			WriteCharacterProperties(body, styles, paragraph);
			if (wrapSettings != null)
			{
				// Column and page breaks add an item to the outer container, not the body; any
				// other type adds two empty children to the body.
				switch (wrapSettings.GetWbrType())
				{
				default:
					body.AddHost(new RtfContainer(StringDecoder2.GetString(1580719473)));
					body.AddHost(new RtfContainer(StringDecoder2.GetString(1580696413)));
					break;
				case WordBreakSettings.WbrType.Column:
					container.AddItem(new TextDefaults(StringDecoder2.GetString(1580672840), StringDecoder2.GetString(1580671650)));
					break;
				case WordBreakSettings.WbrType.Page:
					container.AddItem(new TextDefaults(StringDecoder2.GetString(1580672840), StringDecoder2.GetString(1580719449)));
					break;
				}
			}
			if (indentation != null)
			{
				// A spacer child holding one fixed item is added before the indentation text is
				// appended to the body's value.
				RtfContainer spacer = new RtfContainer(StringDecoder2.GetString(1580719473));
				body.AddHost(spacer);
				spacer.AddItem(new TextDefaults(StringDecoder2.GetString(1580719559), StringDecoder2.GetString(1580699386)));
				ReadableTag bodyTag = body;
				bodyTag.SetValue(bodyTag.GetValue() + indentation.GetText());
			}
			// A non-empty field code goes through WriteText, so its prefixes can turn it into a
			// child container instead of text.
			if (fieldCode != null && fieldCode.Length > 0)
			{
				RtfContainer spacer = new RtfContainer(StringDecoder2.GetString(1580719473));
				body.AddHost(spacer);
				spacer.AddItem(new TextDefaults(StringDecoder2.GetString(1580719559), StringDecoder2.GetString(1580699386)));
				WriteText(body, fieldCode.ToString());
			}
			if (appendFirstCode)
			{
				ReadableTag bodyTag = body;
				bodyTag.SetValue(bodyTag.GetValue() + StringDecoder2.GetString(1580671665));
			}
			if (appendSecondCode)
			{
				ReadableTag bodyTag = body;
				bodyTag.SetValue(bodyTag.GetValue() + StringDecoder2.GetString(1580674375));
			}
			// The tabulation node renders itself into the body using the style catalog.
			if (tabulation != null)
			{
				tabulation.Render(body, styles);
			}
			// 705 twips becomes 35.25 in WriteMargin.
			if (pageBreakBefore)
			{
				WriteMargin(body, StringDecoder2.GetString(1580699529), 705);
			}
			// Offset stays 0 unless the outer container already has an entry titled with the label
			// constant that WriteCharacterProperties uses for font size. That entry's description,
			// stripped of a fixed string, is parsed with NumberText.Culture and halved, so 24
			// gives 12. A non-numeric description makes float.Parse throw.
			float offset = 0f;
			ItemDescriptor2[] entries = container.BuildEntries();
			for (int i = 0; i < entries.Length; i++)
			{
				ItemDescriptor2 entry = entries[i];
				// The double negation is a plain equality test, and the loop stops at the first
				// match.
				if (!(entry.Title != StringDecoder2.GetString(1580726158)))
				{
					offset = float.Parse(entry.Description.Replace(StringDecoder2.GetString(1580709982), string.Empty), NumberText.Culture) / 2f;
					break;
				}
			}
			// Segments with empty bounds write straight into the outer container. Others get a
			// positioned container whose left is X / 20 and top is Y / 20 plus the offset, and
			// write into an inner child. E.g. X 400, Y 200 and offset 12 give left 20 and top 22.
			foreach (ReportBlock segment in segments)
			{
				RtfContainer target = container;
				if (!segment.GetBounds().IsEmpty)
				{
					RtfContainer position = new RtfContainer(StringDecoder2.GetString(1580672117));
					TextDefaults left = new TextDefaults(StringDecoder2.GetString(1580725851), NumberText.FormatFloatTagged(segment.GetBounds().X / 20f));
					position.AddItem(left);
					TextDefaults top = new TextDefaults(StringDecoder2.GetString(1580697898), NumberText.FormatFloatTagged(segment.GetBounds().Y / 20f + offset));
					position.AddItem(top);
					position.AddItem(new TextDefaults(StringDecoder2.GetString(1580724516), StringDecoder2.GetString(1580698659)));
					container.AddHost(position);
					RtfContainer inner = new RtfContainer(StringDecoder2.GetString(1580696413));
					position.AddHost(inner);
					target = inner;
				}
				// Each segment writes its own attributes into whichever container was chosen.
				segment.WriteAttributes(target, styles);
			}
		}
	}
}
