/*
 * Get and set pairs for width, height, depth, offset, order and a label.
 */
using DraneZo;
internal interface IDimensions
{
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetDepth();
    void SetDepth(int depth);
    int GetOffset();
    void SetOffset(int offset);
    int GetOrder();
    void SetOrder(int order);
    string GetLabel();
    void SetLabel(string label);
}
