using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	//MicrosoftVisio-Line-Gradient
	class GradientLineMapperVsdx :AbsMapperVsdx
	{
		/// <summary>
		/// Mirrors the fill gradient mapper but for the line, keyed on the line-specific element
		/// names.
		/// </summary>
		Line m_Line;
		GradientFill m_GradFill;

		//To map XML element to class property via key func
		public GradientLineMapperVsdx(Line line, XmlHelperBase xmlHelper) : base(line.Node,  xmlHelper) 
		{  
			m_Line = line;
			m_GradFill = line.GradientLine;
			FillKeyFunc();
			}
		
		//Sates mapping table between XML element and MapperMethod
		//key is tag name
		//KeyFunc is method and machine name for loading
		protected void FillKeyFunc()
		{
			
			this.GetMapperMethods().Add(SolvoRixonstants.LineGradientAngle, new KeyFunc(this, nameof(LoadGradientAngle)));			
			this.GetMapperMethods().Add(SolvoRixonstants.LineGradientDir, new KeyFunc(this, nameof(LoadGradientDir)));
			this.GetMapperMethods().Add(SolvoRixonstants.LineGradientEnabled, new KeyFunc(this, nameof(LoadGradientEnabled)));
			this.GetMapperMethods().Add(SolvoRixonstants.LineGradientStops, new KeyFunc(this, nameof(LoadFillGradientStops)));
			
						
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
		/// Finding line stops marks the line as a gradient, independent of the enabled flag.
		/// </summary>
		public void LoadFillGradientStops()
		{
			m_Line.FillType = FillType.Gradient;
			new GradientStopsMapperVsdx(m_GradFill.ParentNode, m_GradFill.GradientStops,XmlHelper).Load();
		}
	}
}
