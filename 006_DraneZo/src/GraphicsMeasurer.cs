/*
 * Wraps a Graphics, with a 1×1 bitmap kept alongside it, for DPI queries, device-context access
 * and text measurement. Create tries a screen Graphics first and falls back to the bitmap's; once
 * the screen attempt fails, a static flag makes later calls go straight to the bitmap.
 * ReleaseResources or Dispose frees both, after which DPI reads 96 and measuring or GetHdc throws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GraphicsMeasurer : IDisposable
{
    public static GraphicsMeasurer Create(GraphicsUnit unit, PixelOffsetMode pixelOffsetMode, System.Drawing.Drawing2D.SmoothingMode smoothingMode)
    {
        // The requested unit and modes are applied.
        GraphicsMeasurer safeGraphics = Create();

        safeGraphics.graphics.PageUnit = unit;
        safeGraphics.graphics.PixelOffsetMode = pixelOffsetMode;
        safeGraphics.graphics.SmoothingMode = smoothingMode;

        return safeGraphics;
    }

    #region IDisposable members
    public void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    protected void DisposeCore(bool disposing)
    {
        // Dispose can be called more than once; ReleaseResources also skips objects already
        // released because it nulls them.
        if (this.disposed) return;

        ReleaseResources();

        this.disposed = true;
    }
    #endregion

    public void ReleaseResources()
    {
        if (this.graphics != null)
        {
            this.graphics.Dispose();
            this.graphics = null;
        }

        if (this.bitmap != null)
        {
            this.bitmap.Dispose();
            this.bitmap = null;
        }
    }

    public float GetDpiX()
    {
        return this.graphics != null 
           ? this.graphics.DpiX
           : 96;
    }

    public float GetDpiY()
    {
        return this.graphics != null 
            ? this.graphics.DpiY
            : 96;
    }

    public IntPtr GetHdc()
    {
        if (this.graphics == null)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580494388));

        // Each handle must be returned through ReleaseHdc before the Graphics is used for other
        // calls.
        return this.graphics.GetHdc();
    }

    public SizeF MeasureString(string text, Font font, SizeF layoutArea, StringFormat format)
    {
        if (this.graphics != null)
        {
            // On Mono the font is measured a million times larger and scaled back; name, style and
            // unit carry over.
            if (Environment2.DetectPlatform() == RenderMode2.Mono)
            {
                // A 10-point font is measured at 10,000,000 points, and the resulting width and
                // height are divided by 1,000,000.
                int scale = 1000000;
                Font scaledFont = new Font(font.Name, font.Size * scale, font.Style, font.Unit);
                SizeF textSize = this.graphics.MeasureString(text, scaledFont, layoutArea, format);
                scaledFont.Dispose();
                
                return new SizeF(textSize.Width / scale, textSize.Height / scale);
            }
            else
            {
                return this.graphics.MeasureString(text, font, layoutArea, format);
            }
        }

        throw new InvalidOperationException(StringDecoder2.GetString(1580494586));
    }

    public void ReleaseHdc(IntPtr hdc)
    {
        this.graphics.ReleaseHdc(hdc);
    }

    #region Private fields & constructors
    private bool disposed;
    private Graphics graphics;
    private Bitmap bitmap;

    private GraphicsMeasurer(Graphics graphics, Bitmap bitmap)
    {
        this.graphics = graphics;
        this.bitmap = bitmap;
    }
    #endregion

    #region Safe graphics-related factory methods
    private static int failedAttempts = 0;

    public static GraphicsMeasurer Create()
    {
        // Starting at failedAttempts skips the screen attempt (0) once it has failed; index 1 uses
        // the bitmap.
        for (int param = failedAttempts; param < 2; param++)
        {
            try
            {
                // The bitmap is created on both attempts and owned by the returned object, even
                // when the screen Graphics is chosen.
                Bitmap image = new Bitmap(1, 1);
                Graphics graphics = param == 0 ? Graphics.FromHwnd(IntPtr.Zero) : Graphics.FromImage(image);

                GraphicsMeasurer safeGraphics = new GraphicsMeasurer(graphics, image);
                return safeGraphics;
            }
            catch (Exception)
            {
                if (param == 0) failedAttempts = 1;
            }
        }

        // Reached only when the bitmap attempt also throws.
        throw new InvalidOperationException(StringDecoder2.GetString(1580494353));
    }
    #endregion
}
