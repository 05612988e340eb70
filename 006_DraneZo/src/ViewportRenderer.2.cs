/*
 * Keeps a layout sized to the viewport and sends one FrameBuilder per frame to Presenter.aryc. The
 * constructor sizes it from ConfigSource metrics. RenderFrame rebuilds the layout on a size change
 * or a pending resize and adds zoom only when it changed.
 */
using System;
using System.Drawing;

internal sealed class ViewportRenderer : RendererBase {
    private SizeF size;
    private LayoutRoot layout;
    private int zoom;
    private bool needsResize = true;

    public ViewportRenderer(IRenderTarget target)
        : base(target) {
        Metrics metrics = ConfigSource.bayf(StringTable2.GetString2(-1499761074), 0);
        float width = metrics.__nda9f33afcc968c8e2d4c513a();
        float height = metrics.__nd8a252919a246c1a43260649();
        size = new SizeF(width, height);
        // Resize takes integers, so a width of 800.6 gives an 800-wide layout while size keeps
        // 800.6.
        Resize((int)metrics.__nda9f33afcc968c8e2d4c513a(), (int)metrics.__nd8a252919a246c1a43260649());
    }

    public void RenderFrame(FrameInfo frame) {
        FrameBuilder builder = new FrameBuilder();
        // needsResize starts true, so the first frame always rebuilds the layout even when its
        // size matches the configured one; after that, only a size change does.
        if (!size.Equals(frame.caya()) || needsResize) {
            Resize((int)frame.caya().Width, (int)frame.caya().Height);
            builder.__n59f00b3cf35e3dd1a825d956(layout.__n72ca6153610829a1755294a1().__n1a66137a39991f31fb1312a9());
            if (layout.__n72ca6153610829a1755294a1().__n79f241ee0b6cb038dd0a86fd()) {
                builder.__nd7f699e7765ee9662020fb43(1);
            }
            else {
                builder.__nd7f699e7765ee9662020fb43(0);
            }

            size = frame.caya();
            if (needsResize) {
                needsResize = false;
            }
        }

        // zoom starts at 0, so a first frame whose cayg() is 0 sends no zoom value to the builder.
        if (zoom != frame.cayg()) {
            builder.__nb24982ea9dbe27d19e1e62be(frame.cayg());
            zoom = frame.cayg();
        }

        builder.__n8607a616c053ca6f37062edb(0f);
        builder.cztv = true;
        Presenter.aryc(builder);
    }

    private void Resize(int width, int height) {
        Rect viewport = SurfaceFactory.bxwd(width, height);
        layout = new LayoutRoot(viewport);
    }

    public SizeF GetSize() {
        return size;
    }

    public LayoutRoot GetLayout() {
        return layout;
    }
}
