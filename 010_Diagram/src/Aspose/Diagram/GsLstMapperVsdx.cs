/*
 * Handles each Gs child element. It creates a new Gs, fills it with GsMapperVsdx, and then takes
 * an index for it from the GsLst.
 */
using System;
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class GsLstMapperVsdx : AbsMapperVsdx
	{
		private GsLst m_GsLst;
		
		public GsLstMapperVsdx(GsLst gsLst, XmlHelperBase xmlHelper):base( gsLst.ParentNode,  xmlHelper) 
		{  
			m_GsLst = gsLst;
			FillKeyFunc();
			}
						
		protected void FillKeyFunc()
		{			
			this.GetMapperMethods().Add(SolvoRixonstants.Gs, new KeyFunc(this, nameof(LoadGs)));
						
		}
		
		public void LoadGs()
		{
		    Gs gs = new Gs(XmlHelper.DocumentXml);
		    new GsMapperVsdx(gs, XmlHelper).Load();
		    // The index is requested only after the Gs has been fully loaded.
		    gs.Index = m_GsLst.GetNewGsIndex(gs);
		}
	}
}
