/*
 * Measures a tree of scene elements and remembers each element's bounds so the tree can later be
 * cut down to the parts that overlap a region. ComputeBounds walks the tree depth first, carrying
 * a transform builder and a canvas state. It records every measured element in a dictionary and
 * grows a running total rectangle. Intersect reads that dictionary to build a pruned copy, so
 * ComputeBounds must run first: elements it never recorded are dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class BoundsTracker4 : SceneNodeBase, IDisposable
{
    private ResourceScope3 content;
    private BoundsMeasurer enumerator;
    /// <summary>
    /// Bounds keyed by element, filled by ComputeBounds and read by Intersect; Dictionary.Add
    /// throws if the same element is measured twice.
    /// </summary>
    private Dictionary<FilterNode, RectangleF> elements;
    private PlotSurface surface;
    private RectangleF totalBounds;

    private RectangleF ComputeBounds (FilterNode element, IPathBuilder4 operators, Canvas initialState)
    {
        RectangleF? result = null;

        if (element is ItemCollection16 container)
        {
            if (container is SvgElementNode replacementNode)
            {
                initialState = replacementNode.Viewport;
                if (container is TextPathElement textPath) textPath.EnsureLayout();
                foreach (IPrinter handler in RuleRegistry2.GetInstance().FindHandlers (replacementNode.Viewport)) operators.AppendPath (handler.Print (null, replacementNode.Viewport));
            }

            foreach (FilterNode child in container)
            {
                // Each child gets its own clone of the builder, so paths appended inside one
                // branch do not leak into its siblings or its parent.
                RectangleF bounds = ComputeBounds (child, operators.Clone(), initialState);
                // IsEmpty is true for zero or negative width or height, so such children are left
                // out of the union; a container with no non-empty child returns Empty and is not
                // recorded.
                if (bounds.IsEmpty) continue;
                    
                result = result.HasValue ? RectangleF.Union (result.Value, bounds) : bounds;
            }
        }
        else
        {
            result = operators.TransformBounds (UnitConverter.ToDeviceUnits (element.GetBounds()));

            // Leaves with some size are inflated on each side by half the canvas parameter, scaled
            // by the builder's factors: a parameter of 4 with factors 2 and 0.5 gives 4
            // horizontally and 1 vertically.
            if (initialState != null && !(result.Value.Height == 0f && result.Value.Width == 0f))
            {
                float lw = (float) initialState.GetSurface().GetState().GetParameter (TagKind.Option14) / 2f;
                RectangleF inflated = result.Value;
                inflated.Inflate (new SizeF (Math.Abs (lw * operators.GetWidth()), Math.Abs (lw * operators.GetHeight())));
                result = inflated;
            }
        }

        if (!result.HasValue) return RectangleF.Empty;
        
        elements.Add (element, result.Value);
        this.totalBounds = this.totalBounds.IsEmpty ? result.Value : RectangleF.Union (this.totalBounds, result.Value);
        
        return result.Value;
    }

    public void Dispose()
    {
        if (enumerator != null) enumerator.Dispose();
        
        if (content != null) content.Dispose();
        
        elements.Clear();
    }

    private FilterNode Intersect (FilterNode element, RectangleF? region)
    {
        // Returns a copy of the subtree whose recorded bounds overlap region, or null; a null
        // region keeps every recorded element.
        if (!elements.TryGetValue (element, out RectangleF bounds)) return null;
        
        if (region.HasValue && !bounds.IntersectsWith (region.Value)) return null;
        
        if (element is not ItemCollection16 container) return element.Clone();
        
        ItemCollection16 result1 = element.Clone() as ItemCollection16;
        
        bool hit = false;
        
        foreach (FilterNode child in container)
        {
            var res = Intersect (child, region);
            
            if (res == null) continue;
            
            result1.Add (res);
            
            hit = true;
        }

        // A container is kept only if at least one child survived.
        if (!hit) return null;
        
        return result1;
    }
}
