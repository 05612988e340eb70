/*
 * Wraps a foreign-object element as a filter node. GetBounds reads four measurements from the
 * host, converting each with the same unit option. Clone makes a new wrapper over the same target
 * and host. The nested HeightClampedSurface decorates a print session and works on a duplicated
 * copy of its print settings. In that copy it records one page-size measurement as maxHeight,
 * replaces that measurement with positive infinity and zeroes four margins. It forwards most
 * drawing calls to the wrapped session, capping rectangle heights at maxHeight. Its page-settings,
 * reset and dispose calls do nothing; SetPageSize begins a page and Flush ends one on the inner
 * session.
 */
using System;

internal sealed partial class GraphicsSurface : HandleWrapper2<SvgForeignObjectElement> {
    /// <summary>
    /// The four values fill the RectangleF constructor in x, y, width, height order, so the order
    /// of the chained host calls decides which measurement lands in which slot.
    /// </summary>
    public override System.Drawing.RectangleF GetBounds() {
        return new System.Drawing.RectangleF(
            (float)GetHost().__n9d494ef7d9e87b70d08a07f0().__n1e531068939f42625a90823e().bbms(TagKind.Option15),
            (float)GetHost().__n9d494ef7d9e87b70d08a07f0().__n8783272af41a552dc93832c0().bbms(TagKind.Option15),
            (float)GetHost().__n9d494ef7d9e87b70d08a07f0().__n369fe395814d45047ff539cc().bbms(TagKind.Option15),
            (float)GetHost().__n9d494ef7d9e87b70d08a07f0().__ncc02530504502cde4ea37be1().bbms(TagKind.Option15));
    }
    public override FilterNode Clone() {
        SvgForeignObjectElement a = GetTarget();
        // No state is copied; the clone shares the original's target and host.
        return new GraphicsSurface(a, GetHost());
    }
    private sealed class HeightClampedSurface : PropertyHolder3, IPrintSession, IDisposable {
        private readonly IPrintSession inner;

        private readonly float maxHeight;

        private readonly PlotSurface printSettings;
        public HeightClampedSurface(IPrintSession a) {
            inner = a;
            // Later edits to page size and margins go to the result of Duplicate, and
            // GetPrintSettings hands that object out rather than the inner session's settings.
            printSettings = PlotSurface.PlotSurfaceExtensions.Duplicate(a.GetPrintSettings());
            // Uses the result of ffyt when it is non-null and otherwise falls back to ffyr.
            PageLayout2 obj = printSettings.GetFooter().ffyt() ?? printSettings.GetFooter().ffyr();
            // This must be read before the next line overwrites the measurement; in the other
            // order maxHeight would be infinity and no rectangle would ever be clamped.
            maxHeight = (float)obj.GetPageSize().ccuw().bbms(TagKind.Option15);
            obj.GetPageSize().ccux(Measurement.CreateHzmSeventh(double.PositiveInfinity));
            obj.GetMargins().eoee(Measurement.CreateHzmSeventh(0.0));
            obj.GetMargins().eoek(Measurement.CreateHzmSeventh(0.0));
            obj.GetMargins().eoei(Measurement.CreateHzmSeventh(0.0));
            obj.GetMargins().eoeg(Measurement.CreateHzmSeventh(0.0));
        }
        public PlotSurface GetPrintSettings() => printSettings;
        public ElementState GetGraphics() => inner.GetGraphics();
        public void AddRectangle(System.Drawing.RectangleF a) {
            // Only Height changes; Y and Width pass through. Example: with maxHeight 500, a
            // rectangle 720 high is forwarded as 500 high, and one 300 high is unchanged.
            if (a.Height > maxHeight) {
                a.Height = maxHeight;
            }
            inner.AddRectangle(a);
        }
        /// <summary>
        /// The document is ignored, so page settings remain those prepared in the constructor.
        /// </summary>
        public void SetPageSettings(DomDocument a) {
        }
        public bool Contains(Element6 a, System.Drawing.RectangleF b) => inner.Contains(a, b);
        /// <summary>
        /// The requested size is discarded; the call only starts a new page on the inner session.
        /// </summary>
        public void SetPageSize(System.Drawing.SizeF a) {
            BeginPage();
        }
        public void SetStroke(FillRule3 a) => inner.SetStroke(a);
        public void __n503909506a0734acbabc1e86() => inner.__n503909506a0734acbabc1e86();
        public void CurveTo(System.Drawing.PointF a, System.Drawing.PointF b, System.Drawing.PointF c) => inner.CurveTo(a, b, c);
        /// <summary>
        /// Leaves the inner session undisposed.
        /// </summary>
        public void Dispose() {
        }
        public void DrawBitmap(byte[] a, ImageFormat3 b, System.Drawing.RectangleF c) => inner.DrawBitmap(a, b, c);
        public void Reset() {
        }
        public void DrawElement(Element6 a) => inner.DrawElement(a);
        /// <summary>
        /// Pairs with SetPageSize: that call begins a page on the inner session and this one ends
        /// it.
        /// </summary>
        public void Flush() {
            EndPage();
        }
        public void SetFill(FillRule3 a) => inner.SetFill(a);
        public void __n059befa0d3cbf9f49e61da34(string a, System.Drawing.PointF b) => inner.__n059befa0d3cbf9f49e61da34(a, b);
        public void Dispose7() {
        }
        public void LineTo(System.Drawing.PointF a) => inner.LineTo(a);
        public void MoveTo(System.Drawing.PointF a) => inner.MoveTo(a);
        public void EndPage() => inner.EndPage();
        public void BeginPage() => inner.BeginPage();
        public void ClosePath() => inner.ClosePath();
        public void SetClip2(FillRule3 a) => inner.SetClip2(a);
        public void DrawTextOutline(string a, System.Drawing.PointF b) => inner.DrawTextOutline(a, b);
    }
}
