/*
 * Mutable layout node with integer position and size, a child list, a style, and float opacity and
 * rotation, each behind a getter and setter pair.
 */
using System.Collections.Generic;

internal interface ILayoutNode3
{
    int GetX();
    void SetX(int x);
    int GetY();
    void SetY(int y);
    /// <summary>
    /// The children are of this same node type, so layout nodes can nest.
    /// </summary>
    System.Collections.Generic.List<ILayoutNode3> GetChildren();
    void SetChildren(System.Collections.Generic.List<ILayoutNode3> children);
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    FontBase2 GetStyle();
    void SetStyle(FontBase2 style);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetRotation();
    void SetRotation(float rotation);
}
