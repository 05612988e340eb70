/*
 * Generates Perlin-style gradient noise for an SVG turbulence filter, writing one four-channel
 * value per pixel of the filter bounds. OnProcessed reseeds the permutation and gradient tables
 * from the stored seed, then runs RenderColumn for each x, which calls Turbulence once per
 * channel. Turbulence sums octaves of Noise, and Noise reads the tables that Initialize fills, so
 * Initialize must run before any sampling. Under a scaled context, bounds are mapped back to
 * unscaled units before sampling, and the inverse factors are then passed to Resize.
 */
using System;
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class TurbulenceFilterPrimitive : ColorSpace6
{
    /// <summary>
    /// The first 256 entries are a shuffle of 0..255 and the rest repeat the start, so Noise can
    /// index lattice[i + by] with both terms up to 255 without wrapping.
    /// </summary>
    private int[] lattice;
    /// <summary>
    /// Indexed [channel][lattice entry][axis]; each entry is a unit-length 2D gradient, and entries
    /// from 256 upward are copies of the start, as in the lattice.
    /// </summary>
    private double[][][] gradients;
    private float baseFrequencyX;
    private float baseFrequencyY;
    private int octaves;
    private bool fractalNoise;
    private bool stitchTiles;
    private int seed;

    internal TurbulenceFilterPrimitive(string result, float baseFrequencyX, float baseFrequencyY, int octaves, bool fractalNoise, bool stitchTiles, int seed, bool flag)
        : base(result, flag)
    {
        this.baseFrequencyX = baseFrequencyX;
        this.baseFrequencyY = baseFrequencyY;
        this.octaves = octaves;
        this.fractalNoise = fractalNoise;
        this.stitchTiles = stitchTiles;
        this.seed = seed;

        // 514 entries: 256 shuffled values plus the 258 copies that Initialize fills.
        int size = 514;
        lattice = new int[size];
        gradients = new double[4][][];
        for (int channel = 0; channel < 4; channel++)
        {
            gradients[channel] = new double[size][];
            for (int i = 0; i < size; i++)
            {
                gradients[channel][i] = new double[2];
            }
        }
    }

    protected override PixelBuffer BuildResult(RenderContext context, Bounds4 bounds, Bounds4 region)
    {
        // Bounds and region are divided by the context scale before the base builds the buffer;
        // with scale 2, a 200-pixel-wide region becomes 100.
        if (context.GetScaleX() != 1f || context.GetScaleY() != 1f)
        {
            bounds = bounds.Transform(new Matrix(1f / context.GetScaleX(), 0f, 0f, 1f / context.GetScaleY(), 0f, 0f));
            region = region.Transform(new Matrix(1f / context.GetScaleX(), 0f, 0f, 1f / context.GetScaleY(), 0f, 0f));
        }
        return base.BuildResult(context, bounds, region);
    }

    protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer buffer, CancellationToken cancellationToken)
    {
        if (context.GetScaleX() != 1f || context.GetScaleY() != 1f)
        {
            bounds = bounds.Transform(new Matrix(1f / context.GetScaleX(), 0f, 0f, 1f / context.GetScaleY(), 0f, 0f));
        }

        // Reseeding on every pass refills the shared tables, so the same seed gives the same noise
        // each time this primitive renders.
        Initialize(seed);
        CancellableLoop loop = new CancellableLoop();
        loop.RunLoop(bounds.Left(), bounds.Right(), x => RenderColumn(x, bounds, buffer), cancellationToken);

        if (context.GetScaleX() != 1f || context.GetScaleY() != 1f)
        {
            buffer.Resize(1f / context.GetScaleX(), 1f / context.GetScaleY(), cancellationToken);
        }
    }

    /// <summary>
    /// Fills column x from Top up to but not including Bottom, sampling each of the four channels
    /// independently.
    /// </summary>
    private void RenderColumn(int x, Bounds4 bounds, PixelBuffer buffer)
    {
        float[] channels = new float[4];
        for (int y = bounds.Top(); y < bounds.Bottom(); y++)
        {
            for (int channel = 0; channel < 4; channel++)
            {
                channels[channel] = (float)Turbulence(channel, new double[] { x, y }, baseFrequencyX, baseFrequencyY, octaves, fractalNoise, stitchTiles,
                    bounds.Left(), bounds.Top(), bounds.Width(), bounds.Height());
                // Fractal noise is signed, roughly -1 to 1, so it is mapped to 0 to 1; for example
                // -0.4 becomes 0.3. Turbulence sums absolute values, so it is already
                // non-negative.
                if (fractalNoise)
                {
                    channels[channel] = (channels[channel] + 1f) / 2f;
                }
            }
            buffer.SetPixel(x, y, channels[0], channels[1], channels[2], channels[3]);
        }
    }

    /// <summary>
    /// Maps any seed into 1..2147483646 because the generator needs a positive state: 0 becomes 1,
    /// -5 becomes 6, and larger values are clamped.
    /// </summary>
    private long NormalizeSeed(long value)
    {
        if (value <= 0L)
        {
            value = -(value % 2147483646L) + 1L;
        }
        if (value > 2147483646L)
        {
            value = 2147483646L;
        }
        return value;
    }

    /// <summary>
    /// One step of x*16807 mod 2147483647, computed with Schrage's split using 127773 and 2836;
    /// from state 1 the next state is 16807. Results stay within 1..2147483646.
    /// </summary>
    private long NextRandom(long value)
    {
        long result = 16807L * (value % 127773L) - 2836L * (value / 127773L);
        if (result <= 0L)
        {
            result += 2147483647L;
        }
        return result;
    }

    private void Initialize(long seedValue)
    {
        seedValue = NormalizeSeed(seedValue);
        for (int channel = 0; channel < 4; channel++)
        {
            for (int i = 0; i < 256; i++)
            {
                lattice[i] = i;
                for (int axis = 0; axis < 2; axis++)
                {
                    // Each component is (r % 512 - 256) / 256, which lies between -1 and just
                    // under 1, before the pair is scaled to unit length.
                    gradients[channel][i][axis] = ((seedValue = NextRandom(seedValue)) % 512L - 256L) / 256d;
                }
                double length = Math.Sqrt(gradients[channel][i][0] * gradients[channel][i][0] + gradients[channel][i][1] * gradients[channel][i][1]);
                gradients[channel][i][0] /= length;
                gradients[channel][i][1] /= length;
            }
        }

        // Shuffles the first 256 entries, swapping each index from 255 down to 1 with the index
        // given by the next random value mod 256.
        for (int i = 255; i > 0; i--)
        {
            int swap = lattice[i];
            seedValue = NextRandom(seedValue);
            int j = (int)seedValue % 256;
            lattice[i] = lattice[j];
            lattice[j] = swap;
        }

        // Copies entries 0..257 to 256..513 so that lookups past 255 repeat the table.
        for (int i = 0; i < 258; i++)
        {
            lattice[256 + i] = lattice[i];
            for (int channel = 0; channel < 4; channel++)
            {
                for (int axis = 0; axis < 2; axis++)
                {
                    gradients[channel][256 + i][axis] = gradients[channel][i][axis];
                }
            }
        }
    }

    /// <summary>
    /// Smoothstep 3t² - 2t³, flat at t = 0 and at t = 1; t = 0.25 gives 0.15625.
    /// </summary>
    private double SCurve(double t)
    {
        return t * t * (3d - 2d * t);
    }

    private double Lerp(double t, double from, double to)
    {
        return from + t * (to - from);
    }

    /// <summary>
    /// Returns gradient noise at point for one channel. It blends, with smoothed weights, the dot
    /// products of the four surrounding corner gradients with the point's offsets from those
    /// corners.
    /// </summary>
    private double Noise(int channel, double[] point, StitchInfo stitch)
    {
        // Adding 4096 keeps coordinates above -4096 positive, so the int cast acts as a floor; for
        // x = 1.25, t = 4097.25, bx0 = 4097, rx0 = 0.25 and rx1 = -0.75.
        double t = point[0] + 4096d;
        int bx0 = (int)t;
        int bx1 = bx0 + 1;
        double rx0 = t - (int)t;
        double rx1 = rx0 - 1d;

        t = point[1] + 4096d;
        int by0 = (int)t;
        int by1 = by0 + 1;
        double ry0 = t - (int)t;
        double ry1 = ry0 - 1d;

        // When stitching, cell indices at or past the wrap column or row move back by the tile
        // size in cells, so the far edge samples the same gradients as the near edge.
        if (stitch != null)
        {
            if (bx0 >= stitch.WrapX)
            {
                bx0 -= stitch.Width;
            }
            if (bx1 >= stitch.WrapX)
            {
                bx1 -= stitch.Width;
            }
            if (by0 >= stitch.WrapY)
            {
                by0 -= stitch.Height;
            }
            if (by1 >= stitch.WrapY)
            {
                by1 -= stitch.Height;
            }
        }

        // Masking keeps the indices in 0..255; for example, 4097 & 255 is 1.
        bx0 &= 255;
        bx1 &= 255;
        by0 &= 255;
        by1 &= 255;

        int i = lattice[bx0];
        int j = lattice[bx1];
        int b00 = lattice[i + by0];
        int b10 = lattice[j + by0];
        int b01 = lattice[i + by1];
        int b11 = lattice[j + by1];

        double sx = SCurve(rx0);
        double sy = SCurve(ry0);

        double[] q = gradients[channel][b00];
        double u = rx0 * q[0] + ry0 * q[1];
        q = gradients[channel][b10];
        double v = rx1 * q[0] + ry0 * q[1];
        double a = Lerp(sx, u, v);

        q = gradients[channel][b01];
        u = rx0 * q[0] + ry1 * q[1];
        q = gradients[channel][b11];
        v = rx1 * q[0] + ry1 * q[1];
        double b = Lerp(sx, u, v);

        return Lerp(sy, a, b);
    }

    /// <summary>
    /// Sums octaveCount noise layers for one channel. Each layer doubles the sampling frequency and
    /// halves its weight, and uses signed noise for a fractal sum or absolute noise otherwise. With
    /// zero octaves the result is 0.
    /// </summary>
    private double Turbulence(int channel, double[] point, double frequencyX, double frequencyY, int octaveCount, bool fractalSum, bool doStitch,
        double tileX, double tileY, double tileWidth, double tileHeight)
    {
        StitchInfo stitch = null;
        if (doStitch)
        {
            // Snaps the frequency to the nearer value that gives a whole number of cycles across
            // the tile. For width 100 at 0.025 the choices are 0.02 and 0.03; 0.025/0.02 = 1.25 is
            // not below 0.03/0.025 = 1.2, so 0.03 is used.
            if (frequencyX != 0d)
            {
                double lowFrequency = Math.Floor(tileWidth * frequencyX) / tileWidth;
                double highFrequency = Math.Ceiling(tileWidth * frequencyX) / tileWidth;
                if (frequencyX / lowFrequency < highFrequency / frequencyX)
                {
                    frequencyX = lowFrequency;
                }
                else
                {
                    frequencyX = highFrequency;
                }
            }
            if (frequencyY != 0d)
            {
                double lowFrequency = Math.Floor(tileHeight * frequencyY) / tileHeight;
                double highFrequency = Math.Ceiling(tileHeight * frequencyY) / tileHeight;
                if (frequencyY / lowFrequency < highFrequency / frequencyY)
                {
                    frequencyY = lowFrequency;
                }
                else
                {
                    frequencyY = highFrequency;
                }
            }

            // Width is the tile size in cells (100 * 0.03 rounds to 3), and WrapX is the cell
            // index, including the 4096 offset, at which wrapping starts.
            stitch = new StitchInfo();
            stitch.Width = (int)(tileWidth * frequencyX + 0.5);
            stitch.WrapX = (int)(tileX * frequencyX + 4096d + stitch.Width);
            stitch.Height = (int)(tileHeight * frequencyY + 0.5);
            stitch.WrapY = (int)(tileY * frequencyY + 4096d + stitch.Height);
        }

        double sum = 0d;
        double[] vector = new double[2];
        vector[0] = point[0] * frequencyX;
        vector[1] = point[1] * frequencyY;
        double ratio = 1d;
        for (int octave = 0; octave < octaveCount; octave++)
        {
            if (fractalSum)
            {
                sum += Noise(channel, vector, stitch) / ratio;
            }
            else
            {
                sum += Math.Abs(Noise(channel, vector, stitch)) / ratio;
            }
            vector[0] *= 2d;
            vector[1] *= 2d;
            ratio *= 2d;
            // Doubling the frequency doubles the tile's cell count, and the wrap point is doubled
            // around the 4096 offset so it stays aligned with the scaled coordinates.
            if (stitch != null)
            {
                stitch.Width *= 2;
                stitch.WrapX = 2 * stitch.WrapX - 4096;
                stitch.Height *= 2;
                stitch.WrapY = 2 * stitch.WrapY - 4096;
            }
        }
        return sum;
    }

    /// <summary>
    /// Stitching state that each octave changes, so every Turbulence call builds its own.
    /// </summary>
    private sealed class StitchInfo
    {
        internal int Width;
        internal int Height;
        internal int WrapX;
        internal int WrapY;
    }
}
