/*
 * Extends the shared ActiveX data block with range, position and stepping fields. Copy copies the
 * base fields first and then each of these.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents ScrollBar ActiveX Control Data Blocks.
    /// </summary>
    internal class ScrollBarControlData : ActiveXControlData
    {
        internal int m_Max;
        internal int m_Min;
        internal int m_Position;
        /// <summary>
        /// Both enabled flags and both change steps start at 1, while the range, position,
        /// orientation and delay start at 0.
        /// </summary>
        internal int m_PrevEnabled = 1;
        internal int m_NextEnabled = 1;
        internal int m_SmallChange = 1;
        internal int m_LargeChange = 1;
        internal byte m_Orientation;
        internal int m_ProportionalThumb;
        internal int m_Delay;

        internal ScrollBarControlData() { }

        internal override void Copy(ActiveXControlData source0, CopyOptions options)
        {
            base.Copy(source0, options);
            // The source must be a ScrollBarControlData, or this cast throws InvalidCastException
            // after the base fields are already copied.
            ScrollBarControlData source = (ScrollBarControlData)source0;
            m_Max = source.m_Max;
            m_Min = source.m_Min;
            m_Position = source.m_Position;
            m_PrevEnabled = source.m_PrevEnabled;
            m_NextEnabled = source.m_NextEnabled;
            m_SmallChange = source.m_SmallChange;
            m_LargeChange = source.m_LargeChange;
            m_Orientation = source.m_Orientation;
            m_ProportionalThumb = source.m_ProportionalThumb;
            m_Delay = source.m_Delay;
        }
    }
}
