/*
 * Loads one Gs entry. The Pos attribute gives its position, and its color comes either from an RGB
 * value or from a scheme-color mapper.
 */
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class GsMapperVsdx : AbsMapperVsdx
	{
		private Gs m_Gs;
		
		public GsMapperVsdx(Gs gradFill, XmlHelperBase xmlHelper):base( gradFill.ParentNode,  xmlHelper) 
		{  
			m_Gs = gradFill;
			FillKeyFunc();
			}
		
		protected override void ReadAttributes()
		{
			// A missing Pos defaults to 0.
			m_Gs.Position = XmlHelper.ReadInt(SolvoRixonstants.Pos, 0);
		}
		
		protected void FillKeyFunc()
		{
			this.GetMapperMethods().Add(SolvoRixonstants.RGBColor, new KeyFunc(this, nameof(LoadRgbColor)));			
			this.GetMapperMethods().Add(SolvoRixonstants.SchemeColor, new KeyFunc(this, nameof(LoadSchemeColor)));
						
		}
		
		public void LoadRgbColor()
		{
		    string color = XmlHelper.ReadString(SolvoRixonstants.Val, string.Empty);
		    // An empty or missing Val leaves Color unchanged.
		    if (color.Length > 0)
		    {
		        // The hex text gets 0xFF prefixed before conversion; for example, Val FF0000
		        // becomes 0xFFFF0000.
		        m_Gs.Color = ValueConverter.ToColor("0xFF" + color);
		    }
		}

        public void LoadSchemeColor()
		{
            // The scheme color is loaded into the existing Color object, not into a new one.
            new SchemeColorMapperVsdx(m_Gs.Color, XmlHelper).Load();
		}
	}
}
