/*
 * Flag values identical to SnapSettings member for member, e.g. SnapToGrid 2 and SnapDisabled
 * 32768, so a cast between the two keeps every bit.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum SnapSettingsValue {
        SnapToNothing = 0,
        SnapToRulerSubdivisions = 1,
        SnapToGrid = 2,
        SnapToGuides = 4,
        SnapToSelectionHandles = 8,
        SnapToVertices = 16,
        SnapToConnectionPoints = 32,
        SnapToTheVisibleEdgesOfShapes = 256,
        SnapToAlignmentBox = 512,
        SnapToShapeExtensionsOptions = 1024,
        SnapDisabled = 32768,
        SnapToIntersections = 65536,
        Undefined = int.MinValue,
    }
}
