/*
 * A mutable layout box with integer position and size, float scale and opacity, a border metrics
 * object, and a replaceable list of child nodes that forms a tree.
 */
using System.Collections.Generic;

internal interface ILayoutNode
{
    int GetX();
    void SetX(int x);
    int GetY();
    void SetY(int y);
    List<ILayoutNode> GetChildren();
    void SetChildren(List<ILayoutNode> children);
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    ITextMetrics GetBorder();
    void SetBorder(ITextMetrics border);
    float GetScale();
    void SetScale(float scale);
    float GetOpacity();
    void SetOpacity(float opacity);
}
