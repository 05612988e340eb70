/*
 * Input formats numbered 0 to 15 in declaration order, Vdx first and Svg last.
 */
namespace Aspose.Diagram {
    public enum LoadFileFormat {
        Vdx,
        Vsd,
        Vsx,
        Vss,
        Vtx,
        Vst,
        Vdw,
        Vsdx,
        Vstx,
        Vssx,
        Vsdm,
        Vssm,
        Vstm,
        Html,
        Mermaid,
        Svg,
    }
}
