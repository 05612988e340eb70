/*
 * Maps HTML direction and alignment keywords to cell enums, ignoring case. Unknown words fall back
 * to Context or General, "middle" is treated like "center", and a null argument throws on ToLower.
 */
using System;

namespace Aspose.Cells.HTML
{
    class HtmlEnumHelper
    {
        internal static TextDirectionType ParseTextDirectionType(string type)
        {
            switch (type.ToLower())
            {
                case "ltr":
                    return TextDirectionType.LeftToRight;
                case "rtl":
                    return TextDirectionType.RightToLeft;
                default:
                    return TextDirectionType.Context;
            }
        }

        internal static TextAlignmentType ParseAlignmentType(string type)
        {
            switch (type.ToLower())
            {
                case "left":
                    return TextAlignmentType.Left;
                case "right":
                    return TextAlignmentType.Right;
                case "center":
                    return TextAlignmentType.Center;
                case "justify":
                    return TextAlignmentType.Justify;
                case "middle":
                    return TextAlignmentType.Center;
                case "top":
                    return TextAlignmentType.Top;
                case "bottom":
                    return TextAlignmentType.Bottom;

                default:
                    return TextAlignmentType.General;
            }
        }
    }
}
