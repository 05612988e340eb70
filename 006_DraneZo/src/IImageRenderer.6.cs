/*
 * Extends dtn with a check call and a draw call for an Image within a bounds rectangle; both take
 * an IPropertyMap.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using DraneZo.Text;
using DraneZo;

internal interface IImageRenderer : dtn
{
    bool CanDraw(IPropertyMap properties, System.Drawing.Image image);
    void DrawImageInBounds(IPropertyMap properties, System.Drawing.Image image, System.Drawing.Rectangle bounds);
}
