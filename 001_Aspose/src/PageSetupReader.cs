/*
 * Reads an XML block of page setups and styles through an XmlTokenReader and stores the results in
 * the workbook context's definitions. ParseBlock walks the child elements: two names go to
 * ParseNamedEntry, which registers a PageSetupOptions under its name attribute and fills it from
 * page-layout and header/footer children. A third name goes to ParseStyle, which registers a Font
 * for one style family and fills it from a properties child. Lengths are parsed against the
 * context's base font size and, except for font size, divided by 72 to give inches. The private
 * parsers use the reader field, which the two internal entry points set first.
 */
using Aspose.Cells;

internal sealed class PageSetupReader
{
	/// <summary>
	/// Supplies the definition tables, base font size, font-name map and workbook used by every
	/// parser here.
	/// </summary>
	private WorkbookContext2 context;
	/// <summary>
	/// Token reader of the current parse, shared by all methods so the private ones need no
	/// parameter.
	/// </summary>
	private XmlTokenReader reader;

	internal PageSetupReader(WorkbookContext2 c)
	{
		context = c;
	}

	/// <summary>
	/// An empty element yields nothing. Otherwise the reader steps past the start tag and
	/// dispatches each child start element by lower-cased qualified name. Unknown children are
	/// skipped whole, so the loop resumes at the next sibling.
	/// </summary>
	[BoolFlag(true)]
	internal void ParseBlock(XmlTokenReader c)
	{
		reader = c;
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return;
		}
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			string name = c.GetQualifiedName().ToLower();
			if (name == StringTable.GetString(-301332077) || name == StringTable.GetString(-301332095))
			{
				ParseNamedEntry(c);
			}
			else if (name == StringTable.GetString(-301208447))
			{
				ParseStyle();
			}
			else
			{
				c.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Builds one PageSetupOptions. An empty element, or one without the name attribute, is skipped
	/// and nothing is registered. The options are added to PageSetups before the children are read,
	/// so the registered object is the same one the children then fill. Children are matched by
	/// lower-cased name.
	/// </summary>
	[BoolFlag(true)]
	internal void ParseNamedEntry(XmlTokenReader c)
	{
		reader = c;
		PageSetupOptions options = new PageSetupOptions();
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return;
		}
		if (c.HasAttributes())
		{
			while (c.MoveToNextAttribute())
				if (c.GetQualifiedName() == StringTable.GetString(-301357850))
					options.PrintTitle = c.ReadValueString();

			// Moves back from the attributes to the element before its body is read or skipped.
			c.ResetToRoot();
		}
		if (options.PrintTitle == null)
		{
			c.SkipElementContent();
			return;
		}
		context.Definitions.PageSetups.Add(options.PrintTitle, options);
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			string name = c.GetQualifiedName().ToLower();
			if (name == StringTable.GetString(-301331977) || name == StringTable.GetString(-301425600))
			{
				ParsePageLayout(options);
			}
			else if (name == StringTable.GetString(-301332014))
			{
				ParseHeaderFooter(options, true);
			}
			else if (name == StringTable.GetString(-301332025))
			{
				ParseHeaderFooter(options, false);
			}
			else
			{
				c.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads page size, margins, page span, orientation, first page number, scaling, centering,
	/// print flags, print order and background image from attributes. It then scans the children
	/// for image details. Unrecognised attributes are ignored.
	/// </summary>
	[BoolFlag(true)]
	private void ParsePageLayout(PageSetupOptions c)
	{
		string name;
		string value;
		// ResolvePaperSize runs once after all attributes, so width and height are both in place
		// whichever order they appear in.
		bool sizeChanged = false;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				name = reader.GetQualifiedName();
				if (name == null)
					continue;
				if (name == StringTable.GetString(-301332172))
				{
					sizeChanged = true;
					c.PaperWidth = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
				}
				else if (name == StringTable.GetString(-301332120))
				{
					sizeChanged = true;
					c.PaperHeight = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
				}
				else if (name == StringTable.GetString(-301332197))
				{
					c.PageSpan = reader.ReadValueInt(0);
				}
				else if (name == StringTable.GetString(-301332130))
				{
					// A value containing the listed text gives Portrait; any other value,
					// including an empty one, gives Landscape.
					c.Orientation = reader.ValueContains(StringTable.GetString(-301330714)) ? PageOrientationType.Portrait : PageOrientationType.Landscape;
				}
				else if (name == StringTable.GetString(-301256273))
				{
					c.TopEdgeInch = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
				}
				else if (name == StringTable.GetString(-301255831))
				{
					c.BottomEdgeInch = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
				}
				else if (name == StringTable.GetString(-301256308))
				{
					c.LeftMarginInch = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
				}
				else if (name == StringTable.GetString(-301256676))
				{
					c.RightMarginInch = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
				}
				else if (name == StringTable.GetString(-301332154))
				{
					// The number is read before the IsNil check. It is stored, with automatic
					// numbering turned off, only when IsNil is true; otherwise numbering stays
					// automatic and the number is not kept.
					int number = reader.ReadValueInt(1);
					if (reader.IsNil())
					{
						c.FirstPageNumber = number;
						c.IsAutoFirstPageNumber = false;
					}
					else
					{
						c.IsAutoFirstPageNumber = true;
					}
				}
				else if (name == StringTable.GetString(-301330770))
				{
					// Zoom turns UseZoom on, and a later fit-to-pages attribute turns it off
					// again, so attribute order decides which scaling wins. When the value ends
					// with the listed suffix, exactly one character is cut off before parsing.
					c.UseZoom = true;
					value = reader.GetValue();
					if (value.EndsWith(StringTable.GetString(-301423968)))
						value = value.Substring(0, value.Length - 1);

					c.Zoom = ConversionHelper.ParseDoubleInvariant(value);
				}
				else if (name == StringTable.GetString(-301332214))
				{
					c.UseZoom = false;
					c.FitWidePages = reader.ReadValueInt(0);
				}
				else if (name == StringTable.GetString(-301332103))
				{
					c.UseZoom = false;
					c.FitTallPages = reader.ReadValueInt(0);
				}
				else if (name == StringTable.GetString(-301330785))
				{
					// One value sets both centering flags and two others set one each; any other
					// value leaves both unchanged.
					value = reader.GetValue();
					if (value == StringTable.GetString(-301330729))
					{
						c.CenterHorizontally = true;
						c.CenterVertically = true;
					}
					else if (value == StringTable.GetString(-301364521))
					{
						c.CenterHorizontally = true;
					}
					else if (value == StringTable.GetString(-301364538))
					{
						c.CenterVertically = true;
					}
				}
				else if (name == StringTable.GetString(-301330815))
				{
					// The value is a space-separated list. Each known flag turns one option on,
					// except three alternative flags that all turn headings off. Unknown flags,
					// and empty entries from double spaces, are ignored.
					foreach (string flag in reader.GetValue().Split(' '))
					{
						if (flag == StringTable.GetString(-301330740))
						{
							c.PrintGridlines = true;
						}
						else if (flag == StringTable.GetString(-301330894) || flag == StringTable.GetString(-301330899) || flag == StringTable.GetString(-301330914))
						{
							c.PrintHeadings = false;
						}
						else if (flag == StringTable.GetString(-301280915))
						{
							c.BlackAndWhite = true;
						}
						else if (flag == StringTable.GetString(-301318565))
						{
							c.PrintDraft = true;
						}
					}
				}
				else if (name == StringTable.GetString(-301330691))
				{
					// A value containing the listed text gives OverThenDown; anything else gives
					// DownThenOver.
					c.PrintOrder = reader.ValueContains(StringTable.GetString(-301264299)) ? PrintOrderType.OverThenDown : PrintOrderType.DownThenOver;
				}
				else if (name == StringTable.GetString(-301351662))
				{
					// The image is kept unless the value equals the listed entry.
					if (!reader.ValueEquals(StringTable.GetString(-301255573)))
						c.BackgroundImage = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (sizeChanged)
			c.ResolvePaperSize();

		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Each child with the image element name has its source, name, filter, type and data
		// attributes read before it is skipped. A later such child overwrites fields set by an
		// earlier one.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301255510))
			{
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						name = reader.GetQualifiedName();
						if (name == StringTable.GetString(-301425542))
						{
							c.BackgroundImageSource = reader.ReadValueString();
						}
						else if (name == StringTable.GetString(-301357884))
						{
							c.BackgroundImageName = reader.ReadValueString();
						}
						else if (name == StringTable.GetString(-301330936))
						{
							c.BackgroundImageFilter = reader.ReadValueString();
						}
						else if (name == StringTable.GetString(-301261223))
						{
							c.BackgroundImageType = reader.ReadValueString();
						}
						else if (name == StringTable.GetString(-301330822))
						{
							c.BackgroundImageData = reader.ReadValueString();
						}
					}
					reader.ResetToRoot();
				}
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// isHeader decides whether the margins read from matching children go to header or footer
	/// fields; other children are skipped.
	/// </summary>
	[BoolFlag(true)]
	private void ParseHeaderFooter(PageSetupOptions c, bool isHeader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301330827) || name == StringTable.GetString(-301425600))
			{
				ReadHeaderFooterMargins(c, isHeader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// One attribute sets HeaderMargin or FooterMargin. The bottom-edge name is used only for
	/// headers and the top-edge name only for footers, so each is ignored on the other side. These
	/// reuse the names ParsePageLayout uses for top and bottom margins. The element's body is
	/// skipped afterwards.
	/// </summary>
	[BoolFlag(true)]
	private void ReadHeaderFooterMargins(PageSetupOptions c, bool isHeader)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301255493))
				{
					if (isHeader)
					{
						c.HeaderMargin = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
					}
					else
					{
						c.FooterMargin = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
					}
				}
				else if (name == StringTable.GetString(-301255831))
				{
					if (isHeader)
					{
						c.HeaderBottomMargin = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
					}
				}
				else if (name == StringTable.GetString(-301256273))
				{
					if (!isHeader)
					{
						c.FooterTopMargin = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue()) / 72d;
					}
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Reads the style name and family. Only a non-empty style whose family equals the listed entry
	/// creates a Font. The Font is registered in Fonts under the style name, which is null if the
	/// attribute is absent, and then its properties child fills it.
	/// </summary>
	[BoolFlag(true)]
	private void ParseStyle()
	{
		string family = null;
		string styleName = null;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301357850))
				{
					styleName = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301330858))
				{
					family = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (family == null || family != StringTable.GetString(-301361690) || reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		Font font = new Font(context.Workbook.Worksheets, null, false);
		context.Definitions.Fonts.Add(styleName, font);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301330879))
			{
				ParseFontProperties(font);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Attribute names are lower-cased before matching. A font name is replaced by its FontNameMap
	/// entry when one exists, and is used as given otherwise.
	/// </summary>
	[BoolFlag(true)]
	private void ParseFontProperties(Font c)
	{
		if (reader.HasAttributes())
		{
			string underlineStyle = null;
			string value = null;
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName().ToLower();
				if (name == StringTable.GetString(-301330517))
				{
					value = reader.ReadValueString();
					if (context.FontNameMap[value] != null)
					{
						c.SetName((string)context.FontNameMap[value], false, FontSchemeType.None);
					}
					else
					{
						c.SetName(value, false, FontSchemeType.None);
					}
				}
				else if (name == StringTable.GetString(-301256168))
				{
					c.IsBold = reader.ValueContains(StringTable.GetString(-301265937));
				}
				else if (name == StringTable.GetString(-301256134))
				{
					c.IsItalic = reader.ValueContains(StringTable.GetString(-301255798));
				}
				else if (name == StringTable.GetString(-301330533))
				{
					c.IsStrikeout = reader.ValueContains(StringTable.GetString(-301364864));
				}
				else if (name == StringTable.GetString(-301256632))
				{
					// Kept in points, without the division by 72 applied to page lengths.
					c.DoubleSize = ConversionHelper.ParseLengthToPoints(context.BaseFontSize, reader.GetValue());
				}
				else if (name == StringTable.GetString(-301351487))
				{
					c.Color = ConversionHelper.ParseColor(reader.GetValue());
				}
				else if (name == StringTable.GetString(-301256126))
				{
					underlineStyle = reader.GetValue();
				}
				else if (name == StringTable.GetString(-301330555))
				{
					reader.GetValue();
				}
				else if (name == StringTable.GetString(-301330461))
				{
					// A value containing a space, other than the one excluded entry, is split. A
					// first part starting with '-' sets subscript and anything else sets
					// superscript, so '-5 50' gives subscript and '5 50' gives superscript. A
					// value without a space changes nothing.
					value = reader.ReadValueString();
					if (value.IndexOf(' ') != -1 && !value.Equals(StringTable.GetString(-301330473)))
					{
						string[] parts = value.Split(' ');
						if (value.Length >= 2)
						{
							if (parts[0][0] == '-')
							{
								c.IsSubscript = true;
							}
							else
							{
								c.IsSuperscript = true;
							}
						}
					}
				}

				// This check runs after every attribute rather than once after the loop, so the
				// underline is set as soon as its attribute has been seen. Values other than the
				// two listed leave Underline unchanged.
				if (underlineStyle == StringTable.GetString(-301364864))
				{
					c.Underline = FontUnderlineType.Single;
				}
				else if (underlineStyle == StringTable.GetString(-301365089))
				{
					c.Underline = FontUnderlineType.Double;
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}
}
