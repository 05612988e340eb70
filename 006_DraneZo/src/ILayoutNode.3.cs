/*
 * Holds a layout tree node's mutable properties as get and set pairs: index, depth, order, level,
 * kind, weight, scale and its list of child nodes.
 */
using System.Collections.Generic;

internal interface ILayoutNode
{
    int GetIndex();

    void SetIndex(int value);

    int GetDepth();

    void SetDepth(int value);

    List<ILayoutNode> GetChildren();

    void SetChildren(List<ILayoutNode> value);

    int GetOrder();

    void SetOrder(int value);

    int GetLevel();

    void SetLevel(int value);

    LayoutKind GetKind();

    void SetKind(LayoutKind value);

    float GetWeight();

    void SetWeight(float value);

    float GetScale();

    void SetScale(float value);
}
