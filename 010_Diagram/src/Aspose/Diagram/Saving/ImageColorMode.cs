/*
 * Image color modes None, Grayscale and BlackAndWhite, numbered 0 to 2.
 */
namespace Aspose.Diagram.Saving {
    public enum ImageColorMode {
        None,
        Grayscale,
        BlackAndWhite,
    }
}
