/*
 * Fills a region with a shaded colour. It resolves the named source, gets a three-value vector per
 * pixel from it through tgy, and takes the dot product of that vector with a colour-map vector. It
 * scales the product by the factor and multiplies it by the colour-map colour, giving an opaque
 * RGBA pixel. When the render context's scale is not 1, the bounds are divided by the scale with a
 * diagonal matrix. The source gets the scale through cvqy and the output gets its reciprocal.
 */
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class ShadingFilter : miv
{
    private ztd colorMap;
    private float red;
    private float green;
    private float blue;
    private float m;
    private string srcName;

    /// <summary>
    /// factor is kept in m and multiplies every dot product; blue and green are also passed to the
    /// colour map's per-row call.
    /// </summary>
    internal ShadingFilter(string srcName, string id, ztd colorMap, float factor, float red, float green, float blue, bool inPlace)
        : base(id, inPlace)
    {
        this.srcName = srcName;
        this.colorMap = colorMap;
        this.m = factor;
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    protected override RenderResult ScaleRegion(RenderContext2 gs, Bounds2 inputCTM, Bounds2 rCTM)
    {
        if (gs.GetScaleX() != 1.0f || gs.GetScaleY() != 1.0f)
        {
            // For a scale of 2 the matrix has diagonal entries of 0.5; both bounds get the same
            // matrix.
            inputCTM = inputCTM.bpim(new Matrix(1.0f / gs.GetScaleX(), 0, 0, 1.0f / gs.GetScaleY(), 0, 0));
            rCTM = rCTM.bpim(new Matrix(1.0f / gs.GetScaleX(), 0, 0, 1.0f / gs.GetScaleY(), 0, 0));
        }

        return base.ScaleRegion(gs, inputCTM, rCTM);
    }
    protected override void ApplyShading(RenderContext2 gs, Bounds2 ctm, RenderResult values, CancellationToken ct)
    {
        float rr;
        // The source is resolved with the bounds as passed in, before they are rescaled below.
        RenderResult sva = gs.Resolve(ddlm(), ctm, srcName, ct);
        if (gs.GetScaleX() != 1.0f || gs.GetScaleY() != 1.0f)
        {
            sva.cvqy(gs.GetScaleX(), gs.GetScaleY(), ct);
            ctm = ctm.bpim(new Matrix(1.0f / gs.GetScaleX(), 0, 0, 1.0f / gs.GetScaleY(), 0, 0));
        }

        tgy sc = new tgy(red, green, blue);

        float[] fj = ddlp(colorMap.__ncea98ab1ae1a170a2f4011c2());

        float[][][] ds = sc.esir(sva, ctm, ct);

        // This flag chooses between a fresh set of map vectors per row and one constant vector for
        // every pixel.
        if (!colorMap.__n09eea6f0586c57b455775eab())
        {
            for (int y = ctm.bphy(); y < ctm.bphu(); y++)
            {
                // Cancellation is checked once per row, so a cancel takes effect at the next row
                // boundary.
                ct.ThrowIfCancellationRequested();
                // ds and the map rows start at index zero, so the bounds' start is subtracted; y
                // equal to bphy() reads ds[0].
                float[][] gd = ds[y - ctm.bphy()];
                float[][] ArValue = colorMap.__nc60f91c5555608b75d0eac9c(ctm.bphx(), y * blue, gd, green, ctm.bpib());
                for (int j = ctm.bphx(); j < ctm.bpht(); j++)
                {
                    float[] gauss = gd[j - ctm.bphx()];
                    float[] farValue = ArValue[j - ctm.bphx()];

                    // For m = 2, a pixel vector of (1, 0, 0) and a map vector of (0.5, 0.3, 0.2),
                    // rr is 1.
                    rr = m * (gauss[0] * farValue[0] + gauss[1] * farValue[1] + gauss[2] * farValue[2]);
                    values.cvqw(j, y, new float[] {
                        rr * fj[0], rr * fj[1], rr * fj[2], 1
                    });
                }
            }
        }
        else
        {
            float[] gauss = new float[3];
            // The map is queried once at (0, 0, 0), and the result is reused for the whole region.
            colorMap.__nfae0b88bb21c23cb312441ab(0f, 0f, 0f, gauss);

            for (int y = ctm.bphy(); y < ctm.bphu(); y++)
            {
                ct.ThrowIfCancellationRequested();
                float[][] gd = ds[y - ctm.bphy()];
                for (int j = ctm.bphx(); j < ctm.bpht(); j++)
                {
                    float[] gaussValue = gd[j - ctm.bphx()];

                    rr = m * (gaussValue[0] * gauss[0] + gaussValue[1] * gauss[1] + gaussValue[2] * gauss[2]);
                    values.cvqw(j, y, new float[] {
                        rr * fj[0], rr * fj[1], rr * fj[2], 1
                    });
                }
            }
        }

        // Restore scaling.
        if (gs.GetScaleX() != 1.0f || gs.GetScaleY() != 1.0f)
        {
            // The reciprocal passed here undoes the cvqy call made on the source at the start.
            values.cvqy(1.0f / gs.GetScaleX(), 1.0f / gs.GetScaleY(), ct);
        }
    }
}
