/// <summary>
/// Multiplies stored geometry by a drawing scale, in place. ScaleDiagram returns at once when the
/// scale is exactly 1.0f. Otherwise, for each node in the tree's named-node map that has a
/// ShapeFrame, it scales the frame and its ParentFrame(). For folded nodes it also scales
/// BeginNode(), EndNode(), Label() and every child point. Each Scale overload skips null and
/// multiplies the coordinates, plus width and height for boxes. For example, scale 2 turns a box at
/// (10, 5) sized 4 by 3 into (20, 10) sized 8 by 6. Running it twice compounds the scaling.
/// </summary>
internal sealed class DiagramScaler {

    public static void ScaleDiagram(CanvasFactory drawingDpf, float drawingScale) {
        if (drawingScale == 1.0f)
        {
            return;
        }
        NodeTree tree = drawingDpf.vqb();
        System.Collections.Generic.ICollection<TreeNode3> masterIDs = tree.GetNamedNodes().Values;
        foreach (TreeNode3 mID in masterIDs)
        {
            ShapeFrame frame = tree.GetGeometry(mID);
            if (frame != null)
            {
                Scale((BoundingBox)frame, drawingScale);
                Scale(frame.ParentFrame(), drawingScale);
                if (tree.IsFoldedNode(mID))
                {
                    Scale(frame.BeginNode(), drawingScale);
                    Scale(frame.EndNode(), drawingScale);
                    Scale(frame.Label(), drawingScale);
                    if (frame.Children() != null)
                    {
                        foreach (Point2D point in frame.Children())
                        {
                            Scale(point, drawingScale);
                        }
                    }
                }
            }
        }
    }

    private static BoundingBox Scale(BoundingBox s, float scale) 
	{
        if (s != null) {
            s.SetX(s.GetX()*scale);
            s.SetY(s.GetY() * scale);
            s.SetWidth(s.Width() * scale);
            s.SetHeight(s.Height() * scale);
        }
        return s;
    }

    private static Point2D Scale(Point2D s, float scale) 
	{
        if (s != null) {
            s.SetX(s.GetX() * scale);
            s.SetY(s.GetY() * scale);
        }
        return s;
    }
}
