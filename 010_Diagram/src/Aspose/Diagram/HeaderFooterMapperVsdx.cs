/*
 * Loads page header and footer settings into a HeaderFooter. ReadAttributes reads the color. The
 * keyed loaders read two margins, six text slots and a font. Here FillKeyFunc is an override, and
 * the constructor does not call it, unlike the other mappers that fill their own table. Each
 * margin takes its unit from a Unit attribute and its number from the element text. The font
 * loader reads many attributes onto the existing font object.
 */
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class HeaderFooterMapperVsdx : AbsMapperVsdx
	{
		/// <summary>
		/// The target object; every loader writes into it directly.
		/// </summary>
		HeaderFooter m_HeaderFooter;
		
		public HeaderFooterMapperVsdx(HeaderFooter headerFooter, XmlHelperBase xmlHelper):base(headerFooter.ParentNode, xmlHelper)
		{
			m_HeaderFooter = headerFooter;
			}
		
		protected override void FillKeyFunc()
		{
			this.GetMapperMethods().Add(SolvoRixonstants.HeaderMargin, new KeyFunc(this, nameof(LoadHeaderMargin)));
			this.GetMapperMethods().Add(SolvoRixonstants.FooterMargin, new KeyFunc(this, nameof(LoadFooterMargin)));
			this.GetMapperMethods().Add(SolvoRixonstants.HeaderLeft, new KeyFunc(this, nameof(LoadHeaderLeft)));
			this.GetMapperMethods().Add(SolvoRixonstants.HeaderCenter, new KeyFunc(this, nameof(LoadHeaderCenter)));
			this.GetMapperMethods().Add(SolvoRixonstants.HeaderRight, new KeyFunc(this, nameof(LoadHeaderRight)));
			this.GetMapperMethods().Add(SolvoRixonstants.FooterLeft, new KeyFunc(this, nameof(LoadFooterLeft)));
			this.GetMapperMethods().Add(SolvoRixonstants.FooterCenter, new KeyFunc(this, nameof(LoadFooterCenter)));
			this.GetMapperMethods().Add(SolvoRixonstants.FooterRight, new KeyFunc(this, nameof(LoadFooterRight)));
			this.GetMapperMethods().Add(SolvoRixonstants.PageHeaderFooterFont, new KeyFunc(this, nameof(LoadHeaderFooterFont)));
			}
		
	
	    protected override void ReadAttributes()
		{
			// When the HeaderFooterColor attribute is absent, DefaultHeaderFooterColor is
			// converted instead.
			m_HeaderFooter.HeaderFooterColor = ValueConverter.ToColor(XmlHelper.ReadString(SolvoRixonstants.HeaderFooterColor,  SolvoRixonstants.DefaultHeaderFooterColor));
		}

		
		public void LoadHeaderMargin()
		{
		    // The current unit is turned into a string and used as the default, so a missing Unit
		    // attribute keeps the unit that was already set.
		    m_HeaderFooter.HeaderMargin.Unit = ValueConverter.ToUnit(XmlHelper.ReadString(SolvoRixonstants.Unit, ValueConverter.UnitToString(m_HeaderFooter.HeaderMargin.Unit)));
			// The numeric margin comes from the element content, not from an attribute.
			m_HeaderFooter.HeaderMargin.Value = XmlHelper.ReadDouble();
		 }

		public void LoadFooterMargin()
		{
		    m_HeaderFooter.FooterMargin.Unit = ValueConverter.ToUnit(XmlHelper.ReadString(SolvoRixonstants.Unit, ValueConverter.UnitToString(m_HeaderFooter.FooterMargin.Unit)));
			m_HeaderFooter.FooterMargin.Value = XmlHelper.ReadDouble();
		
		}

		public void LoadHeaderLeft()
		{
			// Each of the six text slots takes the element's whole string content.
			m_HeaderFooter. HeaderLeft = XmlHelper.ReadString();
		}

		public void LoadHeaderCenter()
		{
			m_HeaderFooter. HeaderCenter = XmlHelper.ReadString();
		}

		public void LoadHeaderRight()
		{
			m_HeaderFooter.HeaderRight = XmlHelper.ReadString();
		}
		
		public void LoadFooterLeft()
		{
			m_HeaderFooter .FooterLeft = XmlHelper.ReadString();
		}

		public void LoadFooterCenter()
		{
			m_HeaderFooter.FooterCenter = XmlHelper.ReadString();
		}

		public void LoadFooterRight()
		{
			m_HeaderFooter.FooterRight = XmlHelper.ReadString();
		}


		
		public void	LoadHeaderFooterFont()
		{
			// The font is changed in place rather than replaced.
			HeaderFooterFont font = m_HeaderFooter.HeaderFooterFont;
			// Each attribute uses the font's current value as its default. Only attributes present
			// in the element overwrite a field, and the rest keep their earlier values.
			font. Height = XmlHelper.ReadInt(SolvoRixonstants.Font_H,  font.Height);
			font.Width =  XmlHelper.ReadInt(SolvoRixonstants.Font_W, font.Width);
			font.Escapement = XmlHelper.ReadInt(SolvoRixonstants.Escapement, font.Escapement);
			font.Orientation = XmlHelper.ReadInt(SolvoRixonstants.Orientation, font.Orientation);
			font.Weight = XmlHelper.ReadInt(SolvoRixonstants.Weight, font.Weight);
			font.Italic = XmlHelper.ReadInt(SolvoRixonstants.Italic, font.Italic);
			font.Underline = XmlHelper.ReadInt(SolvoRixonstants.Underline, font.Underline);
			font.StrikeOut = XmlHelper.ReadInt(SolvoRixonstants.StrikeOut, font.StrikeOut);
			font.CharSet = XmlHelper.ReadInt(SolvoRixonstants.CharSet, font.CharSet);
			font.OutPrecision = XmlHelper.ReadInt(SolvoRixonstants.OutPrecision, font.OutPrecision);
			font.ClipPrecision = XmlHelper.ReadInt(SolvoRixonstants.ClipPrecision, font.ClipPrecision);
			font.Quality = XmlHelper.ReadInt(SolvoRixonstants.Quality, font.Quality);
			font.PitchAndFamily = XmlHelper.ReadInt(SolvoRixonstants.PitchAndFamily, font.PitchAndFamily);
			// FaceName is the only string attribute; like the others, it keeps its value when
			// absent.
			font.FaceName = XmlHelper.ReadString(SolvoRixonstants.FaceName, font.FaceName);

		}
	}
}
