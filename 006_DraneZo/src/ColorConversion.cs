/*
 * Converts between color representations: a matrix-vector product and signed cube root, the sRGB
 * transfer curve in both directions, and a parser that turns a text notation of two numbers, a
 * mode code and an amount into three RGB bytes. ParseColorBytes cleans the string with
 * StripPattern, builds base red, green and blue weights from arc-shaped formulas of the amount,
 * blends them toward gray by the second number, and darkens by the first. ParseCoordinate combines
 * SafeSubstring, IsNumeric and ParseFloatInvariant to turn either a letter code with an amount or
 * a plain number into a hue and two further values. None of the methods keep state between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

internal static class ColorConversion
{
    internal static double[] Coefficients;
    /// <summary>
    /// Computes matrix times vector as one dot product per row, reading the column count from row
    /// 0, so every row must be at least that long. The new result array starts at zero, which lets
    /// the inner loop accumulate with +=. Example: [[1,2],[3,4]] times [1,1] gives [3,7].
    /// </summary>
    public static double[] MultiplyMatrixVector(double[][] matrix, double[] vector)
    {
        int row, column;
        var rows = matrix.Length;
        var columns = matrix[0].Length;
        double[] result;
        var length = vector.Length;
        // A vector whose length differs from the column count throws before any work is done, e.g.
        // a 2-column matrix with a 3-element vector.
        if (columns != length) throw new ArgumentOutOfRangeException("В матрице " + columns + " стобцов а в векторе " + length + " строк.");
        result = new double[rows];
        for (row = 0; row < rows; row++)
        {
            for (column = 0; column < columns; column++)
            {
                result[row] += matrix[row][column] * vector[column];
            }
        }
        return result;
    }

    public static double SignedCubeRoot(double value)
    {
        // Math.Pow returns NaN for a negative base with a fractional exponent, so the root is
        // taken of the magnitude and the sign put back: -8 gives -2.
        if (value >= 0) return Math.Pow(value, 1.0 / 3.0);
        else return -Math.Pow(-value, 1.0 / 3.0);
    }


    /// <summary>
    /// Applies the sRGB encoding curve to linear values: magnitudes above 0.0031308 use
    /// 1.055·|x|^(1/2.4) − 0.055 with the sign restored, smaller ones the linear 12.92·x, which
    /// keeps the sign by itself. Example: 0.5 becomes about 0.735.
    /// </summary>
    public static double[] EncodeSrgbArray(double[] values)
    {
        Func<double, double> gammaCorrect = channel =>
        {
            var sign = channel < 0 ? -1 : 1;
            var abs = Math.Abs(channel);

            if (abs > 0.0031308)
                return sign * (1.055 * Math.Pow(abs, 1.0 / 2.4) - 0.055);
            else
                return 12.92 * channel;
        };
        return values.Select(gammaCorrect).ToArray();
    }

    /// <summary>
    /// Inverse of EncodeSrgbArray for float input: magnitudes under 0.04045 are divided by 12.92,
    /// others go through ((|x| + 0.055)/1.055)^2.4 with the sign restored, so 0.5 becomes about
    /// 0.214. The results widen to double.
    /// </summary>
    public static double[] DecodeSrgbArray(float[] values)
    {
        Func<float, double> gammaCorrect = channel =>
        {
            var sign = channel < 0 ? -1 : 1;
            var abs = Math.Abs(channel);

            if (abs < 0.04045)
            {
                return channel / 12.92;
            }
            else
            {
                return sign * Math.Pow((abs + 0.055) / 1.055, 2.4);
            }
        };
        return values.Select(gammaCorrect).ToArray();
    }


    public static string StripPattern(string text)
    {
        // Removes every whitespace character, such as spaces, tabs and line breaks, so "10, 20"
        // becomes "10,20".
        return Regex.Replace(text, "\\s", string.Empty);
    }

    /// <summary>
    /// Returns three RGB bytes, or null when the regex finds no match or the mode is not one of H,
    /// HC, SW, WS or WC. The first number is read as blackness, the second as chromaticness, and
    /// the amount selects a point along the chosen mode's segment.
    /// </summary>
    public static byte[] ParseColorBytes(string value)
    {
        string mode;
        var amount = 0;
        double average, baseGreen, baseBlue, baseRed = 0, mixedRed, mixedGreen, mixedBlue, peak, red, green, blue;
        baseBlue = 0; baseGreen = 0; baseRed = 0;
        // Whitespace is stripped and the text upper-cased so the regex and the mode comparisons
        // below need not handle spacing or case.
        value = StripPattern(value).ToUpper();
        // Drops two Cyrillic letters from the text.
        value = value.Replace("Й", string.Empty);
        value = value.Replace("Ь", string.Empty);
        value = value.Replace("L", "H");
        // Rewrites a Cyrillic letter sequence into Latin letters.
        value = value.Replace("ЗФХОТ", "SWTWV");
        if (value.IndexOf("L") == -1) value = "H" + value;
        // Only the first match is used; groups 1, 2 and 4 take digits and dots, group 3 takes one
        // to five characters from a class that also contains the comma.
        var matches = Regex.Matches(value, "([\\d\\.]+),([\\d\\.]+),([H,S,W,C,V]{1,5}),([\\d\\.]+)");
        if (matches.Count == 0 || matches[0].Groups.Count == 0)
        {
            return null;
        }

        var groups = matches[0].Groups;

        // int.Parse throws FormatException for a captured value with a dot such as "10.5", so only
        // whole numbers get past here.
        var blackness = int.Parse(groups[1].Value);
        var chromaticness = int.Parse(groups[2].Value);
        mode = groups[3].Value;
        if (mode != "H" && mode != "HC" && mode != "SW" && mode != "WS" && mode != "WC")
        {
            return null;
        }
        amount = int.Parse(groups[4].Value);
        double darkness, chroma;
        if (mode != "H")
        {
            // Darkness is a linear rescale of blackness: 5 gives 0, 10 gives 5.25, 100 gives
            // 99.75.
            darkness = 1.05 * blackness - 5.25;
            chroma = chromaticness;
            // Each base channel is a piecewise function of the amount whose pieces meet at their
            // borders. For red, HC up to 60 is 1; the HC arc starts at (122 − 22)/100 = 1 because
            // 14884 is 122 squared; at SW 80 aux is 120, so red falls to (22 − 22)/100 = 0,
            // matching the flat 0 after it.
            if (mode == "HC" && amount <= 60) baseRed = 1;
            else if ((mode == "HC" && amount > 60) || (mode == "SW" && amount <= 80))
            {
                double aux;
                if (mode == "HC") aux = amount - 60; else aux = amount + 40;
                baseRed = (Math.Sqrt(14884 - Math.Pow(aux, 2)) - 22) / 100;
            }
            else if ((mode == "SW" && amount > 80) || mode == "WS") baseRed = 0;
            else if (mode == "WC")
            {
                var aux = amount - 170;
                baseRed = (Math.Sqrt(33800 - Math.Pow(aux, 2)) - 70) / 100;
            }
            // Blue follows the same pattern: at HC 80 aux is 20.5 and sqrt(11236 − 420.25) is
            // about 104, so the arc starts near 0 like the flat piece before it.
            if (mode == "HC" && amount <= 80)
            {
                baseBlue = 0;
            }
            else if ((mode == "HC" && amount > 80) || (mode == "SW" && amount <= 60))
            {
                double aux;
                if (mode == "HC") aux = amount - 80 + 20.5; else aux = amount + 20 + 20.5;
                baseBlue = (104 - Math.Sqrt(11236 - Math.Pow(aux, 2))) / 100;
            }
            else if ((mode == "SW" && amount > 60) || (mode == "WS" && amount <= 80))
            {
                double aux;
                if (mode == "SW") aux = amount - 60 - 60; else aux = amount + 40 - 60;
                baseBlue = (Math.Sqrt(10000 - Math.Pow(aux, 2)) - 10) / 100;
            }
            else if ((mode == "WS" && amount > 80) || (mode == "WC" && amount <= 40))
            {
                double aux;
                if (mode == "WS") aux = amount - 80 - 131; else aux = amount + 20 - 131;
                baseBlue = (122 - Math.Sqrt(19881 - Math.Pow(aux, 2))) / 100;
            }
            else if (mode == "WC" && amount > 40) baseBlue = 0;
            // Green is 0 through HC and early SW, rises on an arc from SW 60, and reaches 0.9 at
            // WS 60, where aux is −8.5 and (6.5 + sqrt(6972.25))/100 = (6.5 + 83.5)/100.
            if (mode == "HC")
            {
                baseGreen = 0;
            }
            else if ((mode == "SW" && amount <= 60))
            {
                baseGreen = 0;
            }
            else if ((mode == "SW" && amount > 60))
            {
                var aux = amount - 60 + 35;
                baseGreen = (67.5 - Math.Sqrt(5776 - Math.Pow(aux, 2))) / 100;
            }
            else if ((mode == "WS" && amount <= 60))
            {
                var aux = amount - 68.5;
                baseGreen = (6.5 + Math.Sqrt(7044.5 - Math.Pow(aux, 2))) / 100;
            }
            else if ((mode == "WS" && amount > 60 || (mode == "WC" && amount <= 60)))
            {
                baseGreen = 0.9;
            }
            else
            {
                var aux = amount - 60;
                // The aux term is multiplied by zero, so this branch, WC above 60, always yields
                // 0.9.
                baseGreen = (90 - 0 * aux) / 100;
            }
            // Chroma moves each base channel toward the three-channel average: chroma 100 keeps
            // the bases, 0 gives three equal values (gray), 50 lands halfway.
            average = (baseRed + baseGreen + baseBlue) / 3;
            mixedRed = (average - baseRed) * (100 - chroma) / 100 + baseRed;
            mixedGreen = (average - baseGreen) * (100 - chroma) / 100 + baseGreen;
            mixedBlue = (average - baseBlue) * (100 - chroma) / 100 + baseBlue;
            // When no channel is strictly largest, for example when two tie for the top, the
            // average of the three is used instead.
            if (mixedRed > mixedGreen && mixedRed > mixedBlue) peak = mixedRed;
            else if (mixedGreen > mixedRed && mixedGreen > mixedBlue) peak = mixedGreen;
            else if (mixedBlue > mixedRed && mixedBlue > mixedGreen) peak = mixedBlue;
            else peak = (mixedRed + mixedGreen + mixedBlue) / 3; // normalizing coefficient
            // Dividing by the peak lifts the strongest channel to 1 before darkness scales it.
            // Example: HC amount 30 with chroma 100 gives bases (1, 0, 0); blackness 10 gives
            // darkness 5.25, so red is 0.9475 × 255 ≈ 241.6, rounded to 242.
            var scale = 1 / peak;
            red = mixedRed * scale * (100 - darkness) / 100 * 255;
            green = mixedGreen * scale * (100 - darkness) / 100 * 255;
            blue = mixedBlue * scale * (100 - darkness) / 100 * 255;
            // Clamping keeps each channel within 0–255 so the byte cast below cannot wrap, for
            // instance when an average used as the peak leaves a channel above 1.
            if (red > 255) red = 255;
            if (green > 255) green = 255;
            if (blue > 255) blue = 255;
            if (red < 0) red = 0;
            if (green < 0) green = 0;
            if (blue < 0) blue = 0;
        }
        else
        {
            // Mode H ignores hue and chroma: the gray level is (1 − blackness/100) × 255, so
            // blackness 20 gives 204 on all three channels, and blackness over 100 clamps to 0.
            var gray = (1 - blackness / 100.0) * 255;
            if (gray > 255) gray = 255;
            if (gray < 0) gray = 0;
            red = gray;
            green = gray;
            blue = gray;
        }
        // Math.Round rounds halves to even by default, so 127.5 becomes 128 and 126.5 becomes 126.
        return new double[] { red, green, blue }.Select(channel => (byte)Math.Round(channel)).ToArray();
    }

    public static bool ContainsText(string text)
    {
        // True when the text occurs anywhere in "HWSCV", e.g. "WS" or "SC" as well as single
        // letters, while "SW" gives false.
        return "HWSCV".IndexOf(text) > -1;
    }

    /// <summary>
    /// Returns a fixed list of channel names for the keys CSA and CSC, compared case-sensitively;
    /// any other key, null included, gives an empty array.
    /// </summary>
    public static string[] GetColorNames(string name)
    {
        if (name == "CSA")
            return new string[] { "L_96", "a_97", "b_98", "L_99", "a_100", "b_101", "L_102", "a_103", "b_104", "L_105", "a_106", "b_107", "L_108", "a_109", "b_110", "L_111", "a_112", "b_113", "_114", "L_115", "a_116", "b_117", "L_118", "a_119", "b_120", "L_121", "a_122", "b_123", "L_124", "a_125", "b_126", "L_127", "a_128", "b_129", "L_130", "a_131", "b_132", "L_133", "a_134", "b_135", "L_136", "a_137", "b_138", "L_139", "a_140", "b_141", "L_142", "a_143", "b_144", "L_145", "a_146", "b_147", "L_148", "a_149", "b_150", "L_151", "a_152", "b_153", "L_154", "a_155", "b_156", "L_157", "a_158", "b_159", "L_160", "a_161", "b_162", "L_163", "a_164", "b_165", "L_166", "a_167", "b_168", "L_169", "a_170", "b_171", "L_172", "a_173", "b_174", "L_175", "a_176", "b_177", "L_178", "a_179", "b_180", "L_181", "a_182", "b_183", "L_184", "a_185", "b_186", "L_187", "a_188", "b_189", "L_190", "a_191", "b_192", "L_193", "a_194", "b_195", "L_196", "a_197", "b_198", "L_199", "a_200", "b_201", "L_202", "a_203", "b_204", "L_205", "a_206", "b_207", "L_208", "a_209", "b_210", "L_211", "a_212", "b_213", "L_214", "a_215", "b_216", "L_217", "a_218", "b_219", "L_220", "a_221", "b_222", "L_223", "a_224", "b_225", "L_226", "a_227", "b_228", "L_229", "a_230", "b_231", "L_232", "a_233", "b_234", "L_235", "a_236", "b_237", "L_238", "a_239", "b_240", "L_241", "a_242", "b_243" };
        else if (name == "CSC")
            return new string[] { "L_254", "a_255", "b_256", "L_257", "a_258", "b_259", "L_260", "a_261", "b_262", "L_263", "a_264", "b_265", "L_266", "a_267", "b_268", "L_269", "a_270", "b_271", "L_272", "a_273", "b_256", "L_275", "a_276", "b_277", "L_278", "L_278", "b_280", "L_281", "a_282", "b_283", "L_284", "a_285", "b_286", "L_287", "a_288", "b_289", "L_290", "L_290", "b_292", "L_293", "a_294", "b_295", "L_296", "L_296", "b_298", "L_299", "a_300", "b_301", "L_302", "a_303", "b_304", "L_305", "a_306", "b_307", "b_307", "a_309", "b_310", "L_311", "a_312", "b_313", "L_314", "a_315", "b_316", "L_317", "a_318", "b_319", "L_320", "a_321", "b_322", "L_323", "a_324", "b_325", "b_325", "a_327", "b_328", "L_329", "a_330", "b_331", "L_332", "L_332", "b_334", "L_335", "a_336", "b_337", "L_338", "L_302", "b_340", "L_341", "a_342", "b_343", "L_344", "a_345", "b_346", "L_347", "a_348", "b_349", "L_350", "a_351", "b_352", "L_353", "a_354", "b_355", "L_356", "a_357", "b_358", "L_359", "a_360", "b_361", "L_362", "a_363", "b_364", "L_365", "a_366", "b_367", "L_368", "a_369", "b_370", "L_371", "a_372", "b_373", "L_374", "a_375", "b_376", "L_377", "a_378", "b_379", "L_380", "a_381", "b_382", "L_383", "a_384", "b_385", "L_386", "L_386", "b_388", "L_389", "a_390", "b_391", "L_392", "a_393", "b_394", "L_395", "a_396", "b_397", "L_398", "a_399", "b_400", "L_401" };
        return new string[] { };
    }

    public static float ParseFloatInvariant(string text)
    {
        // The decimal separator follows Resources2.Culture; float.Parse throws on text it cannot
        // read.
        return float.Parse(text, Resources2.Culture);
    }

    /// <summary>
    /// Any exception from Substring, such as a start or length past the end or a null text, yields
    /// an empty string instead.
    /// </summary>
    public static string SafeSubstring(string text, int start, int length)
    {
        try
        {
            return text.Substring(start, length);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Like the overload above, but reads to the end of the text; "abc" from index 5 gives an empty
    /// string.
    /// </summary>
    public static string SafeSubstring(string text, int start)
    {
        try
        {
            return text.Substring(start);
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    public static bool IsNumeric(string text)
    {
        // Negates float.TryParse: true when the text does not parse as a number under these styles
        // and Resources2.Culture, so "7" gives false and "H" gives true.
        return !float.TryParse(text, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, Resources2.Culture, out float result);
    }

    /// <summary>
    /// Returns {hue, stat, contrast}; stat and contrast pass through unchanged unless the letter
    /// branch matches C.
    /// </summary>
    public static float[] ParseCoordinate(string text, float stat, float contrast)
    {
        double hue = 0;
        // The letter branch runs when the first character does not parse as a number; the rest of
        // the text is the amount, or 0 when nothing follows. Empty text also lands here and yields
        // hue 0.
        if (IsNumeric(SafeSubstring(text, 0, 1)))
        {
            var letter = SafeSubstring(text, 0, 1).ToUpper();
            var amount = SafeSubstring(text, 1) == string.Empty ? 0 : ParseFloatInvariant(SafeSubstring(text, 1));
            // Each code starts a 60-degree band, and the amount is scaled by 0.6 so that amount
            // 100 spans the whole band: H50 gives 300 + 30 = 330.
            if (letter == "SW") hue = 0 + amount * 0.6;
            if (letter == "HC") hue = 60 + amount * 0.6;
            if (letter == "WC") hue = 120 + amount * 0.6;
            if (letter == "W") hue = 180 + amount * 0.6;
            if (letter == "WS") hue = 240 + amount * 0.6;
            if (letter == "H") hue = 300 + amount * 0.6;
            // C sets hue 0 and splits the amount into two shares that sum to 1: C20 gives stat 0.8
            // and contrast 0.2.
            if (letter == "C")
            {
                hue = 0;
                stat = 1 - amount / 100;
                contrast = amount / 100;
            }
        }
        else
        {
            // Text starting with a digit is read whole as the hue, so "45" gives 45; the parse
            // throws if the whole text is not a number.
            hue = ParseFloatInvariant(text);
        }
        return new[] { (float)hue, stat, contrast };
    }
}
