/*
 * Holds workbook window settings: visibility, the active and first visible tab, window position
 * and size, the sheet tab bar, scroll bars and the minimized state. Defaults come from the field
 * initializers.
 */
namespace Aspose.Cells
{
    internal class WorkbookView
    {
        internal VisibilityType m_Visibility;
        internal int m_activeTab;

        internal int m_FirstVisibleTab;


        /// <summary>
        /// Copies every field of this class from source, all twelve of them, as plain value
        /// assignments.
        /// </summary>
        internal void Copy(WorkbookView source)
        {
            m_Visibility = source.m_Visibility;
            m_activeTab = source.m_activeTab;
            m_FirstVisibleTab = source.m_FirstVisibleTab;
            m_WindowHeight = source.m_WindowHeight;
            m_WindowWidth = source.m_WindowWidth;
            m_WindowTop = source.m_WindowTop;
            m_WindowLeft = source.m_WindowLeft;
            m_IsSheetTabsShown = source.m_IsSheetTabsShown;
            m_tabWidth = source.m_tabWidth;
            m_isMinimized = source.m_isMinimized;
            m_showHScrollBar = source.m_showHScrollBar;
            m_showVScrollBar = source.m_showVScrollBar;
        }

        
        internal int m_WindowHeight = 9225;
        internal int m_WindowWidth = 14940;
        internal int m_WindowTop = 120;
        internal int m_WindowLeft = 240;
        internal bool m_IsSheetTabsShown = true;
        internal int m_tabWidth = 600; //75% is the default size
        internal bool m_isMinimized = false;
        internal bool m_showHScrollBar= true;
        internal bool m_showVScrollBar= true;
    }
}
