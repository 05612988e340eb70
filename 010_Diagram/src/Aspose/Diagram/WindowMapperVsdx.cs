/*
 * Reads one Window element of a VSDX document into a Window object. ReadAttributes reads the
 * window's XML attributes, passing the object's current values as fallbacks, and resolves the
 * master and page references through the Diagram's Masters and Pages. The registered handlers then
 * read child elements such as ruler, grid and guide visibility, glue and snap settings, snap
 * angles and the tab splitter position. The Diagram is used only for those two lookups.
 */
namespace Aspose.Diagram
{		
	/// <summary>
	/// This class perform mapping for Window element.
	/// </summary>
	internal class WindowMapperVsdx : BaseMapperVsdx
	{
		private Window m_Window;		
		private Diagram m_Diagram;
		
		public WindowMapperVsdx(Diagram diagram, Window window, XmlHelper xmlHelper)
            : base(window.Node, xmlHelper)
		{
			m_Diagram = diagram;
			m_Window = window;
			FillKeyFunc();
		}
		
		protected void FillKeyFunc()
		{				
			KeyFunctions[Constants.cst_MsvsdNamespace + "StencilGroup"] =  new MakeAction(LoadStencilGroup);
			KeyFunctions[Constants.cst_MsvsdNamespace + "StencilGroupPos"] =  new MakeAction(LoadStencilGroupPos);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ShowRulers"] =  new MakeAction(LoadShowRulers);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ShowGrid"] =  new MakeAction(LoadShowGrid);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ShowPageBreaks"] =  new MakeAction(LoadShowPageBreaks);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ShowGuides"] =  new MakeAction(LoadShowGuides);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ShowConnectionPoints"] =  new MakeAction(LoadShowConnectionPoints);
			KeyFunctions[Constants.cst_MsvsdNamespace + "GlueSettings"] =  new MakeAction(LoadGlueSettings);
			KeyFunctions[Constants.cst_MsvsdNamespace + "SnapSettings"] =  new MakeAction(LoadSnapSettings);
			KeyFunctions[Constants.cst_MsvsdNamespace + "SnapExtensions"] =  new MakeAction(LoadSnapExtensions);
			KeyFunctions[Constants.cst_MsvsdNamespace + "SnapAngles"] =  new MakeAction(LoadSnapAngles);
			KeyFunctions[Constants.cst_MsvsdNamespace + "SnapAngle"] =  new MakeAction(LoadSnapAngle);
			KeyFunctions[Constants.cst_MsvsdNamespace + "DynamicGridEnabled"] =  new MakeAction(LoadDynamicGridEnabled);
		    KeyFunctions[Constants.cst_MsvsdNamespace + "TabSplitterPos"] =  new MakeAction(LoadTabSplitterPos);
		}
		
		protected override void ReadAttributes()
		{
			// Each Get call receives the current property value as its fallback argument, so an
			// attribute that is absent keeps the value already set.
			m_Window.ID = m_XmlHelper.GetIntAttribute(Constants.cst_ID, m_Window.ID);
			// Window type is read as a string with the current type's string form as the fallback,
			// then converted back to the enum, so an absent attribute leaves the same type.
			string strWindowType = m_XmlHelper.GetStringAttribute(Constants.cst_WindowType, ConvertHelper.GetWindowTypeStr(m_Window.WindowType));
			m_Window.WindowType = ConvertHelper.ConvertWindowTypeValue(strWindowType);			
			// WindowState is read as an integer and cast directly to WindowStateValue.
			m_Window.WindowState = (WindowStateValue)m_XmlHelper.GetIntAttribute(Constants.cst_WindowState, (int)m_Window.WindowState);
			m_Window.Document = m_XmlHelper.GetStringAttribute(Constants.cst_Document, m_Window.Document);
			m_Window.WindowLeft = m_XmlHelper.GetStringAttribute(Constants.cst_WindowLeft, m_Window.WindowLeft);
			m_Window.WindowTop = m_XmlHelper.GetStringAttribute(Constants.cst_WindowTop, m_Window.WindowTop);
			m_Window.WindowWidth = m_XmlHelper.GetStringAttribute(Constants.cst_WindowWidth, m_Window.WindowWidth);
			m_Window.WindowHeight = m_XmlHelper.GetStringAttribute(Constants.cst_WindowHeight, m_Window.WindowHeight);
			// The master is looked up by its integer ID, with -1 as the fallback, and the result
			// is assigned to Master even when the attribute is absent.
			m_Window.Master = m_Diagram.Masters.GetMaster(m_XmlHelper.GetIntAttribute(Constants.cst_Master, -1));			
			// ContainerType uses the same string round trip as WindowType.
			string strContainerType = m_XmlHelper.GetStringAttribute(Constants.cst_ContainerType, ConvertHelper.GetContainerTypeStr(m_Window.ContainerType));
			m_Window.ContainerType = ConvertHelper.ConvertContainerTypeValue(strContainerType);
			m_Window.Container = m_XmlHelper.GetStringAttribute(Constants.cst_Container, m_Window.Container);
			m_Window.Sheet = m_XmlHelper.GetStringAttribute(Constants.cst_Sheet, m_Window.Sheet);
			m_Window.ReadOnly = m_XmlHelper.GetBoolAttribute(Constants.cst_ReadOnly, m_Window.ReadOnly);
			m_Window.ParentWindow = m_XmlHelper.GetStringAttribute(Constants.cst_ParentWindow, m_Window.ParentWindow);			
			// The page is resolved like the master, with -1 passed to GetPage when the Page
			// attribute is missing.
			m_Window.Page = m_Diagram.Pages.GetPage(m_XmlHelper.GetIntAttribute(Constants.cst_Page,  -1));
			m_Window.ViewScale = m_XmlHelper.GetDoubleAttribute(Constants.cst_ViewScale, m_Window.ViewScale);
			m_Window.ViewCenterX = m_XmlHelper.GetDoubleAttribute(Constants.cst_ViewCenterX, m_Window.ViewCenterX);
			m_Window.ViewCenterY = m_XmlHelper.GetDoubleAttribute(Constants.cst_ViewCenterY, m_Window.ViewCenterY);
		}

		/// <summary>
		/// Child-element handlers use the parameterless Get calls, with no current value passed as
		/// a fallback.
		/// </summary>
		public void LoadStencilGroup()
		{			
			m_Window.StencilGroup = m_XmlHelper.GetStringAttribute();
		}
		
		public void LoadStencilGroupPos()
		{			
			m_Window.StencilGroupPos = m_XmlHelper.GetIntAttribute();
		}
		
		public void LoadShowRulers()
		{			
			m_Window.ShowRulers = m_XmlHelper.GetBoolAttribute();
		}
		
		public void LoadShowGrid()
		{			
			m_Window.ShowGrid = m_XmlHelper.GetBoolAttribute();
		}
		
		public void LoadShowPageBreaks()
		{			
			m_Window.ShowPageBreaks = m_XmlHelper.GetBoolAttribute();
		}
		
		public void LoadShowGuides()
		{			
			m_Window.ShowGuides = m_XmlHelper.GetBoolAttribute();
		}
		
		public void LoadShowConnectionPoints()
		{			
			m_Window.ShowConnectionPoints = m_XmlHelper.GetBoolAttribute();
		}
		
		public void LoadGlueSettings()
		{			
			// Glue, snap and snap-extension settings are integers cast straight to their enums.
			m_Window.GlueSettings = (GlueSettingsValue)m_XmlHelper.GetIntAttribute();
		}
		
		public void LoadSnapSettings()
		{			
			m_Window.SnapSettings = (SnapSettingsValue)m_XmlHelper.GetIntAttribute();
		}
		
		public void LoadSnapExtensions()
		{			
			m_Window.SnapExtensions = (SnapExtensionsValue)m_XmlHelper.GetIntAttribute();
		}
		
		/// <summary>
		/// Container element with an empty handler; each SnapAngle child is appended by
		/// LoadSnapAngle.
		/// </summary>
		public void LoadSnapAngles()
		{
		}
		
		/// <summary>
		/// Angles are appended in document order, so repeated values are kept; nothing here clears
		/// SnapAngles before the first one is added.
		/// </summary>
		public void LoadSnapAngle()
		{			
			double snapAngle = m_XmlHelper.GetDoubleAttribute();
			m_Window.SnapAngles.Add(snapAngle);
		}
		
		public void LoadDynamicGridEnabled()
		{			
			m_Window.DynamicGridEnabled = m_XmlHelper.GetBoolAttribute();
		}
		
		public void LoadTabSplitterPos()
		{			
			m_Window.TabSplitterPos = m_XmlHelper.GetDoubleAttribute();
		}
	}
}
