/*
 * Describes a layout box with integer position and size, a list of child boxes, a text-metrics
 * style, and float opacity and rotation, each read and written through a get and set pair.
 */
using System.Collections.Generic;

interface IBoxNode
{
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    List<IBoxNode> GetChildren();
    void SetChildren(List<IBoxNode> children);
    int GetWidth();
    void SetWidth(int value);
    int GetHeight();
    void SetHeight(int value);
    ITextMetrics3 GetStyle();
    void SetStyle(ITextMetrics3 style);
    float GetOpacity();
    void SetOpacity(float value);
    float GetRotation();
    void SetRotation(float value);
}
