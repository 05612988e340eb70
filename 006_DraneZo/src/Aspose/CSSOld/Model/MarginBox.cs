/*
 * Names sixteen page margin boxes: five top and five bottom including corners, then three left and
 * three right.
 */
namespace Aspose.CSSOld.Model
{
    internal enum MarginBox
    {
        TopLeftCorner,
        TopLeft,
        TopCenter,
        TopRight,
        TopRightCorner,
        BottomLeftCorner,
        BottomLeft,
        BottomCenter,
        BottomRight,
        BottomRightCorner,
        LeftTop,
        LeftMiddle,
        LeftBottom,
        RightTop,
        RightMiddle,
        RightBottom,
    }
}
