/*
 * Place depth choices 0 to 3, PageDefault first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PlaceDepthValue {
        PageDefault,
        Medium,
        Deep,
        Shallow,
        Undefined = int.MinValue,
    }
}
