/*
 * Maps ActiveX control kinds to their 16-byte class IDs, name strings and font mask bits, and
 * computes alignment padding. ToActiveType identifies a control from a class ID. It asks ToGuid
 * for each candidate's bytes and compares them with the input. ToGuid and ToName are plain
 * switches over ControlType. The class ID arrays are static fields, so every caller of ToGuid
 * receives the same array instances rather than copies.
 */
namespace Aspose.Cells.Drawing.ActiveXControls
{
    internal class ActiveXUtil
    {
        /// <summary>
        /// One class ID table per control kind. ToGuid hands out these exact arrays, so writing
        /// into a returned array changes the table for every later lookup and comparison.
        /// </summary>
        internal static byte[] ClassId_Button = new byte[] { 0x40, 50, 5, 0xd7, 0x69, 0xce, 0xcd, 0x11, 0xa7, 0x77, 0, 0xdd, 1, 20, 60, 0x57 };
        internal static byte[] ClassId_ComboBox = new byte[] { 0x30, 0x1d, 210, 0x8b, 0x42, 0xec, 0xce, 0x11, 0x9e, 13, 0, 170, 0, 0x60, 2, 0xf3 };
        internal static byte[] ClassId_CheckBox = new byte[] { 0x40, 0x1d, 210, 0x8b, 0x42, 0xec, 0xce, 0x11, 0x9e, 13, 0, 170, 0, 0x60, 2, 0xf3 };
        internal static byte[] ClassId_ListBox = new byte[] { 0x20, 0x1d, 210, 0x8b, 0x42, 0xec, 0xce, 0x11, 0x9e, 13, 0, 170, 0, 0x60, 2, 0xf3 };
        internal static byte[] ClassId_TextBox = new byte[] { 0x10, 0x1d, 210, 0x8b, 0x42, 0xec, 0xce, 0x11, 0x9e, 13, 0, 170, 0, 0x60, 2, 0xf3 };
        internal static byte[] ClassId_Spinner = new byte[] { 0xb0, 0x6f, 0x17, 0x79, 0xf2, 0xb7, 0xce, 0x11, 0x97, 0xef, 0, 170, 0, 0x6d, 0x27, 0x76 };
        internal static byte[] ClassId_RadioButton = new byte[] { 80, 0x1d, 210, 0x8b, 0x42, 0xec, 0xce, 0x11, 0x9e, 13, 0, 170, 0, 0x60, 2, 0xf3 };
        internal static byte[] ClassId_Label = new byte[] { 0x23, 0x9e, 140, 0x97, 0xb0, 0xd4, 0xce, 0x11, 0xbf, 0x2d, 0, 170, 0, 0x3f, 0x40, 0xd0 };
        internal static byte[] ClassId_Image = new byte[] { 0x41, 0x92, 0x59, 0x4c, 0x26, 0x69, 0x1b, 0x10, 0x99, 0x92, 0, 0, 11, 0x65, 0xc6, 0xf9 };
        internal static byte[] ClassId_ToggleButton = new byte[] { 0x60, 0x1d, 210, 0x8b, 0x42, 0xec, 0xce, 0x11, 0x9e, 13, 0, 170, 0, 0x60, 2, 0xf3 };
        internal static byte[] ClassId_ScrollBar = new byte[] { 0xe0, 0x81, 0xd1, 0xdf, 0x2f, 0x5e, 0xce, 0x11, 0xa4, 0x49, 0, 170, 0, 0x4a, 0x80, 0x3d };
        internal static byte[] CLSID_StdPicture = new byte[] { 4, 0x52, 0xe3, 11, 0x91, 0x8f, 0xce, 0x11, 0x9d, 0xe3, 0, 170, 0, 0x4b, 0xb8, 0x51 };
        internal static byte[] ClsId_BarCode = new byte[] { 0x33, 0x70, 0x34, 0xd9, 0x12, 150, 0xd1, 0x11, 0x9d, 0x75, 0, 0xc0, 0x4f, 0xcc, 140, 220 };

        

        /// <summary>
        /// Returns the first candidate whose class ID matches the input byte for byte, or
        /// ControlType.Unknown if none matches. The input must hold at least as many bytes as the
        /// table entries, because every index of the table entry is read from it.
        /// </summary>
        internal static ControlType ToActiveType(byte[] guid)
        {
            // Only these eleven types are tried. BarCode is not among them, so its class ID
            // resolves to Unknown here, even though ToName has a name for it.
            ControlType[] arr = {ControlType.CommandButton, 
                                ControlType.ComboBox, 
                                ControlType.CheckBox, 
                                ControlType.ListBox, 
                                ControlType.TextBox,
                                ControlType.SpinButton,
                                ControlType.RadioButton,
                                ControlType.Label,
                                ControlType.Image,
                                ControlType.ToggleButton,
                                ControlType.ScrollBar
                                };
            for (int i = 0; i < arr.Length; i++)
            {
                ControlType type = arr[i];
                byte[] tguid = ActiveXUtil.ToGuid(type);
                // Several IDs share their bytes after the first and differ only in byte 0, so
                // checking bytes 0 and 15 first rejects most candidates cheaply before the full
                // loop runs.
                if (tguid[0] == guid[0] && tguid[15] == guid[15])
                {
                    bool sameGuid = true;
                    // Full comparison over the table entry's length; one mismatching byte ends the
                    // check for this candidate and moves on to the next type.
                    for (int j = 0; j < tguid.Length; j++)
                    {
                        if (tguid[j] != guid[j])
                        {
                            sameGuid = false;
                            break;
                        }
                    }
                    if (sameGuid)
                    {
                        return type;
                    }
                }
            }
            return ControlType.Unknown;
        }

        /// <summary>
        /// Returns the shared static array for the type, not a copy. BarCode, Unknown and any other
        /// type without a case give null.
        /// </summary>
        internal static byte[] ToGuid(ControlType type)
        {
            switch (type)
            {
                case ControlType.CommandButton:
                    {
                        return ActiveXUtil.ClassId_Button;
                    }
                case ControlType.ComboBox:
                    {
                        return ActiveXUtil.ClassId_ComboBox;
                    }
                case ControlType.CheckBox:
                    {
                        return ActiveXUtil.ClassId_CheckBox;
                    }
                case ControlType.ListBox:
                    {
                        return ActiveXUtil.ClassId_ListBox;
                    }
                case ControlType.TextBox:
                    {
                        return ActiveXUtil.ClassId_TextBox;
                    }
                case ControlType.SpinButton:
                    {
                        return ActiveXUtil.ClassId_Spinner;
                    }
                case ControlType.RadioButton:
                    {
                        return ActiveXUtil.ClassId_RadioButton;
                    }
                case ControlType.Label:
                    {
                        return ActiveXUtil.ClassId_Label;
                    }
                case ControlType.Image:
                    {
                        return ActiveXUtil.ClassId_Image;
                    }
                case ControlType.ToggleButton:
                    {
                        return ActiveXUtil.ClassId_ToggleButton;
                    }
                case ControlType.ScrollBar:
                    {
                        return ActiveXUtil.ClassId_ScrollBar;
                    }
            }
            return null;
        }

        /// <summary>
        /// CommandButton maps to "Button", SpinButton to "Spinner" and BarCode to "BarCodeCtrl".
        /// Every type without a case falls back to "ActiveX", so the result is never null.
        /// </summary>
        internal static string ToName(ControlType type)
        {
            switch (type)
            {
                case ControlType.CommandButton:
                    {
                        return "Button";
                    }
                case ControlType.ComboBox:
                    {
                        return "ComboBox";
                    }
                case ControlType.CheckBox:
                    {
                        return "CheckBox";
                    }
                case ControlType.ListBox:
                    {
                        return "ListBox";
                    }
                case ControlType.TextBox:
                    {
                        return "TextBox";
                    }
                case ControlType.SpinButton:
                    {
                        return "Spinner";
                    }
                case ControlType.RadioButton:
                    {
                        return "RadioButton";
                    }
                case ControlType.Label:
                    {
                        return "Label";
                    }
                case ControlType.Image:
                    {
                        return "Image";
                    }
                case ControlType.ToggleButton:
                    {
                        return "ToggleButton";
                    }
                case ControlType.ScrollBar:
                    {
                        return "ScrollBar";
                    }
                case ControlType.BarCode:
                    {
                        return "BarCodeCtrl";
                    }
            }
            return "ActiveX";
        }

        /// <summary>
        /// Returns one distinct bit per font-related property, and the values skip 0x08. Any other
        /// type yields 0, which neither tests nor sets anything when combined with a mask.
        /// </summary>
        internal static int ToFontMask(ActiveXDataMaskType type)
        {
            switch (type)
            {
                case ActiveXDataMaskType.FontName:
                    {
                        return 0x01;
                    }
                case ActiveXDataMaskType.FontEffects:
                    {
                        return 0x02;
                    }
                case ActiveXDataMaskType.FontHeight:
                    {
                        return 0x04;
                    }
                case ActiveXDataMaskType.FontCharset:
                    {
                        return 0x10;
                    }
                case ActiveXDataMaskType.FontPitchAndFamily:
                    {
                        return 0x20;
                    }
                case ActiveXDataMaskType.ParagraphAlignment:
                    {
                        return 0x40;
                    }
                case ActiveXDataMaskType.FontWeight:
                    {
                        return 0x80;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Returns how many bytes to add to offset to reach the next multiple of 2 when bytes is 2,
        /// or of 4 for any other value of bytes. Offsets that are already aligned give 0.
        /// </summary>
        internal static int GetPadding(int offset, int bytes)
        {
            if (bytes == 2)
            {
                // Example: offset 7 with bytes 2 gives 1, reaching 8.
                if ((offset % 2) != 0)
                {
                    return 1;
                }
            }
            else
            {
                // Example: offset 10 gives mod 2 and padding 2, reaching 12. Offset 13 gives mod 1
                // and padding 3, reaching 16.
                int mod = (offset % 4);
                if (mod != 0)
                {
                    return 4 - mod;
                }
            }
            return 0;
        }
    }
}
