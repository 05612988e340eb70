/*
 * Keeps a list of SvgTransform items that can copy itself item by item and turns itself into text
 * through SerializerRegistry.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Represents a list of SVG transforms.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGTransformList")]
[Scope(ElementKind.Svg)]
internal sealed class TransformList : TrackedList<SvgTransform> {
    /// <summary>
    /// Appends each item's own CreateInstance result rather than the item itself.
    /// </summary>
    internal override object CreateInstance() {
        TransformList item = new TransformList();
        foreach (SvgTransform transform in this) {
            item.AppendItem((SvgTransform)transform.CreateInstance());
        }
        return item;
    }

    /// <summary>
    /// Marks the copied list, each transform in it, and each transform's Matrix with the
    /// NameChanged flag.
    /// </summary>
    internal override FlaggedDisposable Clone3() {
        TransformList item = (TransformList)CreateInstance();
        item.flags.SetFlag(Node4.NodeMutationEvents.NameChanged, true);
        foreach (SvgTransform transform in item) {
            transform.flags.SetFlag(Node4.NodeMutationEvents.NameChanged, true);
            transform.Matrix.flags.SetFlag(Node4.NodeMutationEvents.NameChanged, true);
        }
        return item;
    }

    public override string ToString() {
        return SerializerRegistry.Serialize<TransformList>(this);
    }
}
