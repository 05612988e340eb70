/// <summary>
/// Positions a node's root child: if that root already has a non-zero horizontal value, the node is
/// rebound to the root's next sibling first. Text-style roots are laid out through LineBreaker2,
/// and the measured font, runs, width, height and spacing are written back; other roots are sized
/// by SizeResolver. The vertical position then comes from the text extent or the node's gap, and
/// the horizontal position from the node's pivot adjusted by mode.
/// </summary>
internal sealed class ElementArranger {
    public static void ArrangeElement(TextLayoutEngine3 engine, IPropertySet node) {
        // A null node, or a node without a root, is left untouched.
        if (node == null) {
            return;
        }
        IPropertySet root = node.Root();
        if (root != null) {
            if (root.Horizontal() != CssValue.Zero) {
                IPropertySet next = root.Next();
                node.Root(next);
                root = next;
            }
            FilterLengthExtensions.ApplyNodeBounds(root, node);
            float? floats = null;
            if (root is IStyleSettings) {
                IStyleSettings settings = root as IStyleSettings;
                TextRunBuilder builder = new TextRunBuilder();
                builder.Visit(settings);
                // An empty list is stored first, so the ToList call below never gets null.
                if (settings.GetTabStops() == null) {
                    settings.SetTabStops(new System.Collections.Generic.List<TextSegment8>());
                }
                TextLayoutInfo layout = LineBreaker2.BreakLines(System.Linq.Enumerable.ToList<TextSegment8>(settings.GetTabStops()), settings.Style(), engine, CssValue.Zero, settings.GetLineWidth(), settings.GetIndent());
                settings.SetAlignment(layout.GetFont());
                settings.SetTabStops(layout.GetRuns());
                settings.Front((CssValue)layout.GetWidth());
                settings.Host((CssValue)layout.GetHeight());
                settings.Opacity(new System.Nullable<float>(layout.GetSpacing()));
                floats = LineLayout.FindExtent(node, (System.Collections.Generic.IEnumerable<NodeKind8>)new NodeKind8[1] { NodeKind8.Text });
            } else {
                SizeResolver.ApplyFilterSize(root);
            }
            // Text roots with a non-zero extent are aligned by baseline: an extent of 20 and a
            // baseline of 15 give a vertical value of 5.
            if (root is IStyleSettings && floats.HasValue && floats.Value != 0f) {
                root.Vertical((CssValue)(floats.Value - root.GetBaseline().Value));
            } else {
                root.Vertical(node.Gap());
            }
            root.Horizontal(node.Pivot());
            // In mode 0 the weight is subtracted and the method returns early, which skips the
            // stretch and the text adjustment below.
            if (node.Style().GetMode() == 0) {
                root.Horizontal(root.Horizontal() - root.Weight());
                return;
            } else {
                root.Horizontal(root.Horizontal() + node.Stretch());
            }
            if (root is IStyleSettings) {
                // For text roots this adds the difference between weight and front to the
                // horizontal value.
                root.Horizontal(root.Horizontal() + (root.Weight() - root.Front()));
            }
        }
    }
}
