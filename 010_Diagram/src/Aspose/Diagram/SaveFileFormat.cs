/*
 * Output formats numbered 0 to 25 in declaration order; casting to or from LoadFileFormat would
 * pick a different format, since Vsdx is 15 here but 7 there.
 */
namespace Aspose.Diagram {
    public enum SaveFileFormat {
        Vdx,
        Vsx,
        Vtx,
        Tiff,
        Png,
        Bmp,
        Emf,
        Jpeg,
        Pdf,
        Xps,
        Gif,
        Html,
        Svg,
        Swf,
        Xaml,
        Vsdx,
        Vstx,
        Vssx,
        Vsdm,
        Vssm,
        Vstm,
        Csv,
        Vsd,
        Vss,
        Vst,
        Drawio,
    }
}
