/*
 * Maps a HeaderFooter object to and from an element-and-attribute format, reading through the base
 * processor's sheet and writing through its list. OnLoad reads the colour attribute of the
 * container. OnFinish then loops over its child elements and hands each one, by name, to a reader
 * that overwrites one HeaderFooter field; names with no match are not acted on. WriteHeader writes
 * the colour attribute, and WriteFooter writes the children in a fixed order: two margins, six
 * text slots, then the font. Reading and writing use the same StringTable keys for each element,
 * so written values read back into the same fields.
 */
namespace Aspose.Diagram
{
	internal sealed class HeaderFooterSerializer : DocumentProcessorBase
	{
		/// <summary>
		/// Readers overwrite this object's fields in place, and writers read from them.
		/// </summary>
		private HeaderFooter headerFooter;

		public HeaderFooterSerializer(HeaderFooter headerFooter, DisposableBase2 owner) : base(headerFooter.GetDocumentSource(), owner)
		{
			this.headerFooter = headerFooter;
		}

		protected override void OnFinish()
		{
			// One TokenReader is reused for every child. The loop ends when ReadNextElement
			// returns false.
			TokenReader reader = new TokenReader();
			while (this.GetSheet().ReadNextElement(reader, StringTable.GetString2(-231436868)))
			{
				string name = reader.GetName();
				if (name == StringTable.GetString2(-231472914))
				{
					ReadHeaderMargin();
				}
				else if (name == StringTable.GetString2(-231472903))
				{
					ReadFooterMargin();
				}
				else if (name == StringTable.GetString2(-231472956))
				{
					ReadHeaderLeft();
				}
				else if (name == StringTable.GetString2(-231472939))
				{
					ReadHeaderCenter();
				}
				else if (name == StringTable.GetString2(-231472992))
				{
					ReadHeaderRight();
				}
				else if (name == StringTable.GetString2(-231472974))
				{
					ReadFooterLeft();
				}
				else if (name == StringTable.GetString2(-231473021))
				{
					ReadFooterCenter();
				}
				else if (name == StringTable.GetString2(-231456914))
				{
					ReadFooterRight();
				}
				else if (name == StringTable.GetString2(-231473145))
				{
					ReadFont();
				}
			}
		}

		/// <summary>
		/// This order fixes the order of the children in the output. Reading matches by name, so it
		/// accepts the children in any order.
		/// </summary>
		protected override void WriteFooter()
		{
			WriteHeaderMargin(StringTable.GetString2(-231472914));
			WriteFooterMargin(StringTable.GetString2(-231472903));
			WriteHeaderLeft(StringTable.GetString2(-231472956));
			WriteHeaderCenter(StringTable.GetString2(-231472939));
			WriteHeaderRight(StringTable.GetString2(-231472992));
			WriteFooterLeft(StringTable.GetString2(-231472974));
			WriteFooterCenter(StringTable.GetString2(-231473021));
			WriteFooterRight(StringTable.GetString2(-231456914));
			WriteFont(StringTable.GetString2(-231473145));
		}

		protected override void OnLoad()
		{
			// The key used here is the same one WriteHeader writes under. The second argument is
			// the fallback text handed to ParseHtmlColor.
			this.headerFooter.HeaderFooterColor = DiagramValueConverter.ParseHtmlColor(this.GetSheet().ReadAttribute(StringTable.GetString2(-231456883), StringTable.GetString2(-231423664)));
		}

		protected override void WriteHeader()
		{
			// The colour goes out as an attribute of the container element, matching how OnLoad
			// reads it.
			this.GetList().WriteAttribute(StringTable.GetString2(-231456883), DiagramValueConverter.FormatHtmlColor(this.headerFooter.HeaderFooterColor));
		}

		public void ReadHeaderMargin()
		{
			// The unit attribute is read first, with the current unit, formatted back to text, as
			// the fallback. The element content is then read as a double into Value.
			this.headerFooter.HeaderMargin.Unit = DiagramValueConverter.ParseMeasureConst(this.GetSheet().ReadAttribute(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(this.headerFooter.HeaderMargin.Unit)));
			this.headerFooter.HeaderMargin.Value = this.GetSheet().ReadDouble();
		}

		public void ReadFooterMargin()
		{
			// Uses the same unit attribute key as the header margin; only the target field
			// differs.
			this.headerFooter.FooterMargin.Unit = DiagramValueConverter.ParseMeasureConst(this.GetSheet().ReadAttribute(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(this.headerFooter.FooterMargin.Unit)));
			this.headerFooter.FooterMargin.Value = this.GetSheet().ReadDouble();
		}

		public void ReadHeaderLeft()
		{
			// Each text reader replaces its slot with the element's string content outright.
			this.headerFooter.HeaderLeft = this.GetSheet().ReadString();
		}

		public void ReadHeaderCenter()
		{
			this.headerFooter.HeaderCenter = this.GetSheet().ReadString();
		}

		public void ReadHeaderRight()
		{
			this.headerFooter.HeaderRight = this.GetSheet().ReadString();
		}

		public void ReadFooterLeft()
		{
			this.headerFooter.FooterLeft = this.GetSheet().ReadString();
		}

		public void ReadFooterCenter()
		{
			this.headerFooter.FooterCenter = this.GetSheet().ReadString();
		}

		public void ReadFooterRight()
		{
			this.headerFooter.FooterRight = this.GetSheet().ReadString();
		}

		public void ReadFont()
		{
			HeaderFooterFont font = this.headerFooter.HeaderFooterFont;
			// Each font attribute falls back to the font's current value, so a missing attribute
			// leaves that field as it was. The font object is changed in place, not replaced.
			font.Height = this.GetSheet().ReadAttribute(StringTable.GetString2(-231455389), font.Height);
			font.Width = this.GetSheet().ReadAttribute(StringTable.GetString2(-231455377), font.Width);
			font.Escapement = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457176), font.Escapement);
			font.Orientation = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457159), font.Orientation);
			font.Weight = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457205), font.Weight);
			font.Italic = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457192), font.Italic);
			font.Underline = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457235), font.Underline);
			font.StrikeOut = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457219), font.StrikeOut);
			font.CharSet = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457267), font.CharSet);
			font.OutPrecision = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457277), font.OutPrecision);
			font.ClipPrecision = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457042), font.ClipPrecision);
			font.Quality = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457030), font.Quality);
			font.PitchAndFamily = this.GetSheet().ReadAttribute(StringTable.GetString2(-231457080), font.PitchAndFamily);
			font.FaceName = this.GetSheet().ReadAttribute(StringTable.GetString2(-231436974), font.FaceName);
		}

		public void WriteHeaderMargin(string elementName)
		{
			// Writes a start element with the unit attribute, the value as content and then the
			// end element, which is the shape ReadHeaderMargin reads.
			this.GetList().WriteStartElement(elementName);
			this.GetList().WriteAttribute(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(this.headerFooter.HeaderMargin.Unit));
			this.GetList().WriteValue(this.headerFooter.HeaderMargin.Value);
			this.GetList().WriteEndElement();
		}

		public void WriteFooterMargin(string elementName)
		{
			this.GetList().WriteStartElement(elementName);
			this.GetList().WriteAttribute(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(this.headerFooter.FooterMargin.Unit));
			this.GetList().WriteValue(this.headerFooter.FooterMargin.Value);
			this.GetList().WriteEndElement();
		}

		public void WriteHeaderLeft(string elementName)
		{
			// Each text slot is written as the content of a single element named by the caller.
			this.GetList().WriteElement(elementName, this.headerFooter.HeaderLeft);
		}

		public void WriteHeaderCenter(string elementName)
		{
			this.GetList().WriteElement(elementName, this.headerFooter.HeaderCenter);
		}

		public void WriteHeaderRight(string elementName)
		{
			this.GetList().WriteElement(elementName, this.headerFooter.HeaderRight);
		}

		public void WriteFooterLeft(string elementName)
		{
			this.GetList().WriteElement(elementName, this.headerFooter.FooterLeft);
		}

		public void WriteFooterCenter(string elementName)
		{
			this.GetList().WriteElement(elementName, this.headerFooter.FooterCenter);
		}

		public void WriteFooterRight(string elementName)
		{
			this.GetList().WriteElement(elementName, this.headerFooter.FooterRight);
		}

		public void WriteFont(string elementName)
		{
			// The attribute keys match those in ReadFont one for one, so every font field is
			// written under the key it is read from.
			this.GetList().WriteStartElement(elementName);
			HeaderFooterFont font = this.headerFooter.HeaderFooterFont;
			this.GetList().WriteAttribute(StringTable.GetString2(-231455389), font.Height);
			this.GetList().WriteAttribute(StringTable.GetString2(-231455377), font.Width);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457176), font.Escapement);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457159), font.Orientation);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457205), font.Weight);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457192), font.Italic);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457235), font.Underline);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457219), font.StrikeOut);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457267), font.CharSet);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457277), font.OutPrecision);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457042), font.ClipPrecision);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457030), font.Quality);
			this.GetList().WriteAttribute(StringTable.GetString2(-231457080), font.PitchAndFamily);
			this.GetList().WriteAttribute(StringTable.GetString2(-231436974), font.FaceName);
			this.GetList().WriteEndElement();
		}
	}
}
