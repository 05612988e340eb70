/*
 * Output formats 0 to 2, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum OutputFormatValue {
        DefaultPrint,
        PowerPointSlideShow,
        HtmlOrGifOutput,
        Undefined = int.MinValue,
    }
}
