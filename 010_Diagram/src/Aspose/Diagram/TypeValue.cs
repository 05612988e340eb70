/*
 * Shape kinds Group 0 to Foreign 3, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum TypeValue {
        Group,
        Shape,
        Guide,
        Foreign,
        Undefined = int.MinValue,
    }
}
