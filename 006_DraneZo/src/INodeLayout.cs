/*
 * Recursive layout node. Depth, offset, children, level, count, style, scale and opacity each have
 * a getter and a setter. Children are a List of INodeLayout, so layouts nest to any depth.
 */
using System.Collections.Generic;
internal interface INodeLayout
{
    int GetDepth();
    void SetDepth(int depth);

    int GetOffset();

    void SetOffset(int offset);

    List<INodeLayout> GetChildren();
    void SetChildren(List<INodeLayout> children);

    int GetLevel();
    void SetLevel(int level);

    int GetCount();
    void SetCount(int count);

    IFontMetrics GetStyle();
    void SetStyle(IFontMetrics style);

    float GetScale();

    void SetScale(float scale);

    float GetOpacity();

    void SetOpacity(float opacity);
}
