/*
 * Keeps a stack of ShapeTransform states where each pushed state is built as a child of the
 * current top, and an empty stack reads as a fresh default state.
 */
using System.Collections.Generic;

sealed class GraphicsStateStack
{
    Stack<ShapeTransform> states = new Stack<ShapeTransform>();

    public GraphicsStateStack()
    { }

    public void Push(ElementGeometry geometry)
    {
        // With an empty stack the parent is a new default state, so the first push derives from
        // defaults.
        ShapeTransform state = PeekState().CreateChild(geometry);
        states.Push(state);
    }

    public void PopState()
    {
        if (states.Count > 0)
        {
            states.Pop();
        }
    }

    public MatrixPair GetBounds(System.Drawing.RectangleF rect)
    {
        ShapeTransform state = PeekState();
        TransformMatrix4 pivot = state.BuildPivotMatrix();
        TransformMatrix4 offset = state.ComputeOffset();

        return new MatrixPair(pivot, offset);
    }

    public ShapeTransform PeekState()
    {
        if (states.Count == 0)
        {
            return new ShapeTransform();
        }
        else
        {
            return states.Peek();
        }
    }
}
