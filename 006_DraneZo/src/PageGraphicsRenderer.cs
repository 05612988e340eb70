/*
 * Image device that renders a page only onto a supplied Graphics through the inherited hfis;
 * Process to a stream always throws NotSupportedException.
 */
using System;
using System.Drawing;
using System.IO;
using DraneZo;
using DraneZo.Devices;

internal sealed class PageGraphicsRenderer : ImageDevice
{
    public override void Process(Page page, Stream output)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581157648));
    }

    internal override void RenderPage(Page page, Graphics graphics)
    {
        hfis(page, graphics);
    }
}
