/*
 * Declares a System.Drawing HatchStyle with foreground and background ISizeInfo values, inheriting
 * GetController.
 */
using System.Drawing.Drawing2D;

internal interface IHatchPattern : IControllerProvider
{
    HatchStyle GetHatchStyle();

    void SetHatchStyle(HatchStyle p0);

    ISizeInfo GetForeColor();

    void SetForeColor(ISizeInfo p0);

    ISizeInfo GetBackColor();

    void SetBackColor(ISizeInfo p0);
}
