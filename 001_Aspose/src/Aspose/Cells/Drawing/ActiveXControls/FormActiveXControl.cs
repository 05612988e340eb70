/*
 * Exposes a form ActiveX control whose data block is a FormControlData created in the constructor.
 * ToMask turns each supported ActiveXDataMaskType into a single bit at a fixed position. Each
 * property setter stores its value in DataBlock and then calls SetDataOption with the matching
 * mask type. The getters read DataBlock directly, except IsTiled, which has no stored field and
 * goes through IsDataSet and SetDataOption alone.
 */
using System;

namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents Form ActiveX Control.
    /// </summary>
    internal class FormActiveXControl : ActiveXControl
    {
        internal FormActiveXControl(Shape shape) : base(shape)
        {
            // A fresh FormControlData starts with the base defaults plus the form's own border
            // color default.
            DataBlock = new FormControlData();
        }

        public override ControlType Type
        {
            // Reported as Unknown, the same value ActiveXUtil.ToActiveType returns for a class ID
            // it cannot match.
            get { return ControlType.Unknown; }
        }

        /// <summary>
        /// Returns 1 shifted left by the property's position. Caption has position 19, giving
        /// 0x80000, and FormDrawBuffer has 27, giving 0x8000000. Positions 0, 4, 5 and 14 have no
        /// case, and every type without a case returns 0.
        /// </summary>
        internal override int ToMask(ActiveXDataMaskType type)
        {
            // The id values are bit positions, so they must stay unique. Two cases sharing an id
            // would give masks that cannot be told apart.
            int id;
            switch (type)
            {
                case ActiveXDataMaskType.BackColor:
                    {
                        id = 1;
                        break;
                    }
                case ActiveXDataMaskType.ForeColor:
                    {
                        id = 2;
                        break;
                    }
                case ActiveXDataMaskType.FormNextAvailableID:
                    {
                        id = 3;
                        break;
                    }
                case ActiveXDataMaskType.FormBooleanProperties:
                    {
                        id = 6;
                        break;
                    }
                case ActiveXDataMaskType.BorderStyle:
                    {
                        id = 7;
                        break;
                    }
                case ActiveXDataMaskType.MousePointer:
                    {
                        id = 8;
                        break;
                    }
                case ActiveXDataMaskType.ScrollBars:
                    {
                        id = 9;
                        break;
                    }
                case ActiveXDataMaskType.FormDisplayedSize:
                    {
                        id = 10;
                        break;
                    }
                case ActiveXDataMaskType.Size:
                    {
                        id = 11;
                        break;
                    }
                case ActiveXDataMaskType.FormScrollPosition:
                    {
                        id = 12;
                        break;
                    }
                case ActiveXDataMaskType.FormGroupCount:
                    {
                        id = 13;
                        break;
                    }
                case ActiveXDataMaskType.MouseIcon:
                    {
                        id = 15;
                        break;
                    }
                case ActiveXDataMaskType.FormCycle:
                    {
                        id = 16;
                        break;
                    }
                case ActiveXDataMaskType.SpecialEffect:
                    {
                        id = 17;
                        break;
                    }
                case ActiveXDataMaskType.BorderColor:
                    {
                        id = 18;
                        break;
                    }
                case ActiveXDataMaskType.Caption:
                    {
                        id = 19;
                        break;
                    }
                case ActiveXDataMaskType.FormFont:
                    {
                        id = 20;
                        break;
                    }
                case ActiveXDataMaskType.Picture:
                    {
                        id = 21;
                        break;
                    }
                case ActiveXDataMaskType.FormZoom:
                    {
                        id = 22;
                        break;
                    }
                case ActiveXDataMaskType.PictureAlignment:
                    {
                        id = 23;
                        break;
                    }
                case ActiveXDataMaskType.PictureTiling:
                    {
                        id = 24;
                        break;
                    }
                case ActiveXDataMaskType.PictureSizeMode:
                    {
                        id = 25;
                        break;
                    }
                case ActiveXDataMaskType.FormShapeCookie:
                    {
                        id = 26;
                        break;
                    }
                case ActiveXDataMaskType.FormDrawBuffer:
                    {
                        id = 27;
                        break;
                    }
                default:
                    {
                        return 0;
                    }
            }
            return 1 << id;
        }

        /// <summary>
        /// Specifies the border style in the Form ActiveX control.
        /// </summary>
        public ControlBorderType BorderStyle
        {
            get
            {
                // The stored byte is cast back to the enum. The setter narrows the value to a
                // byte, so only values from 0 to 255 survive a round trip.
                return (ControlBorderType)DataBlock.m_BorderStyle;
            }
            set
            {
                // The value is stored first, so the data block already holds it by the time
                // SetDataOption runs.
                DataBlock.m_BorderStyle = (byte)value;
                this.SetDataOption(ActiveXDataMaskType.BorderStyle);
            }
        }

        /// <summary>
        /// Specifies the special effect in the Form ActiveX control.
        /// </summary>
        public ControlSpecialEffectType SpecialEffect
        {
            get
            {
                return (ControlSpecialEffectType)DataBlock.m_SpecialEffect;
            }
            set
            {
                // Uses the same store-then-SetDataOption order as BorderStyle, with the enum
                // narrowed to a byte.
                DataBlock.m_SpecialEffect = (byte)value;
                this.SetDataOption(ActiveXDataMaskType.SpecialEffect);
            }
        }

        /// <summary>
        /// Specifies the border OLE color in the Form ActiveX control.
        /// </summary>
        public int BorderOleColor
        {
            get
            {
                return DataBlock.m_BorderColor;
            }
            set
            {
                // The int OLE color is stored unchanged. Until this setter runs, the default set
                // by the FormControlData constructor applies.
                DataBlock.m_BorderColor = value;
                this.SetDataOption(ActiveXDataMaskType.BorderColor);
            }
        }

        /// <summary>
        /// Specifies the caption in the Form ActiveX control.
        /// </summary>
        public string Caption
        {
            get
            {
                return DataBlock.m_Caption;
            }
            set
            {
                // A null caption is stored as given, and SetDataOption is still called with
                // Caption.
                DataBlock.m_Caption = value;
                this.SetDataOption(ActiveXDataMaskType.Caption);
            }
        }

        /// <summary>
        /// Specifies the picture in the Form ActiveX control.
        /// </summary>
        public byte[] Picture
        {
            get
            {
                return DataBlock.m_Picture;
            }
            set
            {
                // The caller's array is kept by reference, so later edits to that array show
                // through this property.
                DataBlock.m_Picture = value;
                this.SetDataOption(ActiveXDataMaskType.Picture);
            }
        }

        /// <summary>
        /// Specifies the picture alignment in the Form ActiveX control.
        /// </summary>
        public ControlPictureAlignmentType PictureAlignment
        {
            get
            {
                return (ControlPictureAlignmentType)DataBlock.m_PictureAlignment;
            }
            set
            {
                DataBlock.m_PictureAlignment = (byte)value;
                this.SetDataOption(ActiveXDataMaskType.PictureAlignment);
            }
        }

        /// <summary>
        /// Specifies the picture tiling in the Form ActiveX control.
        /// </summary>
        public bool IsTiled
        {
            get
            {
                // Tiling has no DataBlock field. Its value is whatever IsDataSet reports for
                // PictureTiling, which ToMask places at bit 24.
                return this.IsDataSet(ActiveXDataMaskType.PictureTiling);
            }
            set
            {
                // The boolean is passed on as it is, so false is forwarded too.
                this.SetDataOption(ActiveXDataMaskType.PictureTiling, value);
            }
        }

        /// <summary>
        /// Specifies the Picture size type in the Form ActiveX control.
        /// </summary>
        public ControlPictureSizeMode PictureSizeMode
        {
            get
            {
                return (ControlPictureSizeMode)DataBlock.m_PictureSizeMode;
            }
            set
            {
                // Narrowed to a byte, like the other enum-backed properties.
                DataBlock.m_PictureSizeMode = (byte)value;
                this.SetDataOption(ActiveXDataMaskType.PictureSizeMode);
            }
        }
    }
}
