/*
 * A style collection item whose root node is a StyleRootNode carrying the style's fixed
 * string-table name and the given parent. Its LayoutBox is built on that same root node. It also
 * holds a fill color through a plain getter and setter, and IsBorderless always returns false.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
internal sealed class ThemedShapeStyle : CollectionItem {

    private ParentContext rootNode;

    private LayoutBox layoutBox;

    private Color fillColor;

    public ThemedShapeStyle(ParentContext parent) : base() {
        // rootNode must be assigned before the LayoutBox is built. The LayoutBox takes its node
        // from __n7cadf520b0df4afbf2bf68dd(), which returns rootNode, so swapping the two lines
        // would hand it null.
        rootNode = new ThemedShapeStyle.StyleRootNode(this, parent);
        layoutBox = new LayoutBox(__n7cadf520b0df4afbf2bf68dd());
    }

    public LayoutBox GetStyleSet() {
        return layoutBox;
    }

    public Color GetFillColor() {
        return fillColor;
    }

    public void SetFillColor(Color color) {
        fillColor = color;
    }

    internal bool IsBorderless() {
        return false;
    }

    internal override ParentContext __n7cadf520b0df4afbf2bf68dd() {
        return rootNode;
    }

    internal override string GetStyleName() {
        return StringTable.GetString2(-231445763);
    }

    internal sealed class StyleRootNode : ParentContext {

        private ThemedShapeStyle owner;

        /// <summary>
        /// The base receives the owner's style name, which here is always the same string-table
        /// value.
        /// </summary>
        internal StyleRootNode(ThemedShapeStyle owner, ParentContext parent) : base(owner.GetStyleName(), parent) {
            this.owner = owner;
        }

        /// <summary>
        /// Builds a root node with no parent node.
        /// </summary>
        internal StyleRootNode(ThemedShapeStyle owner) : this(owner, (ParentContext) null) {
        }
    }
}
