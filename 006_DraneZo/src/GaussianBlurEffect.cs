/*
 * Approximates a Gaussian blur with three successive box-blur passes. RenderBlur samples the named
 * input into a Vector4 buffer padded by the blur radius on every side. It then runs three parallel
 * row passes, swapping Buffer and BackBuffer so that each pass reads the previous pass's output.
 * The last pass writes the averaged colours back to the target surface as ARGB. BlurContext
 * carries the shared buffers and sizes, and BlurRowPass carries the current pass number to the row
 * callback.
 */
using System;
using System.Drawing;

internal sealed class GaussianBlurEffect : ImageFilterBase
{
    /// <summary>
    /// Per-axis standard deviations. When context.fsep() is 2, RenderBlur multiplies them by the
    /// width and height of fseo()'s rectangle.
    /// </summary>
    private float deviationX;

    private float deviationY;

    private string inputName;

    public GaussianBlurEffect(string inputName, string resultName, float deviationX, float deviationY, bool option)
        : base(resultName, option)
    {
        this.inputName = inputName;
        this.deviationX = deviationX;
        this.deviationY = deviationY;
    }

    public static float GaussianWeight(int position, float sigma, int center)
    {
        // The normal density at distance |position - center|. For position equal to center and
        // sigma 1, it gives 1/sqrt(2π) ≈ 0.399. A sigma of 0 returns 1 instead of dividing by
        // zero.
        return (float)((sigma == 0f) ? 1.0 : (Math.Exp(-Math.Pow(Math.Abs(position - center), 2.0) / (2.0 * Math.Pow(sigma, 2.0))) / Math.Sqrt(System.Math.PI * 2.0 * Math.Pow(sigma, 2.0))));
    }

    protected override void RenderBlur(RenderContext6 context, Dimensions2 bounds, ImageSurface target, System.Threading.CancellationToken cancellationToken)
    {
        BlurContext blur = new BlurContext();
        blur.Target = target;
        float num = deviationX;
        float num2 = deviationY;
        if (context.fsep() == 2)
        {
            RectangleF rectangleF = context.fseo().__n32d251a3022769f08a2a6260();
            num *= rectangleF.Width;
            num2 *= rectangleF.Height;
        }

        // The box size is floor(sigma·3·√(2π)/4 + 0.5), halved to a radius and then scaled by the
        // matrix entry and fses(). For sigma 2 and scales of 1: 2·3·2.5066/4 = 3.76, plus 0.5
        // gives 4.26, floor gives 4, so RadiusX is 2 and the window is 4 wide.
        blur.RadiusX = (int)Math.Round(Math.Floor(num * 3f * Math.Sqrt(System.Math.PI * 2.0) / 4.0 + 0.5) * 0.5 * context.fser().Elements[0] * context.fses());
        blur.RadiusY = (int)Math.Round(Math.Floor(num2 * 3f * Math.Sqrt(System.Math.PI * 2.0) / 4.0 + 0.5) * 0.5 * context.fser().Elements[3] * context.fset());
        ImageSurface source = context.fsew(cubn(), bounds, inputName, cancellationToken);
        source.cuav(new PixelSampler2());
        blur.Seed = source.cuau().ReadCount();
        blur.LinearRgb = cubl();
        // Max(1, …) keeps a zero radius from producing an empty window and a zero WindowArea to
        // divide by.
        blur.WindowWidth = Math.Max(1, blur.RadiusX * 2);
        blur.WindowHeight = Math.Max(1, blur.RadiusY * 2);
        blur.Kernel = source.cuaq();
        blur.SourceBounds = new Rectangle(source.cuak(), source.cual(), source.cuao(), source.cuap());
        // The region grows the output bounds by the radius on each side, so windows near the edges
        // still index inside Buffer.
        blur.Region = new Dimensions2(bounds.casz() - blur.RadiusX, bounds.catd() - blur.RadiusY, bounds.catf() + 2 * blur.RadiusX, bounds.cath() + 2 * blur.RadiusY);
        blur.Buffer = new Vector4[blur.Region.catf() * blur.Region.cath()];
        blur.BackBuffer = new Vector4[blur.Region.catf() * blur.Region.cath()];
        ParallelRasterizer rasterizer = new ParallelRasterizer();
        rasterizer.ForEachRegion(blur.Region.cats(), blur.ComputePixel, cancellationToken);
        // BackBuffer starts as a copy, so padding pixels that no pass writes keep their sampled
        // values after the swaps.
        Array.Copy(blur.Buffer, blur.BackBuffer, blur.Buffer.Length);
        // Rows from RadiusY up to height + RadiusY cover the output rows, skipping the top
        // padding.
        int num3 = bounds.cath() + blur.RadiusY;
        blur.EndX = bounds.catf() + blur.RadiusX;
        blur.WindowArea = blur.WindowWidth * blur.WindowHeight;
        BlurRowPass rowPass = new BlurRowPass();
        rowPass.Context = blur;
        // Passes 0 and 1 write into BackBuffer and then swap, so the next pass reads their result.
        // Pass 2 writes straight to Target, so it needs no swap.
        for (rowPass.Pass = 0; rowPass.Pass < 3; rowPass.Pass++)
        {
            rasterizer.ParallelFor(blur.RadiusY, num3, rowPass.ProcessRow, cancellationToken);
            if (rowPass.Pass < 2)
            {
                Vector4[] array = blur.Buffer;
                blur.Buffer = blur.BackBuffer;
                blur.BackBuffer = array;
            }
        }
    }

    private sealed class BlurRowPass
    {
        public int Pass;

        public GaussianBlurEffect.BlurContext Context;

        /// <summary>
        /// Each call reads only Buffer and writes only its own row of BackBuffer or Target, which
        /// is why rows can run in parallel.
        /// </summary>
        internal void ProcessRow(int row)
        {
            // Holds the vertical sum of each column in the current window. The window's top row is
            // row - RadiusY.
            Vector4[] array = new Vector4[Context.WindowWidth];
            Vector4 sum = default(Vector4);
            int num = row - Context.RadiusY;
            bool flag = false;
            for (int i = Context.RadiusX; i < Context.EndX; i++)
            {
                int num2 = i - Context.RadiusX;
                // The first x sums every column. Later steps slide the window one column right by
                // shifting the sums left and summing only the new rightmost column.
                if (!flag)
                {
                    for (int j = 0; j < Context.WindowHeight; j++)
                    {
                        for (int k = 0; k < Context.WindowWidth; k++)
                        {
                            Vector4 pixel = Context.Buffer[num2 + k + (num + j) * Context.Region.catf()];
                            array[k] = ((j == 0) ? pixel : (array[k] + pixel));
                        }
                    }

                    flag = true;
                }
                else
                {
                    Array.Copy(array, 1, array, 0, array.Length - 1);
                    int num3 = Context.WindowWidth - 1;
                    Vector4 column = Context.Buffer[num2 + num3 + num * Context.Region.catf()];
                    for (int l = 1; l < Context.WindowHeight; l++)
                    {
                        Vector4 pixel2 = Context.Buffer[num2 + num3 + (num + l) * Context.Region.catf()];
                        column += pixel2;
                    }

                    array[num3] = column;
                }

                sum = array[0];
                for (int m = 1; m < Context.WindowWidth; m++)
                {
                    sum += array[m];
                }

                // Dividing by WindowArea turns the window sum into its average colour.
                sum /= (float)Context.WindowArea;
                if (Pass < 2)
                {
                    Context.BackBuffer[i + row * Context.Region.catf()] = sum;
                }
                else
                {
                    // The final pass adds the region origin to get surface coordinates, and
                    // encodes back to sRGB when the data was linearised.
                    Context.Target.cubc(i + Context.Region.catb(), row + Context.Region.catc(), Context.LinearRgb ? GammaCodec.ToSrgbArgb(sum) : GammaCodec.ToArgb(sum));
                }
            }
        }
    }

    private sealed class BlurContext
    {
        public Rectangle SourceBounds;

        public int[] Kernel;

        public int Seed;

        public Vector4[] Buffer;

        public Dimensions2 Region;

        public bool LinearRgb;

        public int WindowWidth;

        public int RadiusY;

        public int RadiusX;

        public int WindowHeight;

        public int WindowArea;

        public Vector4[] BackBuffer;

        public ImageSurface Target;

        public int EndX;

        internal void ComputePixel(int x, int y)
        {
            // Samples the source at (x, y) and stores it relative to the region origin, converting
            // to linear light when LinearRgb is set.
            int value = PixelSampler.hasd(x, y, SourceBounds, Kernel, Seed);
            Buffer[x - Region.catb() + (y - Region.catc()) * Region.catf()] = (LinearRgb ? GammaCodec.FromArgbLinear(value) : GammaCodec.FromArgb(value));
        }
    }
}
