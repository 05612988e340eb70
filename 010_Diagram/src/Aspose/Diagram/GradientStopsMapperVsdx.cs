/*
 * Loads a gradient-stop section. Each Row element selects or creates the stop whose ID equals the
 * row's IX. The color, transparency and position cells that follow are loaded into that current
 * stop.
 */
using System;
using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class GradientStopsMapperVsdx : AbsSectionMapperVsdx
	{
		//GradientStops

		private GradientStopCollection m_Stops;
		/// <summary>
		/// This is the stop for the current row. It stays null until the first Row, so the cell
		/// loaders depend on a Row coming before them.
		/// </summary>
		private GradientStop m_stop;
		
		public GradientStopsMapperVsdx(IXmlNode parentNode, GradientStopCollection stops, XmlHelperBase xmlHelper) : base( parentNode,  xmlHelper) 
		{  
			m_Stops = stops;
			FillKeyFunc();
			}
		
		protected void FillKeyFunc()
		{
			this.GetMapperMethods().Add(SolvoRixonstants.Row, new KeyFunc(this, nameof(NewGradientStop)));		
			this.GetMapperMethods().Add(SolvoRixonstants.GradientStopColor, new KeyFunc(this, nameof(LoadGradientStopColor)));
			this.GetMapperMethods().Add(SolvoRixonstants.GradientStopColorTrans, new KeyFunc(this, nameof(LoadGradientStopColorTrans)));
			this.GetMapperMethods().Add(SolvoRixonstants.GradientStopPosition, new KeyFunc(this, nameof(LoadGradientStopPosition)));
			
						
		}
		
		public void NewGradientStop()
		{
			// A row without IX gets Int32.MinValue as its ID.
			int ID = XmlHelper.ReadInt(SolvoRixonstants.Ix, Int32.MinValue);
			// A stop whose ID already exists is reused. Rows with the same IX therefore merge into
			// one stop instead of adding a duplicate.
			if(m_Stops.IsExist(ID))
			{
				m_stop = m_Stops[ID];
			}
			else
			{
				m_stop = new GradientStop(XmlHelper.DocumentXml);
				m_stop.ID = ID;
				m_Stops.Add(m_stop);
			}
		}
		
		public void  LoadGradientStopColor()
		{
			// Writes into the stop chosen by the latest Row.
			TryLoadExpression(m_stop.Color);
		}
		
		public void LoadGradientStopColorTrans()
		{
			TryLoadExpression(m_stop.Transparency);
		}
		
		public void LoadGradientStopPosition()
		{
			TryLoadExpression(m_stop.Position);
		}
	}
}
