/*
 * Print orientations 0 to 2, SameAsPrinter as default, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PrintPageOrientationValue {
        SameAsPrinter,
        Portrait,
        Landscape,
        Undefined = int.MinValue,
    }
}
