/*
 * Applies a convolution kernel to a resolved input image as a render filter step. BuildResult
 * derives scale factors from the context transform and maps source and result bounds by them.
 * OnProcessed reads those scale fields, which stay 1 until BuildResult runs. It then resizes the
 * input, copies the padded input area into a float pixel array, sums flipped kernel taps for each
 * output pixel, divides by the divisor, adds bias and writes the result to the target. Both pixel
 * passes run in parallel over rectangles and honour cancellation.
 */
using System.Threading;

internal sealed class ConvolutionFilter : ColorSpace6
{
    /// <summary>
    /// Kernel rows are indexed [row][column]. kernelWidth and kernelHeight set the tap counts the
    /// loops use, and targetX/targetY place the output pixel within the kernel window.
    /// </summary>
    private float[][] kernel;
    private int kernelWidth;
    private int kernelHeight;
    private int targetX;
    private int targetY;
    protected float divisor;
    protected float bias;
    private IGlyphMetrics2 sampler;

    private string inputName;
    private bool preserveAlpha;

    private float scaleX = 1;
    private float scaleY = 1;
    internal ConvolutionFilter(string input, string resultName, bool preserveAlpha, float[][] kernel, int kernelWidth, int kernelHeight, int targetX, int targetY, float divisor, float bias, IGlyphMetrics2 sampler, bool linear)
        : base(resultName, linear)
    {
        this.preserveAlpha = preserveAlpha;
        this.kernel = kernel;
        this.kernelWidth = kernelWidth;
        this.kernelHeight = kernelHeight;
        this.targetX = targetX;
        this.targetY = targetY;
        this.divisor = divisor;
        this.sampler = sampler;
        this.bias = bias;
        this.inputName = input;
    }

    protected float[] AdjustValues(float[] values, float factor) { return values; }

    protected void SplitBounds(System.Drawing.Rectangle rect, out int xmin, out int ymin, out int xmax, out int ymax)
    {
        xmin = rect.Left;
        ymin = rect.Top;
        xmax = rect.Right;
        ymax = rect.Bottom;
    }

    protected override PixelBuffer BuildResult(RenderContext context, Bounds4 source, Bounds4 result)
    {
        // Each factor is the inverse of the transform's axis scale times the context's scale. For
        // example, a transform element of 2 with context scale 1 gives 0.5, which halves the
        // bounds.
        this.scaleX = 1 / (context.GetTransform().Elements[0] * context.GetScaleX());
        this.scaleY = 1 / (context.GetTransform().Elements[3] * context.GetScaleY());
        if (this.scaleX != 1 || this.scaleY != 1)
        {
            using (var sourceMatrix = new System.Drawing.Drawing2D.Matrix(this.scaleX, 0, 0, this.scaleY, 0, 0))
            {
                source = source.Transform(sourceMatrix);
            }
            using (var resultMatrix = new System.Drawing.Drawing2D.Matrix(this.scaleX, 0, 0, this.scaleY, 0, 0))
            {
                result = result.Transform(resultMatrix);
            }
        }

        return base.BuildResult(context, source, result);
    }

    protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer target, CancellationToken cancellationToken)
    {
        int j;
        int i;
        // A divisor of 1 means it is derived: it becomes the sum of all kernel entries, for
        // example 9 for a 3x3 kernel of ones. It falls back to 1 when the sum is 0 so the division
        // stays defined. The field keeps the sum, so later calls skip this step.
        if (this.divisor == 1)
        {
            this.divisor = 0;
            for (j = 0; j < this.kernel.Length; j++)
            {
                for (i = 0; i < this.kernel[j].Length; i++) { this.divisor += this.kernel[j][i]; }
            }

            if (this.divisor == 0) { this.divisor = 1; }
        }

        var workImage = context.Resolve(this.GetIndex(), bounds, this.inputName, cancellationToken);

        if (this.scaleX != 1 || this.scaleY != 1)
        {
            // The input is resized by the inverse factors (2 when a factor is 0.5) and the bounds
            // are mapped by the factors, matching the bounds BuildResult rescaled. The target is
            // resized by the factors at the end.
            workImage.Resize(1 / this.scaleX, 1 / this.scaleY, cancellationToken);
            using (var matrix = new System.Drawing.Drawing2D.Matrix(this.scaleX, 0, 0, this.scaleY, 0, 0))
            {
                bounds = bounds.Transform(matrix);
            }
        }

        workImage.SetSampler(this.sampler);

        int channel = this.sampler.GetFlags();
        bool useLinear = this.GetUseGamma();
        System.Drawing.Rectangle region = bounds.ToRectangle();
        // The sampled area is the region grown by the kernel extent around the target offset, so
        // kernel taps near the border still read pixels. Edge handling comes from the sampler's flags.
        var area = new System.Drawing.Rectangle(region.Left - this.targetX, region.Top - this.targetY, region.Width + this.kernelWidth - 1, region.Height + this.kernelHeight - 1);
        // Pixels are unpacked once into a row-major float buffer covering the padded area, as
        // linear or plain ARGB depending on the gamma setting.
        var pixels = new System.Numerics.Vector4[area.Width * area.Height];
        int[] lookup = workImage.GetPixels();
        var sourceBounds = new System.Drawing.Rectangle(workImage.GetLeft(), workImage.GetTop(), workImage.GetWidth(), workImage.GetHeight());

        ParallelRegionRunner runner = new ParallelRegionRunner();

        runner.ForEachInRectangle(area,
            (x, y) =>
            {
                int color = EdgeModeSampler.SampleWithEdgeMode(x, y, sourceBounds, lookup, channel);
                pixels[x - area.Left + (y - area.Top) * area.Width] = useLinear ? ColorConverter4.UnpackLinearArgb(color) : ColorConverter4.UnpackArgb(color);
            },
            cancellationToken);

        var tint = new System.Numerics.Vector3(this.bias);

        bounds.Width();

        // Iterating from (targetX, targetY) over the region size keeps every tap inside the
        // buffer. x - targetX + column runs from 0 to region.Width + kernelWidth - 2, which is
        // within the area width, and x + area.Left maps the first pixel back to region.Left.
        runner.ForEachInRectangle(new System.Drawing.Rectangle(this.targetX, this.targetY, region.Width, region.Height),
            (x, y) =>
            {
                var pixelValue = System.Numerics.Vector4.Zero;
                for (int row = 0; row < this.kernelHeight; row++)
                {
                    for (int column = 0; column < this.kernelWidth; column++)
                    {
                        // Taps are read with the kernel flipped on both axes, as in true
                        // convolution. For a 3x3 kernel, row 0 column 0 uses kernel[2][2].
                        float koeff = this.kernel[this.kernelHeight - row - 1][this.kernelWidth - column - 1];
                        var backgroundValue = pixels[x - this.targetX + column + (y - this.targetY + row) * area.Width];
                        pixelValue += (backgroundValue * koeff);
                    }
                }

                // With preserveAlpha the source alpha is kept. Otherwise the summed alpha is
                // divided and biased like the colour channels.
                float alpha = this.preserveAlpha ? pixels[x + y * area.Width].W : pixelValue.W / this.divisor + this.bias;
                // Colour is the kernel sum over the divisor plus bias scaled by the resulting
                // alpha. It is packed back as sRGB when working linearly.
                var colorValue = new System.Numerics.Vector3(pixelValue.X, pixelValue.Y, pixelValue.Z) / this.divisor + tint * alpha;
                var resultColor = new System.Numerics.Vector4(colorValue, alpha);
                target.SetPixel(x + area.Left, y + area.Top, useLinear ? ColorConverter4.PackSrgbArgb(resultColor) : ColorConverter4.PackArgb(resultColor));
            },
            cancellationToken);

        if (this.scaleX != 1 || this.scaleY != 1) { target.Resize(this.scaleX, this.scaleY, cancellationToken); }
    }
}
