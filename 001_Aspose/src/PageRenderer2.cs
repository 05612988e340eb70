/*
 * Plays an image into a GraphicsRecorder and returns its transformed drawing output. When the
 * image info reports aohh, aohj or aohk, EmfRecordRenderer draws it directly. Otherwise WmfPlayer
 * plays it, and if the player yields a payload, that payload is parsed again and drawn a second
 * time with EmfRecordRenderer. The byte[] overload runs only the WmfPlayer path and returns its
 * payload, or null for the formats that are drawn directly.
 */
using System.Drawing;

internal sealed class PageRenderer2
{
    private AbstractTextRenderer textRenderer;
    /// <summary>
    /// Overwritten on every Render(ref …) call with bhod from the recorder that produced the
    /// output.
    /// </summary>
    internal bool lastRenderFlag;

    public PageRenderer2(AbstractTextRenderer textRenderer)
    {
        this.textRenderer = textRenderer;
    }

    public DrawingElement Render(RenderRequest request, bool flag)
    {
        ImageInfoReader info = new ImageInfoReader(request.azqk(), flag);
        var element = this.Render(ref info, request.azqi(), request.azqj());
        // Only when both the requested width and height are negative is the request's size
        // replaced with the size read from info, which may be the converted image handed back by
        // ref.
        if (request.azqj().Width < 0f)
        {
            if (request.azqj().Height < 0f)
            {
                var size = info.aoho();
                request.azqg(new SizeF(size.Width, size.Height));
            }
        }

        return element;
    }

    public DrawingElement Render(ref ImageInfoReader info, PointF origin, SizeF size)
    {
        ImageReader reader = new ImageReader(info);
        GraphicsRecorder recorder;
        if (info.aohh() || info.aohj() || info.aohk())
        {
            recorder = new GraphicsRecorder(reader, this.textRenderer);
            EmfRecordRenderer emfRenderer = new EmfRecordRenderer(reader, recorder);
            emfRenderer.bmyt(origin, size);
        }
        else
        {
            recorder = new GraphicsRecorder(reader, this.textRenderer);
            WmfPlayer player = new WmfPlayer(reader, recorder);
            player.PlayInBounds(origin, size);
            byte[] payload = player.GetPayload();
            if (payload != null)
            {
                // The converted image keeps the aohx value of the original.
                ImageInfoReader converted = new ImageInfoReader(payload, info.aohx());
                ImageReader convertedReader = new ImageReader(converted);
                // A fresh recorder replaces the first one, so only the second pass reaches the
                // returned output.
                recorder = new GraphicsRecorder(convertedReader, this.textRenderer);
                EmfRecordRenderer convertedRenderer = new EmfRecordRenderer(convertedReader, recorder);
                convertedRenderer.bmyt(origin, size);
                // Hands the converted info back through ref, so the caller reads sizes from the
                // replayed image.
                info = converted;
            }
        }

        this.lastRenderFlag = recorder.bhod;
        return recorder.GetTransformedOutput();
    }

    public byte[] Render(RenderRequest request)
    {
        ImageInfoReader info = new ImageInfoReader(request.azqk(), false);
        ImageReader reader = new ImageReader(info);
        if (info.aohh() || info.aohj() || info.aohk())
        {
            // Returns null without playing anything.
            return null;
        }

        GraphicsRecorder recorder = new GraphicsRecorder(reader, textRenderer);
        WmfPlayer player = new WmfPlayer(reader, recorder);
        player.PlayInBounds(request.azqi(), request.azqj());
        return player.GetPayload();
    }
}
