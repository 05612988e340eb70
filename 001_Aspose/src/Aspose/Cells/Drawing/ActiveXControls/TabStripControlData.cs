/*
 * Extends the shared ActiveX data block with per-tab arrays and tab layout fields. Copy copies the
 * base fields first and then these.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents TabStrip ActiveX Control Data Blocks.
    /// </summary>
    internal class TabStripControlData : ActiveXControlData
    {
        internal int m_LastIndex;
        internal string[] m_Items;
        internal byte m_TabOrientation;
        internal byte m_TabStyle;
        internal int m_TabFixedWidth;
        internal int m_TabFixedHeight;
        internal string[] m_Tips;
        internal string[] m_Names;
        internal int m_TabsAllocated;
        internal string[] m_Tags;
        internal int[] m_TabDataFlags;
        internal string[] m_Accelerators;

        internal TabStripControlData() { }

        internal override void Copy(ActiveXControlData source0, CopyOptions options)
        {
            base.Copy(source0, options);
            // The source must be a TabStripControlData, or this cast throws after the base fields
            // are copied. Each array is assigned by reference, so the copy and its source share
            // m_Items, m_Tips, m_Names, m_Tags, m_TabDataFlags and m_Accelerators, and element
            // edits show in both.
            TabStripControlData source = (TabStripControlData)source0;
            m_LastIndex = source.m_LastIndex;
            m_Items = source.m_Items;
            m_TabOrientation = source.m_TabOrientation;
            m_TabStyle = source.m_TabStyle;
            m_TabFixedWidth = source.m_TabFixedWidth;
            m_TabFixedHeight = source.m_TabFixedHeight;
            m_Tips = source.m_Tips;
            m_Names = source.m_Names;
            m_TabsAllocated = source.m_TabsAllocated;
            m_Tags = source.m_Tags;
            m_TabDataFlags = source.m_TabDataFlags;
            m_Accelerators = source.m_Accelerators;
        }
    }
}
