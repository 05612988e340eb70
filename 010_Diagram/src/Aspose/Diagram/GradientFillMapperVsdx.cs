using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	//MicrosoftVisio-Fill-Gradient
	class GradientFillMapperVsdx :AbsMapperVsdx
	{
		/// <summary>
		/// The fill is kept beside its gradient so the fill type can be switched when stops are
		/// found.
		/// </summary>
		Fill m_fill;
		GradientFill m_GradFill;

		//To map XML element to class property via key func
		public GradientFillMapperVsdx(Fill fill, XmlHelperBase xmlHelper) : base(fill.Node,  xmlHelper) 
		{  
			m_fill = fill;
			m_GradFill = fill.GradientFill;
			FillKeyFunc();
			}
		
		//Sates mapping table between XML element and MapperMethod
		//key is tag name
		//KeyFunc is method and machine name for loading
		protected void FillKeyFunc()
		{
			
			this.GetMapperMethods().Add(SolvoRixonstants.GradientAngle, new KeyFunc(this, nameof(LoadGradientAngle)));			
			this.GetMapperMethods().Add(SolvoRixonstants.GradientDir, new KeyFunc(this, nameof(LoadGradientDir)));
			this.GetMapperMethods().Add(SolvoRixonstants.GradientEnabled, new KeyFunc(this, nameof(LoadGradientEnabled)));
			this.GetMapperMethods().Add(SolvoRixonstants.GradientStops, new KeyFunc(this, nameof(LoadFillGradientStops)));
			
						
		}
		//Loads Expressions
		public void LoadGradientDir()
		{
			TryLoadExpression(m_GradFill.GradientDir);
		}

		public void LoadGradientAngle()
		{
			TryLoadExpression(m_GradFill.GradientAngle );
		}

		public void LoadGradientEnabled()
		{
			TryLoadExpression(m_GradFill.GradientEnabled);
		}

		
		/// <summary>
		/// The mere presence of a stops element marks the fill as a gradient, whatever
		/// GradientEnabled holds.
		/// </summary>
		public void LoadFillGradientStops()
		{
			m_fill.FillType = FillType.Gradient;
			new GradientStopsMapperVsdx(m_GradFill.ParentNode, m_GradFill.GradientStops,XmlHelper).Load();
		}
	}
}
