/*
 * Declares four float getters for the top, right, bottom and left edges.
 */
using DraneZo.Forms;

internal interface IEdges
{
    float GetTop();
    float GetRight();
    float GetBottom();
    float GetLeft();
}
