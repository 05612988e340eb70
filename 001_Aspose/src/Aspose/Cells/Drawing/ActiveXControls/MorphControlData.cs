/*
 * Extends the shared ActiveX data block with text, list and column fields, most of which start
 * from field initializers. The constructor overwrites three inherited defaults. The static ToMask
 * gives each property a single bit at a fixed position. A separate column-info mask,
 * m_ColumnInfoPropMask, is kept through IsColumnInfoSet and SetColumnInfo. Copy copies the base
 * fields first and then every field declared here.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
    /// <summary>
    /// Represents Morph ActiveX Control Data Blocks.
    /// </summary>
    internal class MorphControlData : ActiveXControlData
    {
        internal int m_MaxLength;
        internal byte m_ScrollBarType;
        internal byte m_DisplayStyle;
        internal char m_PasswordChar;
        internal int m_ListWidth;
        /// <summary>
        /// Field initializers run before the base constructor, and the constructor body runs after
        /// it, so both these initial values and the body's assignments take effect.
        /// </summary>
        internal int m_BoundColumn = 1;
        internal int m_TextColumn = -1;
        internal int m_ColumnCount = 1;
        internal int m_ListRows = 8;
        internal int m_CColumnInfo = 0;
        /// <summary>
        /// m_MatchEntry starts at 2 and m_ListRows at 8. m_BoundColumn and m_ColumnCount start at
        /// 1, and the other list byte settings start at 0.
        /// </summary>
        internal byte m_MatchEntry = 2;
        internal byte m_ListStyle = 0;
        internal byte m_ShowDropButtonWhen = 0;
        internal byte m_DropButtonStyle = 0;
        internal byte m_MultiSelect;
        internal string m_Value;
        internal string m_GroupName;
        internal int m_ColumnInfoPropMask;
        /// <summary>
        /// Starts at -1, the same initial value as m_TextColumn.
        /// </summary>
        internal int m_ColumnWidth = -1;



        internal MorphControlData()
        {
            // Replaces the base defaults for the flag word, special effect and back color, because
            // this body runs after the base constructor has set them.
            m_VariousPropertyBits = 0x2C80081B;
            m_SpecialEffect = 2;
            m_BackColor = -2147483643;
        }

        /// <summary>
        /// Static, unlike the instance ToMask of the control classes. It returns 1 shifted by a
        /// fixed position: VariousPropertyBits is 0, giving 1; Size is 8, giving 0x100; and
        /// GroupName is 30, giving 0x40000000. Position 19 has no case, and any type without a case
        /// returns 0.
        /// </summary>
        internal static int ToMask(ActiveXDataMaskType type)
        {
            // The highest position used is 30, so every mask stays a positive int. Position 31
            // would set the sign bit, and the mask would become negative.
            int id;
            switch (type)
            {
                case ActiveXDataMaskType.VariousPropertyBits:
                    {
                        id = 0;
                        break;
                    }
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
                case ActiveXDataMaskType.MaxLength:
                    {
                        id = 3;
                        break;
                    }
                case ActiveXDataMaskType.BorderStyle:
                    {
                        id = 4;
                        break;
                    }
                case ActiveXDataMaskType.ScrollBars:
                    {
                        id = 5;
                        break;
                    }
                case ActiveXDataMaskType.DisplayStyle:
                    {
                        id = 6;
                        break;
                    }
                case ActiveXDataMaskType.MousePointer:
                    {
                        id = 7;
                        break;
                    }
                case ActiveXDataMaskType.Size:
                    {
                        id = 8;
                        break;
                    }
                case ActiveXDataMaskType.PasswordChar:
                    {
                        id = 9;
                        break;
                    }
                case ActiveXDataMaskType.ListWidth:
                    {
                        id = 10;
                        break;
                    }
                case ActiveXDataMaskType.BoundColumn:
                    {
                        id = 11;
                        break;
                    }
                case ActiveXDataMaskType.TextColumn:
                    {
                        id = 12;
                        break;
                    }
                case ActiveXDataMaskType.ColumnCount:
                    {
                        id = 13;
                        break;
                    }
                case ActiveXDataMaskType.ListRows:
                    {
                        id = 14;
                        break;
                    }
                case ActiveXDataMaskType.CColumnInfo:
                    {
                        id = 15;
                        break;
                    }
                case ActiveXDataMaskType.MatchEntry:
                    {
                        id = 16;
                        break;
                    }
                case ActiveXDataMaskType.ListStyle:
                    {
                        id = 17;
                        break;
                    }
                case ActiveXDataMaskType.ShowDropButtonWhen:
                    {
                        id = 18;
                        break;
                    }
                case ActiveXDataMaskType.DropButtonStyle:
                    {
                        id = 20;
                        break;
                    }
                case ActiveXDataMaskType.MultiSelect:
                    {
                        id = 21;
                        break;
                    }
                case ActiveXDataMaskType.Value:
                    {
                        id = 22;
                        break;
                    }
                case ActiveXDataMaskType.Caption:
                    {
                        id = 23;
                        break;
                    }
                case ActiveXDataMaskType.PicturePosition:
                    {
                        id = 24;
                        break;
                    }
                case ActiveXDataMaskType.BorderColor:
                    {
                        id = 25;
                        break;
                    }
                case ActiveXDataMaskType.SpecialEffect:
                    {
                        id = 26;
                        break;
                    }
                case ActiveXDataMaskType.MouseIcon:
                    {
                        id = 27;
                        break;
                    }
                case ActiveXDataMaskType.Picture:
                    {
                        id = 28;
                        break;
                    }
                case ActiveXDataMaskType.Accelerator:
                    {
                        id = 29;
                        break;
                    }
                case ActiveXDataMaskType.GroupName:
                    {
                        id = 30;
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
        /// Only ColumnInfoWidth has a bit, 0x01. Every other type gives 0.
        /// </summary>
        private int ToColumnInfoPropMask(ActiveXDataMaskType type)
        {
            if (type == ActiveXDataMaskType.ColumnInfoWidth)
            {
                return 0x01;
            }
            return 0;
        }

        internal bool IsColumnInfoSet(ActiveXDataMaskType type)
        {
            // For a type that maps to 0 the result is false, whatever m_ColumnInfoPropMask holds.
            return (m_ColumnInfoPropMask & this.ToColumnInfoPropMask(type)) != 0;
        }

        internal void SetColumnInfo(ActiveXDataMaskType type)
        {
            // Only ever sets bits and never clears them. A type that maps to 0 ORs in nothing and
            // leaves the mask unchanged.
            m_ColumnInfoPropMask |= this.ToColumnInfoPropMask(type);
        }

        internal override void Copy(ActiveXControlData source0, CopyOptions options)
        {
            base.Copy(source0, options);
            // The source must be a MorphControlData, or this cast throws InvalidCastException
            // after the base fields are already copied. m_ColumnInfoPropMask is copied along with
            // m_ColumnWidth, so the column-info flags carry over with the width they describe.
            MorphControlData source = (MorphControlData)source0;
            m_MaxLength = source.m_MaxLength;
            m_ScrollBarType = source.m_ScrollBarType;
            m_DisplayStyle = source.m_DisplayStyle;
            m_PasswordChar = source.m_PasswordChar;
            m_ListWidth = source.m_ListWidth;
            m_BoundColumn = source.m_BoundColumn;
            m_TextColumn = source.m_TextColumn;
            m_ColumnCount = source.m_ColumnCount;
            m_ListRows = source.m_ListRows;
            m_CColumnInfo = source.m_CColumnInfo;
            m_MatchEntry = source.m_MatchEntry;
            m_ListStyle = source.m_ListStyle;
            m_ShowDropButtonWhen = source.m_ShowDropButtonWhen;
            m_DropButtonStyle = source.m_DropButtonStyle;
            m_MultiSelect = source.m_MultiSelect;
            m_Value = source.m_Value;
            m_GroupName = source.m_GroupName;
            m_ColumnInfoPropMask = source.m_ColumnInfoPropMask;
            m_ColumnWidth = source.m_ColumnWidth;
        }
    }
}
