/*
 * Draws an OLE object as an icon on a render context. It paints a 96 by 72 white box, centres the
 * object's image horizontally at the top and centres the label text below it. The mode, enabled
 * and locked flags are stored as plain fields. The context must be set through SetMode before
 * Reset, which does the drawing.
 */
using System;
using System.Drawing;
using System.IO;

using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

internal sealed class OleObjectRenderer : IStateFlags
{
    private OleObject oleObject;

    private ImageOrPrintOptions options;

    private RenderContext context;

    private bool enabled;

    private bool locked;

    internal OleObjectRenderer(OleObject oleObject, ImageOrPrintOptions options)
    {
        this.oleObject = oleObject;
        this.options = options;
        // The caller's options object is changed in place to 96 dpi in both directions. Any other
        // user of the same options sees that change.
        options.HorizontalResolution = 96;
        options.VerticalResolution = 96;
    }

    public RenderContext Mode()
    {
        return context;
    }

    public void SetMode(RenderContext value)
    {
        context = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void Enable(bool value)
    {
        enabled = value;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void Lock(bool value)
    {
        locked = value;
    }

    /// <summary>
    /// Priority is fixed at 0 and IsHidden is fixed at false, whatever the stored flags are.
    /// </summary>
    public int Priority()
    {
        return 0;
    }

    public bool IsHidden()
    {
        return false;
    }

    /// <summary>
    /// Nothing is drawn when the object has no image data.
    /// </summary>
    public void Reset()
    {
        byte[] data = oleObject.GetImageData();
        if (data != null)
        {
            MemoryStream memoryStream = new MemoryStream(data);
            try
            {
                using (Image image = Image.FromStream(memoryStream))
                {
                    int iconWidth = 96;
                    int iconHeight = 72;
                    using (SolidBrush whiteBrush = new SolidBrush(Color.White))
                    {
                        context.FillRectangle(whiteBrush, new Rectangle(0, 0, iconWidth, iconHeight));
                    }
                    // Integer division centres the image within the 96-pixel width. A
                    // 32-pixel-wide image is drawn at x = 48 - 16 = 32.
                    context.DrawImage(image, iconWidth / 2 - image.Width / 2, 0);
                    string text = oleObject.Label;
                    using (StringFormat stringFormat = new StringFormat())
                    using (Font font = new Font(StringTable.GetString(-301378377), 11f))
                    using (SolidBrush blackBrush = new SolidBrush(Color.Black))
                    {
                        stringFormat.Alignment = StringAlignment.Center;
                        // The label box starts 5 pixels right and 5 pixels below the image and
                        // takes the height left under the image in the 72-pixel box. For a
                        // 32-pixel-tall image the box is (5, 37, 96, 40).
                        context.DrawString(text, font, blackBrush, new Rectangle(5, image.Height + 5, iconWidth, iconHeight - image.Height), stringFormat);
                    }
                    return;
                }
            }
            finally
            {
                ((IDisposable)memoryStream).Dispose();
            }
        }
    }
}
