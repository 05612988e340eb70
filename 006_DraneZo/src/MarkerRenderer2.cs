/// <summary>
/// Places copies of a referenced marker element onto a path. ApplyMarkers reads the node's
/// attribute named by GetMarkerKey and resolves it to a marker node. It reads the marker's size,
/// optional view box, angle and reference point, then adds one transform group per marker under the
/// given group. The subclass positions each group through DrawMarker, after which each group is
/// shifted by the negated reference point and the marker's matching children are rendered into it.
/// Nothing is added when the reference is missing or has the wrong prefix, names no known marker,
/// the path check returns zero or less, or the path has at most one point.
/// </summary>
internal abstract class MarkerRenderer2
{
    protected abstract void DrawMarker(System.Drawing.PointF[] points, TransformMatrix2 transform, float width, float height, int index, System.Nullable<float> angle);

    protected abstract string GetMarkerKey();

    internal void ApplyMarkers(ElementNode7 node, PathElement path, GroupElement2 group, System.Drawing.SizeF size, SvgRenderer renderer)
    {
        ElementNode7 marker;
        GroupElement2[] markerGroups;
        float markerWidth, markerHeight;
        int groupIndex;
        string[] viewBoxParts;
        int drawIndex, renderIndex;
        string reference;
        BoundsCalculator3 bounds;
        int clipIndex, groupCount;
        string[] separators;
        string markerKey = GetMarkerKey();
        reference = null;
        if (node.eggj.ContainsKey(markerKey))
        {
            reference = node.eggj[markerKey];
        }
        if (reference == null)
        {
            return;
        }
        // Only references that start with the expected prefix are followed; any other value is
        // ignored without error.
        if (!reference.StartsWith(StringTable5.Lookup(-844373953)))
        {
            return;
        }
        string markerId = renderer.ExtractReferenceId(reference);
        if (!renderer.GetStyleApplier().ggke().ContainsKey(markerId))
        {
            return;
        }
        if (path.__n64eb089132e564ee1e3fe61e() <= 0)
        {
            return;
        }
        marker = renderer.GetStyleApplier().ggke()[markerId];
        // Width and height default to 3 when the marker gives no value.
        markerWidth = 3f;
        if (marker.eggj.ContainsKey(StringTable5.Lookup(-844923559)))
        {
            markerWidth = renderer.GetValueResolver().bqal(marker.eggj[StringTable5.Lookup(-844923559)], string.Empty, marker);
        }
        markerHeight = 3f;
        if (marker.eggj.ContainsKey(StringTable5.Lookup(-844923529)))
        {
            markerHeight = renderer.GetValueResolver().bqal(marker.eggj[StringTable5.Lookup(-844923529)], string.Empty, marker);
        }
        bounds = new BoundsCalculator3();
        path.Accept((ElementVisitor)bounds);
        if (bounds.gmjo().PathPoints.Length > 1)
        {
            // A single group is used by default. A MaskDecorator gets one group per interior
            // point, which is the point count minus 2: a 5-point path yields 3 groups, and a
            // 2-point path yields none and returns.
            groupCount = 1;
            if (this is MaskDecorator)
            {
                groupCount = bounds.gmjo().PathPoints.Length - 2;
                if (groupCount <= 0)
                {
                    return;
                }
            }
            markerGroups = new GroupElement2[groupCount];
            for (groupIndex = 0; groupIndex < markerGroups.Length; groupIndex++)
            {
                markerGroups[groupIndex] = new GroupElement2();
                // Each group gets its own new transform, so DrawMarker and the later translation
                // act on one group only.
                markerGroups[groupIndex].__nc363e933b88a7a69dd0ba03f(new TransformMatrix2());
                group.Add(markerGroups[groupIndex]);
            }
            PathElement clipPath;
            float scale, refX, refY;
            System.Drawing.SizeF viewBoxSize;
            viewBoxSize = default(System.Drawing.SizeF);
            float parsedAngle;
            System.Drawing.RectangleF viewBox;
            System.Nullable<float> angle;
            if (marker.eggj.ContainsKey(StringTable5.Lookup(-844923615)))
            {
                clipPath = new PathElement();
                viewBox = default(System.Drawing.RectangleF);
                string viewBoxText = marker.eggj[StringTable5.Lookup(-844923615)].ToString();
                separators = new string[2];
                separators[0] = StringTable5.Lookup(-844756260);
                separators[1] = StringTable5.Lookup(-844753871);
                // Empty pieces are dropped, so runs of separators still split into four parts.
                viewBoxParts = viewBoxText.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
                // Only a four-part view box changes the sizes. They are divided by the view box
                // dimensions: a marker width of 3 over a view box 6 wide gives 0.5. With any other
                // count, the clip is built from an empty rectangle and the sizes stay unchanged.
                if (viewBoxParts.Length == 4)
                {
                    viewBox.Width = renderer.GetValueResolver().bqal(viewBoxParts[2], StringTable5.Lookup(-844923615), marker);
                    viewBox.Height = renderer.GetValueResolver().bqal(viewBoxParts[3], StringTable5.Lookup(-844923615), marker);
                    viewBox.X = renderer.GetValueResolver().bqal(viewBoxParts[0], string.Empty, marker);
                    viewBox.Y = renderer.GetValueResolver().bqal(viewBoxParts[1], string.Empty, marker);
                    viewBoxSize.Width = viewBox.Width;
                    viewBoxSize.Height = viewBox.Height;
                    markerWidth /= viewBox.Width;
                    markerHeight /= viewBox.Height;
                }
                clipPath.Add(PathBuilder7.ggqd(viewBox));
                for (clipIndex = 0; clipIndex < markerGroups.Length; clipIndex++)
                {
                    // Every group receives its own result of clipPath.bult() as its clip.
                    markerGroups[clipIndex].__n397101da7ccf4d45eba3955f(clipPath.bult());
                }
                // This attribute is read from the path node, not the marker, and only inside the
                // view-box branch, so without a view box it has no effect. A width of 0.5 times a
                // value of 2 gives 1.
                if (node.eggj.ContainsKey(StringTable5.Lookup(-844957277)))
                {
                    string unit;
                    scale = renderer.GetValueResolver().bqam(node.eggj[StringTable5.Lookup(-844957277)], out unit);
                    markerWidth *= scale;
                    markerHeight *= scale;
                }
            }
            angle = default(System.Nullable<float>);
            if (marker.eggj.ContainsKey(StringTable5.Lookup(-844726237)))
            {
                parsedAngle = 0f;
                // Parsed with invariant culture; an unparsable value leaves angle null, just like
                // a missing one.
                if (float.TryParse(marker.eggj[StringTable5.Lookup(-844726237)], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsedAngle))
                {
                    angle = new System.Nullable<float>(parsedAngle);
                }
            }
            for (drawIndex = 0; drawIndex < markerGroups.Length; drawIndex++)
            {
                // Every call receives all path points plus its group index, so the subclass
                // chooses which point each group marks.
                DrawMarker(bounds.gmjo().PathPoints, markerGroups[drawIndex].__n62113db0f464700548065f01(), markerWidth, markerHeight, drawIndex, angle);
            }
            refX = 0f;
            refY = 0f;
            if (marker.eggj.ContainsKey(StringTable5.Lookup(-844923727)))
            {
                // The reference offsets are resolved against viewBoxSize, which stays zero-sized
                // when no four-part view box was read.
                refX = renderer.GetValueResolver().bqal(marker.eggj[StringTable5.Lookup(-844923727)], StringTable5.Lookup(-844726322), marker, viewBoxSize, false);
            }
            if (marker.eggj.ContainsKey(StringTable5.Lookup(-844923578)))
            {
                refY = renderer.GetValueResolver().bqal(marker.eggj[StringTable5.Lookup(-844923578)], StringTable5.Lookup(-844726311), marker, viewBoxSize, false);
            }
            for (renderIndex = 0; renderIndex < markerGroups.Length; renderIndex++)
            {
                // Each group's transform is translated by (-refX, -refY) after DrawMarker has set
                // it up.
                markerGroups[renderIndex].__n62113db0f464700548065f01().ceyb(-refX, -refY);
                foreach (ElementNode7 child in marker.eghl())
                {
                    // Only marker children whose element name equals one fixed string are
                    // rendered; other children are skipped.
                    if (child.eggp == StringTable5.Lookup(-844994159))
                    {
                        renderer.RenderElement(child, markerGroups[renderIndex], size);
                    }
                }
            }
        }
    }
}
