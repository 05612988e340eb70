/*
 * Shape place styles numbered implicitly from PlaceDefault at 0, with Undefined also implicit at
 * 28 rather than int.MinValue, so adding a member before it changes its value.
 */
namespace Aspose.Diagram {
    public enum ShapePlaceStyleValue {
        PlaceDefault,
        PlaceTopToBottom,
        PlaceToRight,
        PlaceRadial,
        PlaceBottomToTop,
        PlaceRightToLeft,
        PlaceCircular,
        /// <summary>
        /// The eight compact styles take 7 to 14.
        /// </summary>
        PlaceCompactDownRight,
        PlaceCompactRightDown,
        PlaceCompactRightUp,
        PlaceCompactUpRight,
        PlaceCompactUpLeft,
        PlaceCompactLeftUp,
        PlaceCompactLeftDown,
        PlaceCompactDownLeft,
        PlaceParentDefault,
        /// <summary>
        /// The twelve hierarchy styles follow PlaceParentDefault, 15, taking 16 to 27.
        /// </summary>
        PlaceHierarchyTopToBottomLeft,
        PlaceHierarchyTopToBottomCenter,
        PlaceHierarchyTopToBottomRight,
        PlaceHierarchyBottomToLeft,
        PlaceHierarchyBottomToCenter,
        PlaceHierarchyBottomToRight,
        PlaceHierarchyLeftToRightTop,
        PlaceHierarchyLeftToRightMiddle,
        PlaceHierarchyLeftToRightBottom,
        PlaceHierarchyRightToLeftTop,
        PlaceHierarchyRightToLeftMiddle,
        PlaceHierarchyRightToLeftBottom,
        Undefined,
    }
}
