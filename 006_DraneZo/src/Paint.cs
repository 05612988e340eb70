/*
 * Base for parsed colors: Parse turns a string into a concrete Paint by trying a hex form, then a
 * function-style ARGB form, then a profile-based form whose profile is resolved against a resource
 * registry. Subclasses supply the description, the conversion to System.Drawing.Color and cloning.
 * The base only tracks a disposed flag that ThrowIfDisposed checks.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

internal abstract class Paint
{
    private static readonly Regex ArgbPattern = new Regex(string.Format(StringDecoder2.GetString(1581239276), new object[] { StringDecoder2.GetString(1581239172), StringDecoder2.GetString(1581239172), StringDecoder2.GetString(1581239172), StringDecoder2.GetString(1581239172) }), RegexOptions.IgnoreCase);

    private static readonly Regex ProfilePattern = new Regex(StringDecoder2.GetString(1581238859), RegexOptions.IgnoreCase);

    internal float[] Values;

    private bool disposed = false;

    internal static Paint Parse(ResourceRegistry4 registry, string text)
    {
        Match match;
        int index;
        Paint result;
        Paint parsed;
        if (TryParseHex(text, out parsed))
        {
            result = parsed;
        }
        else if (TryParseArgb(text, out parsed))
        {
            result = parsed;
        }
        else
        {
            // Reached only when neither the hex nor the ARGB form matched; text matching none of
            // the three forms throws ArgumentException.
            match = Paint.ProfilePattern.Match(text);
            if (!match.Success)
            {
                throw new ArgumentException(string.Format(StringDecoder2.GetString(1581239016), text));
            }

            string profileName = match.Groups[StringDecoder2.GetString(1580436818)].Value;
            // -1 marks the optional value as absent; because the later test is value < 0, a
            // captured negative value also selects the constructor without it.
            float optionalValue = -1f;
            if (match.Groups[StringDecoder2.GetString(1580378549)].Captures.Count > 0)
            {
                optionalValue = SvgParser.ParseFloat(match.Groups[StringDecoder2.GetString(1580378549)].Captures[0].Value);
            }

            CaptureCollection captures = match.Groups[StringDecoder2.GetString(1581238993)].Captures;
            float[] components = new float[captures.Count];
            for (index = 0; index < captures.Count; index++)
            {
                components[index] = SvgParser.ParseFloat(captures[index].Value);
            }

            if (optionalValue < 0f)
            {
                // The profile name is resolved through the registry's manifest, and its content is
                // loaded by BinaryLoader before the ColorSource is built with the parsed
                // components.
                result = new ColorSource(BinaryLoader.Load(registry, registry.GetManifestOrThrow(profileName).GetContent(), false), components);
            }
            else
            {
                result = new ColorSource(BinaryLoader.Load(registry, registry.GetManifestOrThrow(profileName).GetContent(), false), optionalValue, components);
            }
        }

        return result;
    }

    private static bool TryParseHex(string text, out Paint result)
    {
        string trimmed = text.Trim();
        result = null;
        if (!trimmed.StartsWith(StringDecoder2.GetString(1580711850)))
        {
            return false;
        }

        bool parsed;
        // Seven characters means the first character is skipped and six hex digits remain, e.g.
        // 336699 gives R 0x33, G 0x66, B 0x99; the zero alpha byte is not used.
        if (trimmed.Length == 7)
        {
            Color rgb = Color.FromArgb(int.Parse(trimmed.Substring(1), NumberStyles.HexNumber));
            result = new ColorValue4((int)rgb.R, (int)rgb.G, (int)rgb.B);
            parsed = true;
        }
        else if (trimmed.Length != 9)
        {
            parsed = false;
        }
        else
        {
            // If the 8-digit value fails to parse, the text is not treated as hex.
            Color argb = Color.Blue;
            try
            {
                argb = Color.FromArgb(int.Parse(trimmed.Substring(1), NumberStyles.HexNumber));
            }
            catch (Exception)
            {
                return false;
            }

            result = new ColorValue4((int)argb.A, (int)argb.R, (int)argb.G, (int)argb.B);
            parsed = true;
        }

        return parsed;
    }

    private static bool TryParseArgb(string text, out Paint result)
    {
        int index;
        CaptureCollection captures;
        float alpha;
        string trimmed = text.Trim();
        result = null;
        if (!trimmed.StartsWith(StringDecoder2.GetString(1581238936)))
        {
            return false;
        }

        // The pattern runs on the untrimmed text, while the prefix check used the trimmed copy.
        Match match = Paint.ArgbPattern.Match(text);
        if (!match.Success)
        {
            return false;
        }

        captures = match.Groups[StringDecoder2.GetString(1580695505)].Captures;
        index = 0;
        alpha = 1f;
        // Four captures put alpha first, e.g. 0.5, 1, 0, 0 gives alpha 0.5 and red 1; with three
        // captures alpha stays 1.
        if (captures.Count == 4)
        {
            alpha = SvgParser.ParseFloat(captures[index].Value);
            index++;
        }

        float red = SvgParser.ParseFloat(captures[index].Value);
        float green = SvgParser.ParseFloat(captures[index + 1].Value);
        float blue = SvgParser.ParseFloat(captures[index + 2].Value);
        result = new ColorValue4(alpha, red, green, blue);
        return true;
    }

    internal static int ToByteComponent(double value)
    {
        // Scales a 0..1 component to a byte, clamping above 255 and truncating toward zero: 0.5
        // gives 127.5 and then 127, while 1.2 gives 306 and then 255.
        value = value * 255;
        int component = value > 255 ? 255 : (int)value;
        return component;
    }

    internal void ThrowIfDisposed()
    {
        // Once Dispose has set the flag, every caller of this check gets
        // InvalidOperationException.
        if (this.disposed)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581238930));
        }
    }

    internal virtual void Dispose()
    {
        this.disposed = true;
    }

    internal abstract string Describe();
    public abstract System.Drawing.Color ToColor();
    internal Paint() { }
    internal abstract Paint Clone();
}
