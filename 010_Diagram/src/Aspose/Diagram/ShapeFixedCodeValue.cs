/*
 * Fixed-code values as bits 1, 2, 4, 32, 64 and 128 without a Flags attribute; 8 and 16 are
 * unnamed.
 */
namespace Aspose.Diagram {
    public enum ShapeFixedCodeValue {
        NoMoveUsingLayOutShapes = 1,
        NoMoveAndNoAllowShapesPlaced = 2,
        NoMoveAllowShapesPlaced = 4,
        IgnoreConnectionPoint = 32,
        AllowRoutingToSidesWithConnectionPoints = 64,
        NoGlueToPerimeter = 128,
        Undefined = int.MinValue,
    }
}
