using System;
using System.Drawing;

/// <summary>
/// Stateless colour helpers. Component values are 0–1 floats unless a parameter says 0–255; byte
/// results are truncated, not rounded.
/// </summary>
internal sealed class ColorConversion
{
    /// <summary>
    /// Returns the number of color components for the named color space.
    /// </summary>
    /// <param name="colorSpace">The color space name.</param>
    /// <returns>1, 3 or 4 depending on the color space; 3 for names that are not recognised.</returns>
    public static int GetChannelCount(string colorSpace)
    {
        // Checks run in this order and the first match wins. Only the first test in each of the
        // first two groups upper-cases the input; every other comparison is exact. A null name
        // throws. Any unrecognised name counts as 3 channels.
        if (colorSpace.ToUpper().Equals(StringTable2.ezih(936613539))
            || colorSpace.Equals(StringTable2.ezih(936727622)))
        {
            return 1;
        }

        if (colorSpace.ToUpper().Equals(StringTable2.ezih(936545006))
            || colorSpace.Equals(StringTable2.ezih(936727735)))
        {
            return 4;
        }

        if (colorSpace.Equals(StringTable2.ezih(936613495))
            || colorSpace.Equals(StringTable2.ezih(937190229)))
        {
            return 3;
        }

        if (colorSpace.Equals(StringTable2.ezih(937190267)))
        {
            return 4;
        }

        if (colorSpace.Equals(StringTable2.ezih(936613479)))
        {
            return 1;
        }

        return 3;
    }


    /// <summary>
    /// Creates a color from normalized RGB values in the range [0,1].
    /// </summary>
    /// <param name="red">Red component (0–1).</param>
    /// <param name="green">Green component (0–1).</param>
    /// <param name="blue">Blue component (0–1).</param>
    /// <returns>The constructed <see cref="Color"/>.</returns>
    public static Color ColorFromRgb(float red, float green, float blue) => Color.FromArgb((int)(byte)(255f * red), (int)(byte)(255f * green), (int)(byte)(255f * blue));

    /// <summary>
    /// Creates a color from normalized RGB values (floating point, 0–1).
    /// </summary>
    /// <param name="red">Red component in [0,1].</param>
    /// <param name="green">Green component in [0,1].</param>
    /// <param name="blue">Blue component in [0,1].</param>
    /// <returns>The corresponding opaque <see cref="Color"/>.</returns>
    public static Color ColorFromRgb(double red, double green, double blue) => Color.FromArgb((int)(byte)(255.0 * red), (int)(byte)(255.0 * green), (int)(byte)(255.0 * blue));

    /// <summary>
    /// Converts a grayscale value (0–1) to an RGB <see cref="Color"/>.
    /// </summary>
    /// <param name="gray">Grayscale intensity where 0 is black and 1 is white.</param>
    /// <returns>A color with equal red, green, and blue channels.</returns>
    public static Color GrayColor(float gray)
    {
        // Truncates like ColorFromRgb: 0.5 gives 127.
        byte level = (byte)(255f * gray);
        return Color.FromArgb(level, level, level);
    }

    /// <summary>
    /// Converts CMYK color values (ranges 0–1) into an RGB <see cref="Color"/>.
    /// </summary>
    /// <param name="cyan">Cyan component (0–1).</param>
    /// <param name="magenta">Magenta component (0–1).</param>
    /// <param name="yellow">Yellow component (0–1).</param>
    /// <param name="black">Key (black) component (0–1).</param>
    /// <returns>The RGB <see cref="Color"/> equivalent.</returns>
    public static Color ColorFromCmyk(float cyan, float magenta, float yellow, float black) => Color.FromArgb((int)(byte)(255f * (1f - cyan) * (1f - black)), (int)(byte)(255f * (1f - magenta) * (1f - black)), (int)(byte)(255f * (1f - yellow) * (1f - black)));

    /// <summary>
    /// Converts CMYK color values (0–255 scale) into an RGB Color.
    /// </summary>
    /// <param name="cyan">Cyan component (0–255).</param>
    /// <param name="magenta">Magenta component (0–255).</param>
    /// <param name="yellow">Yellow component (0–255).</param>
    /// <param name="black">Key (black) component (0–255).</param>
    /// <returns>The corresponding RGB <see cref="Color"/>.</returns>
    public static Color ColorFromCmyk(byte cyan, byte magenta, byte yellow, byte black) => Color.FromArgb((int)(byte)((255 - cyan) * (255 - black) / 255), (int)(byte)((255 - magenta) * (255 - black) / 255), (int)(byte)((255 - yellow) * (255 - black) / 255));

    /// <summary>
    /// Converts RGB values (0‑255) to HSV (Hue, Saturation, Value) where hue is in [0,1].
    /// </summary>
    /// <param name="red">Red component (0‑255).</param>
    /// <param name="green">Green component (0‑255).</param>
    /// <param name="blue">Blue component (0‑255).</param>
    /// <returns>An array containing hue (0‑1), saturation (0‑1) and value (0‑1).</returns>
    public static float[] RgbToHsv(int red, int green, int blue)
    {
        int max;
        int min;
        float[] hsv = new float[3];
        max = ((red <= green) ? green : red);
        if (blue > max)
        {
            max = blue;
        }

        min = ((red >= green) ? green : red);
        if (blue < min)
        {
            min = blue;
        }

        float hue;
        float redDistance;
        float greenDistance;
        float blueDistance;
        float value = (float)max / 255f;
        // Testing max for 0 avoids dividing by zero for black. Any grey (max == min) gets
        // saturation 0 and hue 0.
        float saturation = ((max == 0) ? 0f : ((float)(max - min) / (float)max));
        if (saturation == 0f)
        {
            hue = 0f;
        }
        else
        {
            // Only reached when max > min, so these divisions are safe. Each distance is 0 for the
            // largest channel.
            redDistance = (float)(max - red) / (float)(max - min);
            greenDistance = (float)(max - green) / (float)(max - min);
            blueDistance = (float)(max - blue) / (float)(max - min);
            if (red == max)
            {
                hue = blueDistance - greenDistance;
            }
            else if (green == max)
            {
                // Hue is in sixths before the division below. Pure red gives 0, green 2 and blue
                // 4, so after dividing by 6 green is 0.333 and blue 0.667.
                hue = 2f + redDistance - blueDistance;
            }
            else
            {
                hue = 4f + greenDistance - redDistance;
            }

            hue /= 6f;
            // Only the red-max branch can go negative, when blue exceeds green. For example,
            // (255,0,128) gives about -0.084, which wraps to 0.916.
            if (hue < 0f)
            {
                hue += 1f;
            }
        }

        hsv[0] = hue;
        hsv[1] = saturation;
        hsv[2] = value;
        return hsv;
    }

    /// <summary>
    /// Converts HSV color values to a <see cref="Color"/> instance.
    /// </summary>
    /// <param name="hue">Hue, in the range [0,1].</param>
    /// <param name="saturation">Saturation, in the range [0,1].</param>
    /// <param name="value">Value (brightness), in the range [0,1].</param>
    /// <returns>A <see cref="Color"/> representing the specified HSV color.</returns>
    public static Color HsvToColor(float hue, float saturation, float value)
    {
        int red = 0;
        int green = 0;
        int blue = 0;
        // With no saturation, hue plays no part and all three channels equal value.
        if (saturation == 0f)
        {
            // Adding 0.5 before the int cast rounds to the nearest level instead of truncating.
            int level = (int)(value * 255f + 0.5f);
            red = (blue = level);
            green = level;
        }
        else
        {
            // Subtracting the floor wraps any hue into [0,1), so 1.25 and 0.25 both land in sector
            // 1.5. The sector runs from 0 up to 6, and its integer part picks the case below.
            float sector = (hue - (float)Math.Floor(hue)) * 6f;
            float fraction = sector - (float)Math.Floor(sector);
            // p, q and t are the lowest, falling and rising channel levels within the current
            // sector.
            float p = value * (1f - saturation);
            float q = value * (1f - saturation * fraction);
            float t = value * (1f - saturation * (1f - fraction));
            Console.Error.Write(string.Empty);
            switch ((int)sector)
            {
                case 0:
                    red = (int)(value * 255f + 0.5f);
                    green = (int)(t * 255f + 0.5f);
                    blue = (int)(p * 255f + 0.5f);
                    break;
                case 1:
                    red = (int)(q * 255f + 0.5f);
                    green = (int)(value * 255f + 0.5f);
                    blue = (int)(p * 255f + 0.5f);
                    break;
                case 2:
                    red = (int)(p * 255f + 0.5f);
                    green = (int)(value * 255f + 0.5f);
                    blue = (int)(t * 255f + 0.5f);
                    break;
                case 3:
                    red = (int)(p * 255f + 0.5f);
                    green = (int)(q * 255f + 0.5f);
                    blue = (int)(value * 255f + 0.5f);
                    break;
                case 4:
                    red = (int)(t * 255f + 0.5f);
                    green = (int)(p * 255f + 0.5f);
                    blue = (int)(value * 255f + 0.5f);
                    break;
                case 5:
                    red = (int)(value * 255f + 0.5f);
                    green = (int)(p * 255f + 0.5f);
                    blue = (int)(q * 255f + 0.5f);
                    break;
            }
        }

        return Color.FromArgb(red, green, blue);
    }

    /// <summary>
    /// Converts a color vector in the specified color space to an equivalent RGB array.
    /// </summary>
    /// <param name="components">Input color components (1 to 4 values depending on the color space).</param>
    /// <param name="colorSpace">Name of the gray, RGB or CMYK color space.</param>
    /// <returns>Array of RGB values in the range [0,1]; null if the color space is unsupported.</returns>
    public static float[] NormalizeComponents(float[] components, string colorSpace)
    {
        if (colorSpace.Equals(StringTable2.ezih(936884734)) || colorSpace.Equals(StringTable2.ezih(936727622)))
        {
            // Grey and RGB inputs are clamped to [0,1], but CMYK inputs are not. The array must
            // hold at least 1, 3 or 4 values for the matched space, or indexing throws.
            float gray = Math.Max(0f, Math.Min(1f, components[0]));
            return new float[3] { gray, gray, gray };
        }

        if (colorSpace.Equals(StringTable2.ezih(936544976)) || colorSpace.Equals(StringTable2.ezih(936727637)))
        {
            float red = Math.Max(0f, Math.Min(1f, components[0]));
            float green = Math.Max(0f, Math.Min(1f, components[1]));
            float blue = Math.Max(0f, Math.Min(1f, components[2]));
            return new float[3] { red, green, blue };
        }

        if (colorSpace.Equals(StringTable2.ezih(936545006)) || colorSpace.Equals(StringTable2.ezih(936727735)))
        {
            // For example, (0,1,1,0) gives pure red (1,0,0), and (0.2,0,0,0.5) gives
            // (0.4,0.5,0.5).
            float red = (1f - components[0]) * (1f - components[3]);
            float green = (1f - components[1]) * (1f - components[3]);
            float blue = (1f - components[2]) * (1f - components[3]);
            return new float[3] { red, green, blue };
        }

        return null;
    }

    /// <summary>
    /// Converts a Color instance to an array of normalized RGB values.
    /// </summary>
    /// <param name="color">The color to convert to RGB components.</param>
    /// <returns>An array with three float elements (red, green, blue) each in the range [0,1].</returns>
    public static float[] ColorToRgbFloats(Color color) => new float[3] { (float)(int)color.R / 255f, (float)(int)color.G / 255f, (float)(int)color.B / 255f };

    /// <summary>
    /// Converts RGB components to the representation of the specified target color space.
    /// </summary>
    /// <param name="colorSpace">Name of the target gray, RGB or CMYK color space.</param>
    /// <param name="rgb">RGB components in the range [0,1].</param>
    /// <returns>The components in the target color space; returns null for unsupported color spaces.</returns>
    public static float[] ConvertComponents(string colorSpace, float[] rgb)
    {
        if (colorSpace.Equals(StringTable2.ezih(936727622)))
        {
            // The weights sum to 1, so white maps to 1 and pure red to 0.3.
            return new float[1] { (float)(0.3 * (double)rgb[0] + 0.59 * (double)rgb[1] + 0.11 * (double)rgb[2]) };
        }

        if (colorSpace.Equals(StringTable2.ezih(936727637)))
        {
            // Returns the caller's own array, so later changes to either one affect both.
            return rgb;
        }

        if (colorSpace.Equals(StringTable2.ezih(936727735)))
        {
            float cyan = 1f - rgb[0];
            float magenta = 1f - rgb[1];
            float yellow = 1f - rgb[2];
            // Black is the smallest of the three. For example, rgb (0.2,0.6,1) gives
            // (0.8,0.4,0,0). Clamping keeps out-of-range rgb input within [0,1].
            float black = Math.Min(cyan, Math.Min(magenta, yellow));
            return new float[4]
            {
            Math.Min(1f, Math.Max(0f, cyan)),
            Math.Min(1f, Math.Max(0f, magenta)),
            Math.Min(1f, Math.Max(0f, yellow)),
            Math.Min(1f, Math.Max(0f, black))
            };
        }

        return null;
    }

    /// <summary>
    /// Converts an array of <see cref="Color"/> objects to a byte array of RGB values.
    /// </summary>
    /// <param name="colors">Colors to encode, each with its own alpha channel.</param>
    /// <returns>A byte array containing three bytes (R, G, B) for each color, with the alpha applied.</returns>
    public static byte[] ColorsToRgbBytes(Color[] colors)
    {
        // A null array throws, an empty one returns an empty array, and a length whose tripled
        // size overflows uint throws OverflowException.
        byte[] bytes = new byte[checked(unchecked((uint)colors.Length) * 3u)];
        int index = 0;
        while (checked((uint)index < unchecked((uint)colors.Length)))
        {
            WriteColorBytes(colors[index], bytes, index * 3);
            checked
            {
                index++;
            }
        }

        return bytes;
    }

    /// <summary>
    /// Writes the RGB components of the specified color into a byte array, blending it over white by its alpha channel.
    /// </summary>
    /// <param name="color">The color whose red, green, and blue components are to be stored.</param>
    /// <param name="buffer">Destination byte array that will receive the color data.</param>
    /// <param name="offset">Zero‑based index in <paramref name="buffer"/> where the red component will be written;
    /// the subsequent two bytes receive green and blue.</param>
    public static void WriteColorBytes(Color color, byte[] buffer, int offset)
    {
        // Blends over white: R * A/255 + (255 - A). Alpha 255 keeps R, alpha 0 gives 255, and R 0
        // at alpha 128 gives 127. The buffer must have room for offset + 2.
        buffer[offset] = (byte)((int)color.R * ((int)color.A / 255f) + (255 - (int)color.A));
        buffer[offset + 1] = (byte)((int)color.G * ((int)color.A / 255f) + (255 - (int)color.A));
        buffer[offset + 2] = (byte)((int)color.B * ((int)color.A / 255f) + (255 - (int)color.A));
    }

    /// <summary>
    /// Converts a System.Drawing.Color (with alpha, blended over white) to normalized RGB components in the range [0,1].
    /// </summary>
    /// <param name="color">Color to convert.</param>
    /// <returns>Array containing red, green and blue components normalized to [0,1].</returns>
    public static double[] ColorToDoubles(Color color) => new double[3] { ((double)(int)color.R * ((double)(int)color.A / 255.0) + (double)(255 - (int)color.A)) / 255.0, ((double)(int)color.G * ((double)(int)color.A / 255.0) + (double)(255 - (int)color.A)) / 255.0, ((int)color.B * ((int)color.A / 255f) + (255 - (int)color.A)) / 255.0 };

}
