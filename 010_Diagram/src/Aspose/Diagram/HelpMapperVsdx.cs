using Aspose.Diagram.Common;

namespace Aspose.Diagram 
{
	class HelpMapperVsdx : AbsMapperVsdx
	{
		Help m_Help;
		
		public HelpMapperVsdx(Help help, XmlHelperBase xmlHelper):base( help.ParentNode, xmlHelper) 
		{  
			m_Help = help;
			// The table holds only two keys.
			FillKeyFunc();
		}
			
		protected void FillKeyFunc()
		{			
			this.GetMapperMethods().Add(SolvoRixonstants.Copyright, new KeyFunc(this, nameof(LoadCopyright)));
			this.GetMapperMethods().Add(SolvoRixonstants.HelpTopic, new KeyFunc(this, nameof(LoadHelpTopic)));
		}
		
		public void LoadHelpTopic()
		{
			TryLoadExpression(m_Help.HelpTopic);
		}

		public void LoadCopyright()
		{
			TryLoadExpression(m_Help.Copyright);
		}
	}	
}
