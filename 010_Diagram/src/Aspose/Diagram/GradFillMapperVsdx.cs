/*
 * Loads a GradFill element. ReadAttributes decodes FlipX into a FlipXY value and reads
 * RotateWithShape. GsLst child elements are delegated to GsLstMapperVsdx, and Lin child elements
 * to LinMapperVsdx.
 */
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class GradFillMapperVsdx : AbsMapperVsdx
	{
		private GradFill m_GradFill;
		
		public GradFillMapperVsdx(GradFill gradFill, XmlHelperBase xmlHelper):base(gradFill.ParentNode,  xmlHelper) 
		{  
			m_GradFill= gradFill;
			FillKeyFunc();
			}

		protected override void ReadAttributes()
		{
		    // A missing FlipX attribute defaults to Zero, which ParseFlipValue maps to None.
		    string flipString = XmlHelper.ReadString(SolvoRixonstants.FlipX, SolvoRixonstants.Zero);
		    m_GradFill.FlipX = ParseFlipValue(flipString);

		    // RotateWithShape defaults to True when the attribute is absent.
		    m_GradFill.RotateWithShape = XmlHelper.ReadBool(SolvoRixonstants.RotateWithShape, BOOL.True);
		}

        /// <summary>
        /// Each FlipXY result accepts two spellings. Any other string, including one not listed,
        /// yields None.
        /// </summary>
        private FlipXY ParseFlipValue(string flipString)
        {
            switch (flipString)
            {
                case SolvoRixonstants.False:
                case SolvoRixonstants.Zero:
                    return FlipXY.None;
                case SolvoRixonstants.True:
                case SolvoRixonstants.One:
                    return FlipXY.FlipX;
                case SolvoRixonstants.FalseLow:
                case SolvoRixonstants.TwoLow:
                    return FlipXY.FlipY;
                case SolvoRixonstants.TrueLow:
                case SolvoRixonstants.ThreeLow:
                    return FlipXY.FlipXY;
                default:
                    return FlipXY.None;
            }
        }

		protected void FillKeyFunc()
		{			
			this.GetMapperMethods().Add(SolvoRixonstants.GsLst, new KeyFunc(this, nameof(LoadGsLst)));
			this.GetMapperMethods().Add(SolvoRixonstants.Lin, new KeyFunc(this, nameof(LoadLin)));
			}
		
		public void LoadGsLst()
		{
			new GsLstMapperVsdx(m_GradFill.GsLst, XmlHelper).Load( );
		}

		public void  LoadLin()
		{
			// Lin is replaced with a new object before it is loaded, so only the last Lin element
			// is kept. GsLst, by contrast, loads into the existing list.
			m_GradFill.Lin = new Lin(XmlHelper.DocumentXml);
		    new LinMapperVsdx(m_GradFill.Lin, XmlHelper).Load();

        }
	}
}
