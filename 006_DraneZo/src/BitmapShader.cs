/*
 * Fills a bitmap with a lighting pass in which every pixel becomes the light's color, scaled so
 * its brightest channel is 255, with the alpha byte carrying the shading strength. ShadeBitmap
 * takes one of three paths. A non-uniform light is queried row by row through Subdivide2D. A
 * SpotLight2 is queried the same way but also multiplies in a per-column factor. Any other light
 * gives one direction from AddSegment that is used for every pixel. Each path fills one packed int
 * buffer, WritePixels copies it back into the image, and ClampToByte keeps alpha within 0 to 255.
 */
using System;
using System.Drawing;

internal sealed class BitmapShader
{
    private Bitmap bitmap;
    private double stepX;
    private double stepY;
    private double intensityScale;
    private double exponent;
    private ColorModel2 light;
    private Rectangle bounds;
    private bool useAlternateValues;

    public BitmapShader(Bitmap bitmap, Rectangle bounds, double intensityScale, double exponent, ColorModel2 light, double stepX, double stepY, bool useAlternateValues)
    {
        this.bitmap = bitmap;
        this.bounds = bounds;
        this.stepX = stepX;
        this.intensityScale = intensityScale;
        this.exponent = exponent;
        this.light = light;
        this.stepY = stepY;
        this.useAlternateValues = useAlternateValues;
    }

    /// <summary>
    /// Pixels are written row by row into a local buffer, which is then copied back into the image.
    /// </summary>
    public void ShadeBitmap(Bitmap image)
    {
        float[] lightColor = light.GetValues(useAlternateValues);
        int width = image.Width;
        int height = image.Height;

        // The buffer is indexed y * width + x, the same layout WritePixels reads; it is seeded
        // from the image, then each shading path overwrites it from index 0 in that order.
        int[] pixels = new int[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                pixels[y * width + x] = BitmapHelper.ColorToRgb(image.GetPixel(x, y));
            }
        }

        int offset = 0;
        // This is the gap added after each row; both widths come from image.Width, so it is 0 and
        // offset advances exactly one row per row.
        int rowPadding = image.Width - width;
        double originX = 0d;
        double originY = 0d;

        double maxIntensity = lightColor[0] > lightColor[1] ? lightColor[0] : lightColor[1];
        maxIntensity = maxIntensity > lightColor[2] ? maxIntensity : lightColor[2];
        double factor = 255d / maxIntensity;
        // Packs the color as 0xRRGGBB with the top channel at 255; e.g. light (0.5, 0.25, 0.25)
        // gives factor 510 and channels 255, 128, 128, so 0xFF8080.
        int rgb = (int)(lightColor[0] * factor + 0.5);
        rgb = (rgb << 8) | (int)(lightColor[1] * factor + 0.5);
        rgb = (rgb << 8) | (int)(lightColor[2] * factor + 0.5);
        // Peak alpha before clamping: for that light with intensityScale 1, 0.5 * 255 = 127.5, so
        // full intensity 1 yields alpha 128.
        maxIntensity *= 255d * intensityScale;

        float[][][] normals = new float[height][][];
        for (int row = 0; row < height; row++)
        {
            normals[row] = new float[width][];
            for (int col = 0; col < width; col++)
            {
                normals[row][col] = new float[3];
            }
        }

        if (!light.IsUniform())
        {
            float[][] directions = new float[width][];
            for (int col = 0; col < width; col++)
            {
                directions[col] = new float[4];
            }

            for (int row = 0; row < height; row++)
            {
                float[][] rowNormals = normals[row];
                for (int col = 0; col < width; col++)
                {
                    rowNormals[col] = new float[4];
                }

                // Each call covers one row: x starts at originX and advances stepX per column, and
                // y is originY + row * stepY; the loop below reads rowNormals and directions per
                // column.
                light.Subdivide2D((float)originX, (float)(originY + row * stepY), (float)stepX, width, rowNormals, directions);
                for (int col = 0; col < width; col++)
                {
                    float[] normal = rowNormals[col];
                    float[] direction = directions[col];
                    // Adding the +z axis before dividing by the length turns a unit light
                    // direction into the half-way vector toward a viewer looking along +z.
                    direction[2]++;
                    float length = direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2];
                    length = (float)Math.Sqrt(length);
                    // The cosine between normal and that vector is raised to exponent, so larger
                    // exponents narrow the bright region.
                    float intensity = (float)Math.Pow((normal[0] * direction[0] + normal[1] * direction[1] + normal[2] * direction[2]) / (double)length, exponent);
                    int value = (int)(maxIntensity * intensity + 0.5);
                    // Alpha holds the clamped intensity, while the low 24 bits are the normalized
                    // light color in every path.
                    pixels[offset++] = (ClampToByte(value) << 24) | rgb;
                }

                offset += rowPadding;
            }

            WritePixels(image, pixels);
            return;
        }

        if (light is SpotLight2 spotLight)
        {
            float[][] directions = new float[width][];
            for (int row = 0; row < height; row++)
            {
                float[][] rowNormals = normals[row];
                spotLight.Subdivide2D((float)originX, (float)(originY + row * stepY), (float)stepX, width, rowNormals, directions);
                for (int col = 0; col < width; col++)
                {
                    float[] normal = rowNormals[col];
                    float[] direction = directions[col];
                    double intensity = direction[3];
                    int value;
                    // A zero factor short-circuits to alpha 0 and skips the normalization and Pow.
                    if (intensity == 0d)
                    {
                        value = 0;
                    }
                    else
                    {
                        direction[2]++;
                        float length = direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2];
                        length = (float)Math.Sqrt(length);
                        double dot = normal[0] * direction[0] + normal[1] * direction[1] + normal[2] * direction[2];
                        // E.g. factor 0.5 with cosine 0.8 and exponent 1 gives 0.4, which with
                        // maxIntensity 127.5 yields alpha 51.
                        intensity *= Math.Pow(dot / length, exponent);
                        value = ClampToByte((int)(maxIntensity * intensity + 0.5));
                    }

                    pixels[offset++] = (value << 24) | rgb;
                }

                offset += rowPadding;
            }

            WritePixels(image, pixels);
            return;
        }

        float[] lightDirection = new float[3];
        // Other lights supply one direction, taken at the origin and reused for every pixel.
        light.AddSegment(0f, 0f, 0f, lightDirection);
        lightDirection[2]++;
        float directionLength = (float)Math.Sqrt(lightDirection[0] * lightDirection[0] + lightDirection[1] * lightDirection[1] + lightDirection[2] * lightDirection[2]);
        // A zero length is only possible when every component is 0, so the vector is left as all
        // zeros instead of dividing by zero.
        if (directionLength > 0f)
        {
            lightDirection[0] /= directionLength;
            lightDirection[1] /= directionLength;
            lightDirection[2] /= directionLength;
        }

        for (int row = 0; row < height; row++)
        {
            float[][] rowNormals = normals[row];
            for (int col = 0; col < width; col++)
            {
                float[] normal = rowNormals[col];
                // There is no per-pixel length division here because lightDirection was already
                // normalized once above.
                int value = (int)(maxIntensity * Math.Pow(normal[0] * lightDirection[0] + normal[1] * lightDirection[1] + normal[2] * lightDirection[2], exponent) + 0.5);
                pixels[offset++] = (ClampToByte(value) << 24) | rgb;
            }

            offset += rowPadding;
        }

        WritePixels(image, pixels);
    }

    /// <summary>
    /// Copies a packed ARGB buffer back into the image, row by row.
    /// </summary>
    private static void WritePixels(Bitmap image, int[] pixels)
    {
        int width = image.Width;
        int height = image.Height;
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // FromArgb(int) reads the top byte as alpha, so the shading strength becomes each
                // pixel's transparency.
                image.SetPixel(x, y, Color.FromArgb(pixels[y * width + x]));
            }
        }
    }

    /// <summary>
    /// Saturates to the byte range: -5 becomes 0, 300 becomes 255, and 128 stays 128.
    /// </summary>
    private static int ClampToByte(int value)
    {
        if (value < 0)
        {
            return 0;
        }

        return value > 255 ? 255 : value;
    }
}
