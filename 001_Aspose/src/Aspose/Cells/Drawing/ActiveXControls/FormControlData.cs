/*
 * Extends the shared ActiveX data block with fields used only by forms. Copy copies the base
 * fields first and then these.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents Form ActiveX Control Data Blocks.
    /// </summary>
    internal class FormControlData : ActiveXControlData
    {
        internal int m_NextAvailableID;
        internal int m_BooleanProperties;
        internal int[] m_DisplyedSize;
        internal int[] m_ScrollPosition;
        internal int m_GroupCount;
        internal byte m_Cycle;
        internal int m_Zoom;
        internal int m_ShapeCookie;
        internal int m_DrawBuffer;
        internal byte[] SiteAndDesignExData;
        internal byte m_ScrollBars;

        internal FormControlData()
        {
            // Overrides the border color default set by the base constructor, which runs before
            // this body.
            m_BorderColor = -2147483630;
        }

        internal override void Copy(ActiveXControlData source0, CopyOptions options)
        {
            base.Copy(source0, options);
            // The source must be a FormControlData, or this cast throws InvalidCastException after
            // the base fields are already copied. m_DisplyedSize, m_ScrollPosition and
            // SiteAndDesignExData are shared by reference with the source.
            FormControlData source = (FormControlData)source0;
            m_NextAvailableID = source.m_NextAvailableID;
            m_BooleanProperties = source.m_BooleanProperties;
            m_DisplyedSize = source.m_DisplyedSize;
            m_ScrollPosition = source.m_ScrollPosition;
            m_GroupCount = source.m_GroupCount;
            m_Cycle = source.m_Cycle;
            m_Zoom = source.m_Zoom;
            m_ShapeCookie = source.m_ShapeCookie;
            m_DrawBuffer = source.m_DrawBuffer;
            SiteAndDesignExData = source.SiteAndDesignExData;
            m_ScrollBars = source.m_ScrollBars;
        }
    }
}
