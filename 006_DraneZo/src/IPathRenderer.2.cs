using System;

using System.Drawing;

using System.Drawing.Drawing2D;

using DraneZo;

using DraneZo.Text;

/// <summary>
/// Draws a GDI+ GraphicsPath onto a Graphics, both supplied by the caller.
/// </summary>
internal interface IPathRenderer : System.IDisposable {
    void Draw(System.Drawing.Graphics arg0, System.Drawing.Drawing2D.GraphicsPath arg1);
}
