/// <summary>
/// Applies a rectangular min or max to an input image: max when dilate is set, min otherwise.
/// OnProcessed scales the radii to device space, samples the source into a padded float buffer,
/// then filters the output rows in parallel. Each row first reduces each kernel column vertically,
/// then reduces across those columns, and it reuses columns as the window slides right.
/// </summary>
internal sealed class MorphologyFilter : ColorSpace6 {
    private int radiusX;
    private int radiusY;
    private bool dilate;
    private string input;
    internal MorphologyFilter(string input, string result, int radiusX, int radiusY, bool dilate, bool useGamma) : base(result, useGamma) {
        this.input = input;
        this.radiusX = radiusX;
        this.radiusY = radiusY;
        this.dilate = dilate;
    }
    protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer target, System.Threading.CancellationToken cancellationToken) {
        FilterState state = new FilterState();
        state.Owner = this;
        // Radii are multiplied by the transform's horizontal and vertical scale elements and by
        // the context scale, then rounded; radius 2 at a combined scale of 1.5 becomes 3.
        state.RadiusX = (int)System.Math.Round(radiusX * context.GetTransform().Elements[0] * context.GetScaleX());
        state.RadiusY = (int)System.Math.Round(radiusY * context.GetTransform().Elements[3] * context.GetScaleY());
        PixelBuffer source = context.Resolve(GetIndex(), bounds, input, cancellationToken);
        source.SetSampler(new ColorSampler());
        state.SamplerFlags = source.GetSampler().GetFlags();
        state.UseGamma = GetUseGamma();
        // The kernel spans twice the radius, at least one sample. With radius 3, that is 6 samples,
        // and a zero radius means a single sample.
        state.KernelWidth = System.Math.Max(1, state.RadiusX * 2);
        state.KernelHeight = System.Math.Max(1, state.RadiusY * 2);
        state.SourcePixels = source.GetPixels();
        state.SourceRect = new System.Drawing.Rectangle(source.GetLeft(), source.GetTop(), source.GetWidth(), source.GetHeight());
        state.OutputRect = bounds.ToRectangle();
        // The padded rectangle adds the radius on each side, so kernels near the output edge still
        // have samples; the buffer stores this region row by row.
        state.TargetRect = System.Drawing.Rectangle.Inflate(state.OutputRect, state.RadiusX, state.RadiusY);
        state.Buffer = new System.Numerics.Vector4[state.TargetRect.Width * state.TargetRect.Height];
        state.TargetPixels = target.GetPixels();
        ParallelRegionRunner runner = new ParallelRegionRunner();
        // The fill pass is started first because each row's kernel reads buffer rows written by
        // other fill calls.
        runner.ForEachInRectangle(state.TargetRect, new System.Action<int, int>(state.FillPixel), cancellationToken);
        int endY = state.OutputRect.Height + state.RadiusY;
        state.EndX = state.OutputRect.Width + state.RadiusX;
        // Rows run from RadiusY up to output height plus RadiusY, so y = row - RadiusY covers each
        // output row once, and each row writes only its own target row.
        runner.ForEachInRange(state.RadiusY, endY, new System.Action<int>(state.FilterRow), cancellationToken);
    }
    /// <summary>
    /// Per-call snapshot that the parallel callbacks read; they write only into Buffer and
    /// TargetPixels.
    /// </summary>
    private sealed class FilterState {
        public System.Drawing.Rectangle SourceRect;
        public int[] SourcePixels;
        public int SamplerFlags;
        public System.Numerics.Vector4[] Buffer;
        public System.Drawing.Rectangle TargetRect;
        public bool UseGamma;
        public int KernelWidth;
        public int RadiusY;
        public int RadiusX;
        public MorphologyFilter Owner;
        public int KernelHeight;
        public int[] TargetPixels;
        public System.Drawing.Rectangle OutputRect;
        public int EndX;
        internal void FillPixel(int x, int y) {
            // Samples at absolute coordinates through EdgeModeSampler, so positions outside the
            // source still get a value; the store index is relative to TargetRect.
            int color = EdgeModeSampler.SampleWithEdgeMode(x, y, SourceRect, SourcePixels, SamplerFlags);
            Buffer[x - TargetRect.Left + (y - TargetRect.Top) * TargetRect.Width] = UseGamma ? ColorConverter4.UnpackLinearArgb(color) : ColorConverter4.UnpackArgb(color);
        }
        internal void FilterRow(int row) {
            // Holds one vertical extreme per kernel column and is local to the row, so parallel
            // rows share no scratch state.
            System.Numerics.Vector4[] window = new System.Numerics.Vector4[KernelWidth];
            bool primed = false;
            int y = row - RadiusY;
            for (int x = RadiusX; x < EndX; x++) {
                int column = x - RadiusX;
                if (!primed) {
                    // At the first column, every kernel column is reduced over KernelHeight rows,
                    // and row 0 seeds each entry.
                    for (int ky = 0; ky < KernelHeight; ky++) {
                        for (int kx = 0; kx < KernelWidth; kx++) {
                            System.Numerics.Vector4 sample = Buffer[column + kx + (y + ky) * TargetRect.Width];
                            window[kx] = ky == 0 ? sample : Owner.dilate ? System.Numerics.Vector4.Max(window[kx], sample) : System.Numerics.Vector4.Min(window[kx], sample);
                        }
                    }
                    primed = true;
                } else {
                    // Later columns shift the window left by one and reduce only the column that
                    // enters, so each step reads KernelHeight cells instead of the whole kernel.
                    System.Array.Copy(window, 1, window, 0, window.Length - 1);
                    int last = KernelWidth - 1;
                    System.Numerics.Vector4 extreme = Buffer[column + last + y * TargetRect.Width];
                    for (int ky = 1; ky < KernelHeight; ky++) {
                        System.Numerics.Vector4 sample = Buffer[column + last + (y + ky) * TargetRect.Width];
                        extreme = Owner.dilate ? System.Numerics.Vector4.Max(extreme, sample) : System.Numerics.Vector4.Min(extreme, sample);
                    }
                    window[last] = extreme;
                }
                // Reducing the window gives the kernel extreme; with radius 3, the kernel at
                // column 0 covers buffer columns 0 to 5 and rows y to y+5.
                System.Numerics.Vector4 result = window[0];
                for (int kx = 1; kx < KernelWidth; kx++) {
                    result = Owner.dilate ? System.Numerics.Vector4.Max(result, window[kx]) : System.Numerics.Vector4.Min(result, window[kx]);
                }
                TargetPixels[column + y * OutputRect.Width] = UseGamma ? ColorConverter4.PackSrgbArgb(result) : ColorConverter4.PackArgb(result);
            }
        }
    }
    private delegate float[] ArrayTransform(float[] first, float[] second);
}
