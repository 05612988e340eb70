/*
 * Builds a layered layout tree from a tree of property sets, using style values such as z-index,
 * positioning, float, opacity and transforms. CreateNode walks an element's children through two
 * lambdas that call each other. Children that need their own layer become child LayoutNodes.
 * Certain embedded kinds are wrapped in a LayoutWrapper. The rest stay in the element's parts and
 * are recorded in left or right index lists. The LayoutNode constructor then sorts child nodes
 * into Hidden, Flowing and Floating by their Order, and BuildLayout puts a page list's extents
 * into a LayoutSection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LayoutBuilder {
    /// <summary>
    /// A layer in the tree; Items, Tails and Extras come from CreateNode, while Hidden, Flowing and
    /// Floating hold child layers grouped by the sign of Order.
    /// </summary>
    internal class LayoutNode {
        public System.Collections.Generic.List<IPropertySet> Items;

        public System.Collections.Generic.List<LayoutBuilder.LayoutNode> Tails;

        public System.Collections.Generic.List<LayoutBuilder.LayoutNode> Hidden;

        public System.Collections.Generic.List<LayoutBuilder.LayoutNode> Flowing;

        public System.Collections.Generic.List<LayoutBuilder.LayoutNode> Floating;

        public System.Collections.Generic.List<IPropertySet> Extras;

        /// <summary>
        /// Stacking order taken from the element's z-index, with inherit meaning 0. Negative, zero
        /// and positive values choose which child list a node joins.
        /// </summary>
        public long Order;

        private IPropertySet element;

        public LayoutNode() {
            Items = new System.Collections.Generic.List<IPropertySet>();
            Tails = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Hidden = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Flowing = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Floating = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Extras = new System.Collections.Generic.List<IPropertySet>();
        }

        /// <summary>
        /// Takes Items, Tails and Extras from the lists built by CreateNode. It places the child
        /// nodes in b by Order: negatives go to Hidden in sorted order, zeros to Flowing in arrival
        /// order, and positives to Floating in sorted order.
        /// </summary>
        private LayoutNode(IPropertySet a, System.Collections.Generic.IEnumerable<LayoutBuilder.LayoutNode> b, System.Collections.Generic.List<IPropertySet> c, System.Collections.Generic.List<LayoutBuilder.LayoutNode> d, System.Collections.Generic.List<IPropertySet> e) {
            SetElement (a);
            Items = c;
            Tails = d;
            Hidden = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Flowing = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Floating = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            Extras = new System.Collections.Generic.List<IPropertySet>();
            Extras = e;
            foreach (LayoutNode f in b) {
                if (f.Order < 0) {
                    InsertOrdered (Hidden, f);
                } else if (f.Order == 0) {
                    Flowing.Add (f);
                } else {
                    InsertOrdered (Floating, f);
                }
            }

            {
                var g = a.Style().GetZIndex();
                // Repeats what SetElement did above, so Order matches the element's z-index even
                // if the element changes in between.
                Order = g.IsInherit() ? 0 : (int) g;
            }
        }

        public IPropertySet GetElement() {
            return element;
        }

        /// <summary>
        /// Order is derived from the element here, so replacing the element also resets the node's
        /// layer bucket.
        /// </summary>
        public void SetElement(IPropertySet a) {
            element = a;
            var b = GetElement().Style().GetZIndex();
            Order = b.IsInherit() ? 0 : (int) b;
        }

        /// <summary>
        /// True only when all six lists are empty; the element and Order are not checked.
        /// </summary>
        public bool IsEmpty() {
            return Items.Count + Tails.Count + Hidden.Count + Flowing.Count + Floating.Count + Extras.Count == 0;
        }

        /// <summary>
        /// With b true the node is appended to its bucket unsorted, keeping the caller's order.
        /// With b false, Hidden and Floating keep Order sorting, while Flowing is always appended.
        /// </summary>
        public void Place(LayoutBuilder.LayoutNode a, bool b) {
            if (a.Order < 0) {
                if (b) {
                    Hidden.Insert (Hidden.Count, a);
                } else
                    InsertOrdered (Hidden, a);

            } else if (a.Order == 0) {
                if (b) {
                    Flowing.Insert (Flowing.Count, a);
                } else {
                    Flowing.Add (a);
                }
            } else {
                if (b) {
                    Floating.Insert (Floating.Count, a);
                } else
                    InsertOrdered (Floating, a);
            }
        }

        private static void InsertOrdered(System.Collections.Generic.List<LayoutBuilder.LayoutNode> a, LayoutBuilder.LayoutNode b) {
            // The comparison returns 1 only when d's Order is greater and never returns 0. A
            // negative result therefore marks an insertion point, which ~ turns back into an
            // index.
            int c = ListExtensions.BinarySearchWith (a, b, (d, e) => d.Order > e.Order ? 1 : -1);
            if (c < 0)
                c = ~c;
            a.Insert (c, b);
        }

        /// <summary>
        /// Every extent after the first is inserted into the section sorted by Order, the first
        /// extent becomes the section's child, and the section element comes from opening b as a
        /// content writer.
        /// </summary>
        public static LayoutBuilder.LayoutSection BuildLayout(IPageList b, int c) {
            IPropertySet a = null;
            LayoutBuilder.LayoutSection h = new LayoutBuilder.LayoutSection();
            foreach (var f in b.Extent().Skip (1)) {
                a = f;
                h.Place (CreateNode (a, c), false);
            }
            h.SetChild (CreateNode (b.Extent()[0], c));
            h.SetElement (((IContentWriter)b).Open (new ElementNode5.ChildList()));
            return h;
        }

        public static LayoutBuilder.LayoutNode CreateNode(IPropertySet a, int b) {
            return CreateNode (a, b, null, false);
        }

        public static LayoutBuilder.LayoutNode CreateNode(IPropertySet a, int b, System.Collections.Generic.List<LayoutBuilder.LayoutNode> c) {
            return CreateNode (a, b, c, false);
        }

        /// <summary>
        /// c collects nodes lifted out of this subtree, and d marks a call made for a floated or
        /// relatively positioned element. When c is null it aliases overflowing, so lifted nodes
        /// become this node's own children.
        /// </summary>
        public static LayoutBuilder.LayoutNode CreateNode(IPropertySet a, int b, System.Collections.Generic.List<LayoutBuilder.LayoutNode> c, bool d) {
            System.Collections.Generic.List<LayoutBuilder.LayoutNode> overflowing = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            if (c == null)
                c = overflowing;
            System.Collections.Generic.List<IPropertySet> leftIndices = new System.Collections.Generic.List<IPropertySet>();
            System.Collections.Generic.List<LayoutBuilder.LayoutNode> tails = new System.Collections.Generic.List<LayoutBuilder.LayoutNode>();
            System.Collections.Generic.List<IPropertySet> rightIndices = new System.Collections.Generic.List<IPropertySet>();

            // Returns the index of the first cached or dirty item whose style order is greater
            // than order. It returns start when it meets an equal order first, or when no item is
            // greater. Example: orders [1, 3] with start 2 give 1 for order 2, but 2 for order 3.
            // Callers pass start only when it has a value.
            System.Func<System.Collections.Generic.List<IPropertySet>, int, int?, int> findIndex = (list, order, start) => {
                var result = start.Value;
                for (var i = 0; i < list.Count; i++) {
                    var item = list[i];
                    if (item.IsCached() || item.IsDirty()) {
                        if (item.Style().GetOrder() > order)
                            return i;

                        if (item.Style().GetOrder() == order)
                            return result;
                    }
                }

                return result;
            };

            // Declared before visitor so the visitor lambda can capture it and recurse into
            // transform once it is assigned.
            System.Func<IPropertySet, IPropertySet> transform = null;

            // Returns the element to keep in its parent's parts, or null when it was moved into a
            // node list instead.
            System.Func<IPropertySet, IPropertySet> visitor = element => {
                if (element is SpriteDecorator decorator) {
                    element = decorator.ApplyPendingTarget();
                }

                // Applies when both the element and its first child match fixed names. If the
                // first child is not split, the velocity becomes (Horizontal, Horizontal +
                // Stretch), for example (10, 15) for 10 and 5, and that child moves to the end of
                // the extent.
                if (element.Extent().Count > 0 && element.Extent()[0].Name() == StringDecoder2.GetString(1580393926) && element.Name() == StringDecoder2.GetString(1580393505)) {
                    var first = element.Extent()[0];
                    if (!first.IsSplit()) {
                        element.Velocity (System.Tuple.Create ((float)first.Horizontal(), (float)(first.Horizontal() + first.Stretch())));
                        if (element.Extent().Count > 1) {
                            element.Extent().RemoveAt (0);
                            element.Extent().Add (first);
                        }
                    }
                }

                var style = element.Style();
                // && binds before ||. The element gets its own node if it is non-static with an
                // explicit z-index, has opacity below 1, has a transform, is fixed, or is cached
                // with an explicit z-index.
                if (style.GetPositioning() != DisplayKind.Static && !style.GetZIndex().IsInherit() || (float)style.GetOpacity() < 1f || style.HasTransform() || style.GetPositioning() == DisplayKind.Fixed || element.IsCached() && !style.GetZIndex().IsInherit()) {
                    c.Add (CreateNode (element, b));
                } else {
                    var floating = style.GetFloat() != 0 || style.GetClear() != 0;
                    if (style.GetPositioning() != DisplayKind.Static) {
                        // Inside a floated or relative subtree, relatively positioned elements
                        // stay in that subtree's overflowing list instead of being lifted to c.
                        if (d && style.GetPositioning() == DisplayKind.Relative)
                            overflowing.Insert (overflowing.Count, CreateNode (element, b, overflowing, true));
                        else if (floating)
                            c.Add (CreateNode (element, b));
                        else
                            c.Insert (c.Count, CreateNode (element, b, c));
                    } else if (floating) {
                        // Floats and clears build their subtree with d set, so their own relative
                        // or floating descendants stay inside them.
                        if (d)
                            overflowing.Add (CreateNode (element, b, c, true));
                        else
                            c.Add (CreateNode (element, b, c, true));
                    } else if (element.IsEnabled()) {
                        // Enabled elements become tail nodes and are dropped from the parent's
                        // parts, because the visitor returns null for them.
                        tails.Add (CreateNode (element, b, c, d));
                    } else {
                        if (element is IPageSource || element is IRenderable6 || element is IEmbeddedContent) {
                            // These element kinds are replaced in the parent's parts by a wrapper
                            // that carries their layout node.
                            return new LayoutBuilder.LayoutWrapper (CreateNode (element, b, c, d));
                        }

                        // Animated elements are indexed on both sides and IExtendedWriter elements
                        // only on the right. The start positions are the list sizes taken before
                        // the element's own children add entries.
                        int? left = null, right = null;
                        if (element.IsAnimated()) {
                            left = leftIndices.Count;
                            right = rightIndices.Count;
                        } else if (element is IExtendedWriter) {
                            left = null;
                            right = rightIndices.Count;
                        } else {
                            left = null;
                            right = null;
                        }

                        // Children are transformed first, so entries they add land after the
                        // positions saved above.
                        element = transform (element);
                        // Cached or dirty elements are placed by style order. Others go at the
                        // saved position, ahead of any entries their descendants added.
                        if (element.IsCached() || element.IsDirty()) {
                            if (left.HasValue) {
                                int position = findIndex (leftIndices, element.Style().GetOrder(), left);
                                leftIndices.Insert (position, element);
                            }

                            if (right.HasValue) {
                                int position = findIndex (rightIndices, element.Style().GetOrder(), right);
                                rightIndices.Insert (position, element);
                            }

                        } else {
                            if (left.HasValue) {
                                leftIndices.Insert (left.Value, element);
                            }

                            if (right.HasValue) {
                                rightIndices.Insert (right.Value, element);
                            }

                        }

                        return element;
                    }
                }

                return null;
            };

            transform = element => {
                // Only content writers and opaque elements have their children visited. Their
                // parts are replaced by the kept children in extent order.
                if (element is IContentWriter || element.IsOpaque()) {
                    System.Collections.Generic.List<IPropertySet> parts = new System.Collections.Generic.List<IPropertySet>();
                    foreach (var child in element.Extent()) {
                        var visited = visitor (child);
                        if (visited == null)
                            continue;
                        parts.Add (visited);
                    }

                    element.Parts (parts);
                }

                return element;
            };

            a = transform (a);
            // The left indices become Items, tails become Tails, and right indices become Extras,
            // while the overflowing nodes are bucketed by the constructor.
            return new LayoutBuilder.LayoutNode(a, overflowing, leftIndices, tails, rightIndices);
        }
    }

    /// <summary>
    /// Root layer returned by BuildLayout. The first extent is kept separately as the child, and
    /// the width, height and depth values are only stored here.
    /// </summary>
    internal sealed class LayoutSection : LayoutBuilder.LayoutNode {
        private LayoutBuilder.LayoutNode child;

        private float width;

        private float height;
        private float depth;

        public LayoutBuilder.LayoutNode GetChild() {
            return child;
        }

        public void SetChild(LayoutBuilder.LayoutNode a) {
            child = a;
        }

        public float GetWidth() {
            return width;
        }

        public void SetWidth(float a) {
            width = a;
        }

        public float GetHeight() {
            return height;
        }

        public void SetHeight(float a) {
            height = a;
        }

        public float GetDepth() {
            return depth;
        }

        public void SetDepth(float a) {
            depth = a;
        }
    }

    internal sealed partial class LayoutWrapper : IPropertySet, System.IDisposable {
        /// <summary>
        /// The layout node built for the wrapped element, set once in the constructor.
        /// </summary>
        private LayoutBuilder.LayoutNode node;

        private IPropertySet target;

        public LayoutWrapper(LayoutBuilder.LayoutNode a) {
            SetNode (a);
        }

        public LayoutBuilder.LayoutNode GetNode() {
            return node;
        }

        private void SetNode(LayoutBuilder.LayoutNode a) {
            node = a;
        }

        public IPropertySet Target() {
            return target;
        }

        public void Target(IPropertySet a) {
            target = a;
        }

        /// <summary>
        /// The shorter overloads pass 0 for missing offsets and false for missing flags.
        /// </summary>
        public void Translate() {
            Translate(0f, 0f, false, false);
        }

        public void Translate(float a) {
            Translate(a, 0f, false, false);
        }

        public void Translate(float a, float b) {
            Translate(a, b, false, false);
        }

        public void Translate(float a, float b, bool c) {
            Translate(a, b, c, false);
        }

        public void Shift(float a, float b) {
            Shift(a, b, false);
        }

        public void Dispose() {
        }
    }
}
