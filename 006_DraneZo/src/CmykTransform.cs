/*
 * Converts CMYK colors to RGB by four-dimensional interpolation in a static byte lookup table.
 * Convert handles one color and ConvertBlocks handles packed pixel runs, and both call
 * InterpolateLut with output scaled to 0..1. A separate path, Process, hands arrays to a
 * StreamProcessor2 built from the two constructor streams. ComputeNeugebauer computes RGB as a
 * weighted sum over combinations of inks. The class also reports its color kinds and its four
 * components, and checks that values lie in 0..1.
 */
using System.IO;

/// <summary>Color conversions from CMYK to RGB.</summary>
internal sealed class CmykTransform : ColorTransform3
{
    private readonly StreamProcessor2 streamProcessor;

    /// <summary>
    /// Rows are indexed by the packed grid position computed in InterpolateLut, with three byte
    /// channels per row; the table must hold at least 8*16*16*8 = 16384 rows before any conversion
    /// runs.
    /// </summary>
    private static byte[,] lookupTable;

    /// <summary>
    /// Constructs the CMYK conversion from the given streams.
    /// </summary>
    /// <param name="dataStream">First stream handed to the stream processor.</param>
    /// <param name="colorTable">Second stream handed to the stream processor.</param>
    public CmykTransform(Stream dataStream, Stream colorTable)
    {
        streamProcessor = new StreamProcessor2(dataStream, colorTable);
    }

    /// <summary>
    /// Hands both arrays to the stream processor built in the constructor; this path does not use
    /// the lookup table.
    /// </summary>
    public void Process(double[] input, double[] output)
    {
        streamProcessor.gomu(input, output);
    }

    /// <summary>
    /// Method to convert a component of this color space (CMYK) into
    /// a corresponding component of the default rgb color space (RGB).
    /// </summary>
    /// <param name="components">A normalized CMYK component.</param>
    /// <param name="result">Receives the normalized RGB component.</param>
    /// <returns>A normalized RGB component.</returns>
    public override double[] Convert(double[] components, double[] result)
    {
        InterpolateLut(components, result, true);
        return result;
    }

    /// <summary>
    /// Reads four values per pixel from input and writes three per pixel to output, so input needs
    /// 4*pixelCount entries and output 3*pixelCount. The inherited buffers fniv and fniu are reused
    /// for every pixel instead of being allocated.
    /// </summary>
    public override double[] ConvertBlocks(double[] input, double[] output, int pixelCount)
    {
        double[] cmyk = fniv;
        double[] rgb = fniu;
        int inputIndex = 0, outputIndex = 0;
        for (int pixel = 0; pixel < pixelCount; pixel++)
        {
            cmyk[0] = input[inputIndex++];
            cmyk[1] = input[inputIndex++];
            cmyk[2] = input[inputIndex++];
            cmyk[3] = input[inputIndex++];
            InterpolateLut(cmyk, rgb, true);
            output[outputIndex++] = rgb[0];
            output[outputIndex++] = rgb[1];
            output[outputIndex++] = rgb[2];
        }
        return output;
    }

    public override ColorSpaceKind5 ColorType
    {
        get { return ColorSpaceKind5.Cmyk; }
    }

    public override ColorSpaceKind4 __nee21628c66ac2cd622f3cafe
    {
        get { return ColorSpaceKind4.DeviceCMYK; }
    }

    public override int ComponentCount
    {
        get { return 4; }
    }

    public override IAnnotationCollection2 CreateConverter
    {
        get { return new CmykColor2(); }
    }

    public override PdfObject DefaultColor
    {
        get { return __n84f1e37eb3b0eaf8fd585353(); }
    }

    /// <summary>
    /// The base check runs first; then every value must lie in 0..1 inclusive, so 1.0001 fails here
    /// even though InterpolateLut would clamp it.
    /// </summary>
    protected override bool IsInRange(double[] values)
    {
        if (!base.IsInRange(values))
            return false;
        foreach (double value in values)
            if (value < 0 || value > 1)
                return false;
        return true;
    }

    /// <summary>
    /// Each ink contributes its amount when present and one minus that amount when absent, and the
    /// product of four such factors weights one ink combination. Each combination then adds its own
    /// coefficients to red, green and blue. With cyan 1 and the rest 0, only the cyan-only product
    /// is 1, giving red 0, green 0.6784, blue 0.9373; with all inks 0, the output is 1, 1, 1.
    /// </summary>
    internal static void ComputeNeugebauer(double[] input, double[] output)
    {
        double cyan = input[0];
        double magenta = input[1];
        double yellow = input[2];
        double black = input[3];

        double noCyan = 1 - cyan;
        double noMagenta = 1 - magenta;
        double noYellow = 1 - yellow;
        double noBlack = 1 - black;

        double weight = noCyan * noMagenta * noYellow * noBlack;
        double red = weight;
        double green = weight;
        double blue = weight;

        weight = (noCyan * noMagenta * noYellow * black);
        red += 0.1373 * weight;
        green += 0.1216 * weight;
        blue += 0.1255 * weight;
        weight = (noCyan * noMagenta * yellow * noBlack);
        red += weight;
        green += 0.9490 * weight;
        weight = (noCyan * noMagenta * yellow * black);
        red += 0.1098 * weight;
        green += 0.1020 * weight;
        weight = (noCyan * magenta * noYellow * noBlack);
        red += 0.9255 * weight;
        blue += 0.5490 * weight;
        weight = (noCyan * magenta * noYellow * black);
        red += 0.1412 * weight;
        weight = (noCyan * magenta * yellow * noBlack);
        red += 0.9294 * weight;
        green += 0.1098 * weight;
        blue += 0.1412 * weight;
        weight = (noCyan * magenta * yellow * black);
        red += 0.1333 * weight;
        weight = (cyan * noMagenta * noYellow * noBlack);
        green += 0.6784 * weight;
        blue += 0.9373 * weight;
        weight = (cyan * noMagenta * noYellow * black);
        green += 0.0588 * weight;
        blue += 0.1412 * weight;
        weight = (cyan * noMagenta * yellow * noBlack);
        green += 0.6510 * weight;
        blue += 0.3137 * weight;
        weight = (cyan * noMagenta * yellow * black);
        green += 0.0745 * weight;
        weight = (cyan * magenta * noYellow * noBlack);
        red += 0.1804 * weight;
        green += 0.1922 * weight;
        blue += 0.5725 * weight;
        weight = (cyan * magenta * noYellow * black);
        blue += 0.0078 * weight;
        weight = (cyan * magenta * yellow * noBlack);
        red += 0.2118 * weight;
        green += 0.2119 * weight;
        blue += 0.2235 * weight;
        output[0] = red;
        output[1] = green;
        output[2] = blue;
    }

    internal static void InterpolateLut(double[] input, double[] output, bool normalize)
    {
        int baseIndex, index;
        double red, green, blue;
        int corner;
        double cyan = input[0];
        double magenta = input[1];
        double yellow = input[2];
        double black = input[3];

        // Inputs are clamped to 0..1 so the cell indices stay inside the grid.
        cyan = cyan < 0 ? 0 : cyan > 1 ? 1 : cyan;
        magenta = magenta < 0 ? 0 : magenta > 1 ? 1 : magenta;
        yellow = yellow < 0 ? 0 : yellow > 1 ? 1 : yellow;
        black = black < 0 ? 0 : black > 1 ? 1 : black;

        // Cyan and black span 8 grid points, magenta and yellow 16. For cyan 0.5, 0.5*7 = 3.5
        // gives cell 3 with fraction 0.5.
        int cyanCell = (int)(cyan * 7);
        int magentaCell = (int)(magenta * 15);
        int yellowCell = (int)(yellow * 15);
        int blackCell = (int)(black * 7);

        double weight;
        double cyanFraction = cyan * 7 - cyanCell;
        double magentaFraction = magenta * 15 - magentaCell;
        double yellowFraction = yellow * 15 - yellowCell;
        double blackFraction = black * 7 - blackCell;
        // Strides follow the grid sizes: black 1, yellow 8, magenta 8*16 = 128, cyan 128*16 =
        // 2048.
        baseIndex = cyanCell * 2048 + magentaCell * 128 + yellowCell * 8 + blackCell;
        double cyanWeight, magentaWeight, yellowWeight, blackWeight;
        // At the top cell, such as cyan 1 giving cell 7 with fraction 0, the neighbour index falls
        // back to the base index so no row past the table is read; the weight on that side is then
        // 0.
        int cyanNext = (cyanCell >= 7) ? baseIndex : baseIndex + 2048;
        int magentaNext = (magentaCell >= 15) ? baseIndex : baseIndex + 128;
        int yellowNext = (yellowCell >= 15) ? baseIndex : baseIndex + 8;
        int blackNext = (blackCell >= 7) ? baseIndex : baseIndex + 1;

        red = 0;
        green = 0;
        blue = 0;
        // Visits the 16 corners of the cell, where bits 0 to 3 choose whether cyan, magenta,
        // yellow or black takes the next grid point. Each corner's weight is the product of the
        // four per-axis weights, and the weights sum to 1.
        for (corner = 0; corner < 16; corner++)
        {
            index = baseIndex;
            if ((corner & 1) != 0)
            {
                index += cyanNext - baseIndex;
                cyanWeight = cyanFraction;
            }
            else
            {
                cyanWeight = 1.0 - cyanFraction;
            }
            if ((corner & 2) != 0)
            {
                index += magentaNext - baseIndex;
                magentaWeight = magentaFraction;
            }
            else
            {
                magentaWeight = 1.0 - magentaFraction;
            }
            if ((corner & 4) != 0)
            {
                index += yellowNext - baseIndex;
                yellowWeight = yellowFraction;
            }
            else
            {
                yellowWeight = 1.0 - yellowFraction;
            }
            if ((corner & 8) != 0)
            {
                index += blackNext - baseIndex;
                blackWeight = blackFraction;
            }
            else
            {
                blackWeight = 1.0 - blackFraction;
            }
            weight = (cyanWeight * magentaWeight * yellowWeight * blackWeight);
            red += lookupTable[index, 0] * weight;
            green += lookupTable[index, 1] * weight;
            blue += lookupTable[index, 2] * weight;
        }
        // Results are clamped to the byte range 0..255, then divided by 255 when normalize is set,
        // as Convert and ConvertBlocks request.
        if (red < 0) red = 0;
        if (red > 255) red = 255;
        if (green < 0) green = 0;
        if (green > 255) green = 255;
        if (blue < 0) blue = 0;
        if (blue > 255) blue = 255;
        if (normalize)
        {
            output[0] = red / 255.0;
            output[1] = green / 255.0;
            output[2] = blue / 255.0;
        }
        else
        {
            output[0] = red;
            output[1] = green;
            output[2] = blue;
        }
    }
}
