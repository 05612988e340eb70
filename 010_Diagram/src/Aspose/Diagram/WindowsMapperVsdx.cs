/*
 * Reads the Windows element of a Diagram: each Window child is loaded by a WindowMapperVsdx that
 * shares this mapper's XmlHelper, then added to Diagram.Windows.
 */
namespace Aspose.Diagram
{
	/// <summary>
	/// This class perform mapping for Windows element.
	/// </summary>
	internal class WindowsMapperVsdx : BaseMapperVsdx
	{
		private Diagram m_Diagram;

		public WindowsMapperVsdx(Diagram diagram, XmlHelper xmlHelper)
           : base(diagram.Windows.Node, xmlHelper)
		{
			m_Diagram = diagram;			
			FillKeyFunc();
		}
		
		protected void FillKeyFunc()
		{
			KeyFunctions[Constants.cst_MsvsdNamespace + "Window"] =  new MakeAction(LoadWindow);
		}

        /// <summary>
        /// Loads Window element.
        /// </summary>
        public void LoadWindow()
		{			
			// The window is added only after its mapper has finished reading it.
			Window window = new Window(m_Diagram.Windows.Node);
			WindowMapperVsdx mapper = new WindowMapperVsdx(m_Diagram, window, m_XmlHelper);
			mapper.Load();
			m_Diagram.Windows.Add(window);
		}
	}
}
