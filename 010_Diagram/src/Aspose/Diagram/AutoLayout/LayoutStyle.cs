/*
 * Four auto-layout styles numbered 0 to 3, FlowChart first.
 */
namespace Aspose.Diagram.AutoLayout {
    public enum LayoutStyle {
        FlowChart,
        CompactTree,
        Radial,
        Circular,
    }
}
