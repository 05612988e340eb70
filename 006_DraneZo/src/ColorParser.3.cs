using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

internal static class ColorParser
{
    /// <summary>
    /// Reads a comma-separated color value through a color profile. Every failure path returns
    /// Color.Gray.
    /// </summary>
    internal static Color ParseColor(string value, lon document)
    {
        var cleaned = value.Replace(twm.ezih(936677943), string.Empty).Replace(twm.ezih(936670932), string.Empty);
        var parts = cleaned.Split(new[] { ',' });
        // Field 3 names the color space, so fewer than four fields cannot be resolved.
        if (parts.Length < 4)
        {
            return Color.Gray;
        }

        var colorSpace = parts[3].Trim().Replace(twm.ezih(936667692), string.Empty);
        var profileEntry = ens.blmq(document, twm.ezih(936677892), twm.ezih(936677928), colorSpace);
        if (profileEntry != null)
        {
            var fileName = ((profileEntry as udh).dejx[twm.ezih(936641028)] as nyp).bssj;
            var profilePath = profileEntry.dejw.blma + twm.ezih(936667652) + fileName;
            // A missing profile file gives gray instead of an exception.
            if (!File.Exists(profilePath))
            {
                return Color.Gray;
            }

            var transform = new abmf(true);
            transform.hajl(profilePath);
            var output = new double[0];
            if (ahi.akgy(value.ToLower(), twm.ezih(936678336), true))
            {
                output = new double[3];
                var rgb = ToRgbColor(parts, colorSpace);
                var input = new double[3];
                // Channels go in as 0–255 values, while the output is read as 0–1 and scaled by
                // 255. For example, 0.5 becomes 127.
                input[0] = rgb.R;
                input[1] = rgb.G;
                input[2] = rgb.B;
                transform.hajm(input, output);
                // Floor truncates, and FromArgb throws ArgumentException for any channel outside
                // 0–255.
                return Color.FromArgb(255, Convert.ToInt32(Math.Floor(output[0] * 255d)), Convert.ToInt32(Math.Floor(output[1] * 255d)), Convert.ToInt32(Math.Floor(output[2] * 255d)));
            }

            if (ahi.akgy(value.ToLower(), twm.ezih(936678378), true))
            {
                output = new double[3];
                var input = new double[4];
                // Fields 4–7 must exist here, and they parse with the current culture.
                input[0] = Convert.ToDouble(parts[4]);
                input[1] = Convert.ToDouble(parts[5]);
                input[2] = Convert.ToDouble(parts[6]);
                input[3] = Convert.ToDouble(parts[7]);
                transform.hajm(input, output);
                return Color.FromArgb(255, Convert.ToInt32(Math.Floor(output[0] * 255d)), Convert.ToInt32(Math.Floor(output[1] * 255d)), Convert.ToInt32(Math.Floor(output[2] * 255d)));
            }
        }

        return Color.Gray;
    }

    private static Color ToRgbColor(string[] parts, string colorSpace)
    {
        if (colorSpace.ToLower().Equals(twm.ezih(936678336)))
        {
            return Color.FromArgb(Convert.ToInt32(parts[4]), Convert.ToInt32(parts[5]), Convert.ToInt32(parts[6]));
        }

        if (colorSpace.ToLower().Equals(twm.ezih(936678378)))
        {
            // Components are on a 0–255 scale. For example, (0, 128, 255, 0) gives green 1 -
            // 128/255, which scales to 127.5 and floors to 127, so the result is (255, 127, 0).
            var cyan = (float)Convert.ToDecimal(parts[4]) / 255f;
            var magenta = (float)Convert.ToDecimal(parts[5]) / 255f;
            var yellow = (float)Convert.ToDecimal(parts[6]) / 255f;
            var black = (float)Convert.ToDecimal(parts[7]) / 255f;
            var red = cyan * (1f - black) + black;
            var green = magenta * (1f - black) + black;
            var blue = yellow * (1f - black) + black;
            // Adding 0.5 before the floor below rounds to the nearest integer.
            red = (1f - red) * 255f + 0.5f;
            green = (1f - green) * 255f + 0.5f;
            blue = (1f - blue) * 255f + 0.5f;
            return Color.FromArgb(Convert.ToInt32(Math.Floor((double)red)), Convert.ToInt32(Math.Floor((double)green)), Convert.ToInt32(Math.Floor((double)blue)));
        }

        return Color.Gray;
    }

    public struct ProfileEntry
    {
        public uint Id;

        public string Text;

        public uint Value;
    }

    public struct Int3
    {
        public int X;

        public int Y;

        public int Z;
    }

    public delegate bool EntryCallback(uint first, uint second, int flags);

    public struct Int3Triple
    {
        public ColorParser.Int3 First;

        public ColorParser.Int3 Second;

        public ColorParser.Int3 Third;
    }

    /// <summary>
    /// FileName is marshaled inline as a fixed buffer of 260 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ColorSpaceInfo
    {
        public int Value1;

        public int Value2;

        public int Value3;

        public int Value4;

        public int Value5;

        public int Value6;

        public int Value7;

        public int Value8;

        public ColorParser.Int3Triple Endpoints;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;
    }
}
