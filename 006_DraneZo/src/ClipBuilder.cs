/*
 * Builds a clipping Region as the union of every path that is left, after each path is transformed
 * by its state's matrix. For nested paths, the current path is saved on a stack on entry and
 * restored once the inner path has been merged.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal sealed class ClipBuilder : PathRecorder3
{
    private readonly Stack<GraphicsPath> pathStack;
    private Region clip;
    public ClipBuilder() { pathStack = new Stack<GraphicsPath>(); }
    public Region GetClip() { return clip; }
    public override void EnterGraphicsPath(GraphicsPath2 graphicsState) {
        if (GetPath() != null) {
            pathStack.Push(GetPath());
        }
        base.EnterGraphicsPath(graphicsState);
    }
    
    public override void LeaveAajf(GraphicsPath2 graphicsState) {
        if (graphicsState.GetTree() != null) {
            using (Matrix matrix = MatrixConverter.ToMatrix(graphicsState.GetTree())) {
                GetPath().Transform(matrix);
            }
        }
        // The first path creates the region, and later paths are unioned into it.
        if (clip == null) {
            clip = new Region(GetPath());
        } else {
            clip.Union(GetPath());
        }
        if (pathStack.Count != 0) {
            SetPath(pathStack.Pop());
        }
    }
}
