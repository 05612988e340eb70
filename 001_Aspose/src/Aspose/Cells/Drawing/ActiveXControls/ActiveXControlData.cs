/*
 * Holds the property values common to the ActiveX control data blocks, with defaults set in the
 * constructor. Subclasses add their own fields and extend Copy by calling this version first.
 * m_VariousPropertyBits packs many boolean flags into one int, and the two bit helpers read and
 * write it, treating each VariousPropertiesMaskType value as a bit index.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents ActiveX Control Data Blocks.
    /// </summary>
    internal class ActiveXControlData
    {
        internal int m_VariousPropertyBits;
        internal int m_ForeColor;
        internal int m_BackColor;
        internal byte m_BorderStyle;
        internal int m_BorderColor;
        internal byte m_SpecialEffect;
        internal byte m_MousePointer;
        internal int m_Width;
        internal int m_Height;
        internal byte[] m_Picture;
        internal byte[] m_MouseIcon;
        internal int m_PicturePosition;
        internal char m_Accelerator;
        internal string m_Caption;
        internal byte m_PictureSizeMode;
        internal byte m_PictureAlignment;
        internal byte m_ParagraphAlign;

        internal ActiveXControlData()
        {
            // Starting values for the flag word, colors and picture position; subclass constructor
            // bodies run after this one and may overwrite some of them.
            m_VariousPropertyBits = 0x1B;
            m_BorderColor = -2147483642;
            m_ForeColor = -2147483630;
            m_BackColor = -2147483633;
            m_Accelerator = '\0';
            m_PicturePosition = 458753;
        }

        internal bool GetVariousPropertyBits(VariousPropertiesMaskType type)
        {
            // The enum value is the bit number. For value 3 the mask is 8, and with the default
            // 0x1B (binary 11011) the result is true. For value 2 the mask is 4, and the result is
            // false.
            int mask = 1 << (int)type;
            return (m_VariousPropertyBits & mask) != 0;
        }

        internal void SetVariousPropertyBits(VariousPropertiesMaskType type, bool value)
        {
            int mask = 1 << (int)type;
            if (value)
            {
                m_VariousPropertyBits |= mask;
            }
            else
            {
                // The inverted mask clears only this bit, so every other flag keeps its value.
                m_VariousPropertyBits &= ~mask;
            }
        }


        /// <summary>
        /// Copies field by field. Arrays and strings are assigned by reference, so the target
        /// shares the source's m_Picture and m_MouseIcon arrays.
        /// </summary>
        internal virtual void Copy(ActiveXControlData source, CopyOptions options)
        {
            m_Accelerator = source.m_Accelerator;
            m_BackColor = source.m_BackColor;
            m_BorderColor = source.m_BorderColor;
            m_BorderStyle = source.m_BorderStyle;
            m_Caption = source.m_Caption;
            m_ForeColor = source.m_ForeColor;
            m_Height = source.m_Height;
            m_MouseIcon = source.m_MouseIcon;
            m_MousePointer = source.m_MousePointer;
            m_Picture = source.m_Picture;
            m_PictureAlignment = source.m_PictureAlignment;
            m_PicturePosition = source.m_PicturePosition;
            m_PictureSizeMode = source.m_PictureSizeMode;
            m_ParagraphAlign = source.m_ParagraphAlign;
            m_SpecialEffect = source.m_SpecialEffect;
            m_VariousPropertyBits = source.m_VariousPropertyBits;
            m_Width = source.m_Width;
        }
    }
}
