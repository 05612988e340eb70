/*
 * Merges the outlines of every node below this builder's children into one GraphicsPath and builds
 * Regions from it. AppendOutline walks the tree recursively and applies each node's transforms
 * before appending. BuildRegion reuses the combined path while isDirty is false.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class RegionBuilder : TreeNode9
{
    private GraphicsPath regionPath;

    private FillStyle5 fillStyle;

    private bool isDirty = true;

    private GraphicsPath outline = new GraphicsPath();

    public RegionBuilder()
    {
    }

    private void AppendOutline(TreeNode9 node, GraphicsPath target)
    {
        if (node != null && node.GetOutline() != null)
        {
            // A GraphicsPath has a single FillMode, so the value set by the last node with an
            // outline applies to the whole combined path; data 0 selects Winding.
            target.FillMode = (node.GetData() == 0) ? FillMode.Winding : FillMode.Alternate;
            GraphicsPath graphicsPath = node.GetOutline();
            if (node.Transforms != null)
            {
                // Transforms are applied in the dictionary's enumeration order before the path is
                // appended.
                foreach (KeyValuePair<object, Matrix> item in node.Transforms)
                {
                    graphicsPath.Transform(item.Value);
                }
            }
            target.AddPath(graphicsPath, connect: false);
        }
        foreach (TreeNode9 child in node.GetChildren())
        {
            AppendOutline(child, target);
        }
    }

    public Region BuildRegion(TreeNode9 node)
    {
        if (regionPath == null || isDirty)
        {
            regionPath = new GraphicsPath();
            foreach (TreeNode9 child in GetChildren())
            {
                AppendOutline(child, regionPath);
            }
            isDirty = false;
        }
        // Each call returns a new Region the caller owns and disposes, while the cached path is
        // reused.
        return new Region(regionPath);
    }

    [SpecialName]
    public override FillStyle5 GetData()
    {
        return fillStyle;
    }

    [SpecialName]
    public override GraphicsPath GetOutline()
    {
        return outline;
    }
}
