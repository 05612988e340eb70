/*
 * Stores the properties of one table style: its name, master page, visibility, tab colour and
 * writing direction. Writing direction defaults to LrTb, and Display starts false until set.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    class ODSDataTableStyle
    {
        private string m_name;
        private string m_masterPageName;
        private bool m_display;
        private ODSWritingModeType m_writingModeType = ODSWritingModeType.LrTb;

        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal string MasterPageName
        {
            get { return m_masterPageName; }
            set { m_masterPageName = value; }
        }

        internal bool Display
        {
            get { return m_display; }
            set { m_display = value; }
        }

        /// <summary>
        /// Kept as the raw string from the document.
        /// </summary>
        internal string TabColor;

        internal ODSWritingModeType WritingModeType
        {
            get { return m_writingModeType; }
            set { m_writingModeType = value; }
        }

        internal ODSDataTableStyle()
        {
        }
    }
}
