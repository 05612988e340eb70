/*
 * Sets opacity and pen, gets brush and font, and resets drawing state.
 */
using System.Resources;
using DraneZo;

internal interface IDrawingState
{
    void SetOpacity(double opacity);
    void SetPen(duq pen);
    qmq GetBrush();
    void Reset();
    IState GetFont();
}
