/*
 * Reads and writes a HeaderFooter's header and footer settings as XML through the XmlTieWall base.
 * The color is an attribute of the object's own element. FillKeyFunc registers nine keys, matching
 * the nine Load and nine Save methods: two margins stored as a unit attribute plus a double, six
 * text strings, and one font element whose fourteen values are all attributes. Unlike the Group,
 * Help and Hyperlink mappers, nothing here goes through ReadCF or CF. Values move directly through
 * XmlReader, XmlWriter and VisUnitConvertor.
 */
using Aspose.Diagram.Saving;

namespace Aspose.Diagram
{
	internal class HeaderFooterMapperXML : XmlTieWall
	{
		private HeaderFooter m_HeaderFooter;

		/// <summary>
		/// The base receives the HeaderFooter's context, and the object itself is kept in
		/// m_HeaderFooter for every Load and Save call.
		/// </summary>
		public HeaderFooterMapperXML(HeaderFooter headerFooter, XmlHelper xmlHelper)
			: base(headerFooter.GetContext(), xmlHelper)
		{
			m_HeaderFooter = headerFooter;
		}


		protected override void FillKeyFunc()
		{
			this.AddKeyFunc(ResourceStrings.Get(197562035), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561921)), new KeyFunc(this, ResourceStrings.Get(197561578)) });
			this.AddKeyFunc(ResourceStrings.Get(197562062), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561944)), new KeyFunc(this, ResourceStrings.Get(197561349)) });
			this.AddKeyFunc(ResourceStrings.Get(197562077), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561971)), new KeyFunc(this, ResourceStrings.Get(197561372)) });
			this.AddKeyFunc(ResourceStrings.Get(197562090), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561740)), new KeyFunc(this, ResourceStrings.Get(197561385)) });
			this.AddKeyFunc(ResourceStrings.Get(197562105), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561767)), new KeyFunc(this, ResourceStrings.Get(197561408)) });
			this.AddKeyFunc(ResourceStrings.Get(197561879), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561777)), new KeyFunc(this, ResourceStrings.Get(197561434)) });
			this.AddKeyFunc(ResourceStrings.Get(197561892), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561802)), new KeyFunc(this, ResourceStrings.Get(197561463)) });
			this.AddKeyFunc(ResourceStrings.Get(197561907), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561829)), new KeyFunc(this, ResourceStrings.Get(197561230)) });
			this.AddKeyFunc(ResourceStrings.Get(197562008), new KeyFunc[] { new KeyFunc(this, ResourceStrings.Get(197561855)), new KeyFunc(this, ResourceStrings.Get(197561240)) });

		}

		protected override void ReadAttributes()
		{
			// Unlike the other attribute reads in these files, the default passed to ReadStr is a
			// fixed resource string rather than the current color. Whichever string comes back,
			// read or default, is then parsed by StrToColor.
			m_HeaderFooter.HeaderFooterColor = VisUnitConvertor.StrToColor(XmlReader.ReadStr(ResourceStrings.Get(197561618), ResourceStrings.Get(197527956)));
		}

		protected override void SaveAttributes()
		{
			// Written through ColorToStr, the counterpart of the StrToColor call in
			// ReadAttributes.
			XmlWriter.WriteAttr(ResourceStrings.Get(197561618), VisUnitConvertor.ColorToStr(m_HeaderFooter.HeaderFooterColor));
		}

		public void LoadHeaderMargin()
		{
			// The default for the unit attribute is the current unit converted with VisUnitsToStr,
			// and the string that comes back, read or default, is converted with StrToVisUnits.
			// The margin's number is then taken from ReadDouble with no attribute name.
			m_HeaderFooter.HeaderMargin.Unit = VisUnitConvertor.StrToVisUnits(XmlReader.ReadStr(ResourceStrings.Get(197561642), VisUnitConvertor.VisUnitsToStr(m_HeaderFooter.HeaderMargin.Unit)));
			m_HeaderFooter.HeaderMargin.Value = XmlReader.ReadDouble();

		}

		public void LoadFooterMargin()
		{
			// Same steps as LoadHeaderMargin, and both margins use the same attribute name for
			// their unit.
			m_HeaderFooter.FooterMargin.Unit = VisUnitConvertor.StrToVisUnits(XmlReader.ReadStr(ResourceStrings.Get(197561642), VisUnitConvertor.VisUnitsToStr(m_HeaderFooter.FooterMargin.Unit)));
			m_HeaderFooter.FooterMargin.Value = XmlReader.ReadDouble();

		}

		public void LoadHeaderLeft()
		{
			// The text is taken whole from ReadStr with no attribute name and is stored without
			// any conversion.
			m_HeaderFooter.HeaderLeft = XmlReader.ReadStr();

		}

		public void LoadHeaderCenter()
		{
			m_HeaderFooter.HeaderCenter = XmlReader.ReadStr();

		}

		public void LoadHeaderRight()
		{
			m_HeaderFooter.HeaderRight = XmlReader.ReadStr();

		}

		public void LoadFooterLeft()
		{
			m_HeaderFooter.FooterLeft = XmlReader.ReadStr();

		}

		public void LoadFooterCenter()
		{
			m_HeaderFooter.FooterCenter = XmlReader.ReadStr();

		}

		public void LoadFooterRight()
		{
			m_HeaderFooter.FooterRight = XmlReader.ReadStr();

		}

		public void LoadHeaderFooterFont()
		{
			// All fourteen font values are attributes of one element, and each is read with the
			// font's current value as its default. The attribute names and their order match
			// SaveHeaderFooterFont, so any value added here needs a matching write there.
			HeaderFooterFont font = m_HeaderFooter.HeaderFooterFont;

			font.Height = XmlReader.ReadInt(ResourceStrings.Get(197557723), font.Height);
			font.Width = XmlReader.ReadInt(ResourceStrings.Get(197557719), font.Width);

			font.Escapement = XmlReader.ReadInt(ResourceStrings.Get(197561649), font.Escapement);
			font.Orientation = XmlReader.ReadInt(ResourceStrings.Get(197561678), font.Orientation);
			font.Weight = XmlReader.ReadInt(ResourceStrings.Get(197561692), font.Weight);
			font.Italic = XmlReader.ReadInt(ResourceStrings.Get(197561697), font.Italic);
			font.Underline = XmlReader.ReadInt(ResourceStrings.Get(197561714), font.Underline);
			font.StrikeOut = XmlReader.ReadInt(ResourceStrings.Get(197561474), font.StrikeOut);

			font.CharSet = XmlReader.ReadInt(ResourceStrings.Get(197561490), font.CharSet);
			font.OutPrecision = XmlReader.ReadInt(ResourceStrings.Get(197561508), font.OutPrecision);
			font.ClipPrecision = XmlReader.ReadInt(ResourceStrings.Get(197561523), font.ClipPrecision);
			font.Quality = XmlReader.ReadInt(ResourceStrings.Get(197561551), font.Quality);
			font.PitchAndFamily = XmlReader.ReadInt(ResourceStrings.Get(197561553), font.PitchAndFamily);

			font.FaceName = XmlReader.ReadStr(ResourceStrings.Get(197546137), font.FaceName);
		}


		public void SaveHeaderMargin(string element)
		{
			// Writes a unit attribute followed by the double content, the same shape that
			// LoadHeaderMargin reads.
			XmlWriter.WriteStartElement(element);
			{
				XmlWriter.WriteAttr(ResourceStrings.Get(197561642), VisUnitConvertor.VisUnitsToStr(m_HeaderFooter.HeaderMargin.Unit));

				XmlWriter.WriteDouble(m_HeaderFooter.HeaderMargin.Value);
			}
			XmlWriter.WriteEndElement();
		}

		public void SaveFooterMargin(string element)
		{
			XmlWriter.WriteStartElement(element);
						{
				XmlWriter.WriteAttr(ResourceStrings.Get(197561642), VisUnitConvertor.VisUnitsToStr(m_HeaderFooter.FooterMargin.Unit));

				XmlWriter.WriteDouble(m_HeaderFooter.FooterMargin.Value);
			}
			XmlWriter.WriteEndElement();
		}

		public void SaveHeaderLeft(string element)
		{
			// WriteStr writes the text under the caller's element name, and LoadHeaderLeft reads
			// it back with ReadStr.
			XmlWriter.WriteStr(element, m_HeaderFooter.HeaderLeft);
		}

		public void SaveHeaderCenter(string element)
		{
			XmlWriter.WriteStr(element, m_HeaderFooter.HeaderCenter);
		}

		public void SaveHeaderRight(string element)
		{
			XmlWriter.WriteStr(element, m_HeaderFooter.HeaderRight);
		}

		public void SaveFooterLeft(string element)
		{
			XmlWriter.WriteStr(element, m_HeaderFooter.FooterLeft);
		}

		public void SaveFooterCenter(string element)
		{
			XmlWriter.WriteStr(element, m_HeaderFooter.FooterCenter);
		}

		public void SaveFooterRight(string element)
		{
			XmlWriter.WriteStr(element, m_HeaderFooter.FooterRight);
		}

		public void SaveHeaderFooterFont(string element)
		{
			// Writes the same fourteen attribute names in the same order as LoadHeaderFooterFont,
			// and the element gets no content of its own.
			XmlWriter.WriteStartElement(element);
						{
				HeaderFooterFont font = m_HeaderFooter.HeaderFooterFont;

				XmlWriter.WriteAttr(ResourceStrings.Get(197557723), font.Height);
				XmlWriter.WriteAttr(ResourceStrings.Get(197557719), font.Width);

				XmlWriter.WriteAttr(ResourceStrings.Get(197561649), font.Escapement);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561678), font.Orientation);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561692), font.Weight);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561697), font.Italic);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561714), font.Underline);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561474), font.StrikeOut);

				XmlWriter.WriteAttr(ResourceStrings.Get(197561490), font.CharSet);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561508), font.OutPrecision);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561523), font.ClipPrecision);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561551), font.Quality);
				XmlWriter.WriteAttr(ResourceStrings.Get(197561553), font.PitchAndFamily);

				XmlWriter.WriteAttr(ResourceStrings.Get(197546137), font.FaceName);
			}
			XmlWriter.WriteEndElement();
		}
	}
}
