/*
 * Object types 0, 1, 2, 4 and 8, with Undefined at int.MinValue; 3 is unnamed.
 */
namespace Aspose.Diagram {
    public enum ObjTypeValue {
        DrawingContext,
        ShapePlaceable,
        ShapeRoutable,
        ShapeNotPlaceableNotRoutable = 4,
        ShapePlaceableRoutable = 8,
        Undefined = int.MinValue,
    }
}
