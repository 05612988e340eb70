/*
 * Keeps an ordered list of color adjustment parameters, each a type plus an integer value, and
 * turns a base color into the adjusted color they describe. ConvertColor has two routes. For cells
 * it reads only the Tint value and applies it to HSL luminance. For shapes it applies every
 * parameter in list order, each step feeding the next, through the static converters of ColorUtil.
 * ColorUtil works in three spaces: linear (scRGB) light for tint, shade, inverse and per-channel
 * steps; HSL for hue, saturation, luminance and complement; and plain sRGB bytes for gamma and
 * gray. Set, CopyReplace and GetByType treat the first entry of a type as the one that counts,
 * while Add, AddRead and Copy append without checking for duplicates.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells.StyleObject
{
    using System.Collections;

    /// <summary>
    /// Fill the color collection
    /// </summary>
    class ColorParamCollection : CollectionBase<ColorParam>
    {
        /// <summary>
        /// Appends without looking for an existing entry of the same type, and returns the new
        /// entry's index, which is Count - 1 after the append.
        /// </summary>
        public int Add(ColorParam p)
        {
            InnerList.Add(p);
            return this.Count - 1;
        }

        /// <summary>
        /// The indexer is read-only, but entries can still be changed through their Value, as Set
        /// and CopyReplace do.
        /// </summary>
        public ColorParam this[int index]
        {
            get { return (ColorParam)InnerList[index]; }
        }

        /// <summary>
        /// Builds a new ColorParam from a type and raw value, appends it and returns its index.
        /// Like Add, it keeps any existing entry of the same type, so lookups by type still find
        /// the earlier one.
        /// </summary>
        internal int AddRead(ColorParamType type, int value)
        {
            ColorParam p = new ColorParam(type, value);
            InnerList.Add(p);
            return this.Count - 1;
        }

        /// <summary>
        /// Upserts by type: the first entry of the given type gets the new value, and a new entry
        /// is appended only when none exists. Later duplicates of the type, if Add or Copy made
        /// any, are left unchanged.
        /// </summary>
        internal void Set(ColorParamType type, int value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Type == type)
                {
                    this[i].Value = value;
                    return;
                }
            }
            ColorParam p = new ColorParam(type, value);
            InnerList.Add(p);
        }
        /// <summary>
        /// Returns the value of the first entry of the type, or defaultValue when there is none.
        /// Equal and the cell branch of ConvertColor pass 0 as the default.
        /// </summary>
        internal int GetByType(ColorParamType type, int defaultValue)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Type == type)
                {
                    return this[i].Value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Applies the stored adjustments to color0. isShape picks the rule set: false reads only
        /// Tint, true walks every entry.
        /// </summary>
        internal System.Drawing.Color ConvertColor(System.Drawing.Color color0, bool isShape)
        {
            System.Drawing.Color color = color0;
            if (!isShape)
            {
                // Raw values are in hundred-thousandths, so a stored -25000 becomes -0.25 and
                // scales HSL luminance down by a quarter. With no Tint entry the value is 0, and
                // CellColorTint hands the color back unchanged.
                int tint = this.GetByType(ColorParamType.Tint, 0);
                color = ColorUtil.CellColorTint(color, tint / 100000d);
                return color;
            }
            else
            {
                // List order is the order of application, and the steps do not commute: shade then
                // tint differs from tint then shade. Converters other than the alpha ones rebuild
                // the color with Color.FromArgb(r, g, b), which sets alpha to 255, so an alpha
                // step keeps its effect only if no such step follows it.
                for (int i = 0; i < Count; i++)
                {
                    ColorParam param = this[i];
                    // Types not named in a case below leave the color as it is.
                    switch (param.Type)
                    {
                        case ColorParamType.Tint:
                            color = ColorUtil.ConvertTint(color, param.Value / 100000d);
                            break;
                        case ColorParamType.Shade:
                            color = ColorUtil.ConvertShade(color, param.Value / 100000d);
                            break;
                        case ColorParamType.Alpha:
                            color = ColorUtil.ConvertAlpha(color, param.Value / 100000d);
                            break;
                        case ColorParamType.AlphaMod:
                            color = ColorUtil.ConvertAlphaMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.AlphaOff:
                            color = ColorUtil.ConvertAlphaOff(color, param.Value / 100000d);
                            break;
                        case ColorParamType.Red:
                            color = ColorUtil.ConvertRed(color, param.Value / 100000d);
                            break;
                        case ColorParamType.RedMod:
                            color = ColorUtil.ConvertRedMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.RedOff:
                            color = ColorUtil.ConvertRedOff(color, param.Value / 100000d);
                            break;
                        case ColorParamType.Green:
                            color = ColorUtil.ConvertGreen(color, param.Value / 100000d);
                            break;
                        case ColorParamType.GreenMod:
                            color = ColorUtil.ConvertGreenMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.GreenOff:
                            color = ColorUtil.ConvertGreenOff(color, param.Value / 100000d);
                            break;
                        case ColorParamType.Blue:
                            color = ColorUtil.ConvertBlue(color, param.Value / 100000d);
                            break;
                        case ColorParamType.BlueMod:
                            color = ColorUtil.ConvertBlueMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.BlueOff:
                            color = ColorUtil.ConvertBlueOff(color, param.Value / 100000d);
                            break;
                        // Hue values are divided by 60000 instead of 100000, which gives degrees:
                        // 5400000 becomes 90, the same scale RGBtoHSL uses for Hue.
                        case ColorParamType.Hue:
                            color = ColorUtil.ConvertHue(color, param.Value / 60000d);
                            break;
                        case ColorParamType.HueMod:
                            color = ColorUtil.ConvertHueMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.HueOff:
                            color = ColorUtil.ConvertHueOff(color, param.Value / 60000d);
                            break;
                        case ColorParamType.Sat:
                            color = ColorUtil.ConvertSat(color, param.Value / 100000d);
                            break;
                        case ColorParamType.SatMod:
                            color = ColorUtil.ConvertSatMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.SatOff:
                            color = ColorUtil.ConvertSatOff(color, param.Value / 100000d);
                            break;
                        case ColorParamType.Lum:
                            color = ColorUtil.ConvertLum(color, param.Value / 100000d);
                            break;
                        case ColorParamType.LumMod:
                            color = ColorUtil.ConvertLumMod(color, param.Value / 100000d);
                            break;
                        case ColorParamType.LumOff:
                            color = ColorUtil.ConvertLumOff(color, param.Value / 100000d);
                            break;
                        // Comp, Inv, Gamma, InvGamma and Gray ignore the stored value; only their
                        // place in the list matters.
                        case ColorParamType.Comp:
                            color = ColorUtil.ConvertComp(color);
                            break;
                        case ColorParamType.Inv:
                            color = ColorUtil.ConvertInv(color);
                            break;
                        case ColorParamType.Gamma:
                            color = ColorUtil.ConvertGamma(color);
                            break;
                        case ColorParamType.InvGamma:
                            color = ColorUtil.ConvertInvGamma(color);
                            break;
                        case ColorParamType.Gray:
                            color = ColorUtil.ConvertGray(color);
                            break;
                    }
                }
                return color;
            }
        }

        /// <summary>
        /// Copy the other collection and replace the item of same key (in the current collection).
        /// </summary>
        /// <param name="source">source collection</param>
        internal void CopyReplace(ColorParamCollection source)
        {
            // Merges by type: each source entry overwrites the value of the first entry here with
            // the same type, or is appended if there is none.
            for (int i = 0; i < source.Count; i++)
            {
                ColorParam s = source[i];
                bool isReplace = false;
                // Appended entries are part of this collection when the next source entry is
                // checked, so a type that appears twice in source ends up as one entry holding the
                // later value.
                foreach (ColorParam j in this)
                {
                    if (j.Type == s.Type)
                    {
                        j.Value = s.Value;
                        isReplace = true;
                        break;
                    }
                }
                if (!isReplace)
                    this.AddRead(s.Type, s.Value);
            }
        }

        /// <summary>
        /// Copy the other color collection to current collection.
        /// </summary>
        /// <param name="source">source color collection</param>
        internal void Copy(ColorParamCollection source)
        {
            // Appends a new entry for each source entry, in source order. Entries already here are
            // kept, so calling this on a non-empty collection can leave two entries of the same
            // type.
            for (int i = 0; i < source.Count; i++)
            {
                ColorParam p = (ColorParam)source[i];
                this.AddRead(p.Type, p.Value);
            }
        }

        /// <summary>
        /// Judge whether current collection is same with the other.
        /// </summary>
        /// <param name="s"></param>
        /// <returns>whether the collection is equal</returns>
        internal bool Equal(ColorParamCollection s)
        {
            // Requires equal counts, and order does not matter because each entry here is looked
            // up by type in s. A type missing from s reads as 0 through GetByType, so it matches
            // an entry here whose value is 0. With duplicates, only the first entry of each type
            // in s is compared.
            if (this.Count == s.Count)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    ColorParam x = this[i];
                    if (x.Value != s.GetByType(x.Type, 0))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get the parameter color instance
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal ColorParam GetColorParamObject(ColorParamType type)
        {
            // Returns the first entry of the type itself rather than its value, so a caller can
            // change Value in place; returns null when the type is absent.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Type == type)
                {
                    return this[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Remove the item of the specified type.
        /// </summary>
        /// <param name="type"></param>
        internal void Remove(ColorParamType type)
        {
            // Removes only the first entry of the type and stops; any later entries of that type
            // stay.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Type == type)
                {
                    this.InnerList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Process color utility.
    /// </summary>
    class ColorUtil
    {
        /// <summary>
        /// Works per channel in linear light. For tint &gt; 0 the linear value is blended toward 1
        /// as v * tint + (1 - tint), so black with tint 0.4 becomes linear 0.6, which SCRGBtoSRGB
        /// turns into 203. For tint &lt;= 0 the linear value is multiplied by 2 - tint instead, and
        /// results past 1 come back as 255. The result is opaque.
        /// </summary>
        internal static System.Drawing.Color ConvertTint(System.Drawing.Color color, double tint)
        {
            int[] runtimetm = new int[3];
            runtimetm[0] = color.R;
            runtimetm[1] = color.G;
            runtimetm[2] = color.B;
            for (int i = 0; i < 3; i++)
            {
                double scRGBValue = SRGBtoSCRGB(runtimetm[i]);
                double scRGBValue2 = scRGBValue * (1 + (1 - tint));
                if (tint > 0)
                    scRGBValue2 = scRGBValue * (1 - (1 - tint)) + (1 - tint);
                runtimetm[i] = SCRGBtoSRGB(scRGBValue2);
            }
            return System.Drawing.Color.FromArgb(runtimetm[0], runtimetm[1], runtimetm[2]);
        }

        /// <summary>
        /// Multiplies each linear channel by shade and clamps it to 0..1 before converting back to
        /// sRGB. Shade 0.5 turns 255 into linear 0.5, which becomes 188, not 128. The result is
        /// opaque.
        /// </summary>
        internal static System.Drawing.Color ConvertShade(System.Drawing.Color color, double shade)
        {
            int[] runtimetm = new int[3];
            runtimetm[0] = color.R;
            runtimetm[1] = color.G;
            runtimetm[2] = color.B;
            for (int i = 0; i < 3; i++)
            {
                double scRGBValue = SRGBtoSCRGB(runtimetm[i]);
                double scRGBValue2 = scRGBValue * shade;
                if (scRGBValue2 < 0)
                    scRGBValue2 = 0;
                else if (scRGBValue2 > 1)
                    scRGBValue2 = 1;
                runtimetm[i] = SCRGBtoSRGB(scRGBValue2);
            }
            return System.Drawing.Color.FromArgb(runtimetm[0], runtimetm[1], runtimetm[2]);
        }

        /// <summary>
        /// Calculate the color with ConfigType = Tint.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="tint"></param>
        /// <returns>Calculated color.</returns>
        internal static System.Drawing.Color CellColorTint(System.Drawing.Color color, double tint)
        {
            // Unlike ConvertTint, this works on HSL luminance of the sRGB color. A negative tint
            // scales L by 1 + tint toward 0; a positive one moves L toward 1 as L * (1 - tint) +
            // tint, so L 0.5 with tint 0.4 gives 0.7. Hue and saturation are kept and the output
            // is opaque, while tint 0 returns the input with its alpha.
            if (tint != 0f)
            {
                HSLColor hSLColor = RGBtoHSL(color);
                if (tint < 0)
                    hSLColor.Luminance = hSLColor.Luminance * (1 + tint);
                else if(tint>0)
                    hSLColor.Luminance = hSLColor.Luminance * (1 - tint) + tint;
                return HSLtoRGB(hSLColor);
            }
            return color;
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertAlpha(System.Drawing.Color color, double alpha)
        {
            // alpha is an absolute opacity from 0 to 1: 0.5 gives 127.5, which rounds away from
            // zero to 128. RGB is taken from color unchanged.
            int a = (int)Math.Round(255.0 * alpha, 0, MidpointRounding.AwayFromZero);
            return System.Drawing.Color.FromArgb(a, color);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertAlphaMod(System.Drawing.Color color, double alpha)
        {
            // Scales the transparency 1 - A/255 by alpha and converts it back. A 127 with alpha
            // 0.5 has transparency about 0.502, which becomes 0.251, giving 255 * 0.749, or 191. A
            // fully opaque input stays at 255 for any alpha.
            int a = (int)Math.Round(255.0 * (1 - (1 - color.A / 255.0) * alpha), 0, MidpointRounding.AwayFromZero);
            return System.Drawing.Color.FromArgb(a, color);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertAlphaOff(System.Drawing.Color color, double alpha)
        {
            // 1 - (1 - A/255) reduces to A/255, so this subtracts alpha from the current opacity:
            // A 255 with 0.2 gives 204. The result is clamped to 0..255 before FromArgb.
            int a = (int)Math.Round(255.0 * (1 - (1 - color.A / 255.0) - alpha), 0, MidpointRounding.AwayFromZero);
            a = Math.Min(255, a);
            a = Math.Max(0, a);

            return System.Drawing.Color.FromArgb(a, color);
        }
        
        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="red"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertRed(System.Drawing.Color color, double red)
        {
            // Sets red to an absolute linear level. SRGBtoSCRGB(255) is 1, so scale is simply red,
            // and 0.5 yields 188. Green and blue are kept, and alpha becomes 255.
            double scale = SRGBtoSCRGB(255);
            scale *= red;
            int r = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(r, color.G, color.B);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="red"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertRedMod(System.Drawing.Color color, double red)
        {
            // Multiplies the linear red value by red; SCRGBtoSRGB caps results beyond 1 at 255.
            double scale = SRGBtoSCRGB(color.R);
            scale *= red;
            int r = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(r, color.G, color.B);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="red"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertRedOff(System.Drawing.Color color, double red)
        {
            // Adds red to the linear red value: a sum below 0 gives 0, and one of 1 or more gives
            // 255.
            double scale = SRGBtoSCRGB(color.R);
            scale += red;
            int r = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(r, color.G, color.B);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="green"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertGreen(System.Drawing.Color color, double green)
        {
            // Green counterpart of ConvertRed; the GreenMod and GreenOff methods and the blue set
            // below follow the same pattern as their red versions.
            double scale = SRGBtoSCRGB(255);
            scale *= green;
            int g = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(color.R, g, color.B);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="green"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertGreenMod(System.Drawing.Color color, double green)
        {
            double scale = SRGBtoSCRGB(color.G);
            scale *= green;
            int g = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(color.R, g, color.B);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="green"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertGreenOff(System.Drawing.Color color, double green)
        {
            double scale = SRGBtoSCRGB(color.G);
            scale += green;
            int g = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(color.R, g, color.B);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="blue"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertBlue(System.Drawing.Color color, double blue)
        {
            double scale = SRGBtoSCRGB(255);
            scale *= blue;
            int b = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(color.R, color.G, b);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="blue"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertBlueMod(System.Drawing.Color color, double blue)
        {
            double scale = SRGBtoSCRGB(color.B);
            scale *= blue;
            int b = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(color.R, color.G, b);
        }

        /// <summary>
        /// Only Color
        /// </summary>
        /// <param name="color"></param>
        /// <param name="blue"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertBlueOff(System.Drawing.Color color, double blue)
        {
            double scale = SRGBtoSCRGB(color.B);
            scale += blue;
            int b = SCRGBtoSRGB(scale);
            return System.Drawing.Color.FromArgb(color.R, color.G, b);
        }

        /// <summary>
        /// Complementary Color.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertComp(System.Drawing.Color color)
        {
            // Rotates hue by 180 degrees while keeping it in 0..360. Gray input has saturation 0,
            // so HSLtoRGB returns the same gray.
            HSLColor hSLColor = RGBtoHSL(color);
            if (hSLColor.Hue < 180)
                hSLColor.Hue += 180;
            else
                hSLColor.Hue -= 180;
            return HSLtoRGB(hSLColor);
        }

        /// <summary>
        /// inverse color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ConvertInv(System.Drawing.Color color)
        {
            // Inverts in linear light rather than in bytes, so 0 and 255 swap but 128 becomes
            // about 229, not 127.
            int[] runtimem = new int[3];
            runtimem[0] = color.R;
            runtimem[1] = color.G;
            runtimem[2] = color.B;
            for (int i = 0; i < 3; i++)
            {
                double scale = 1 - SRGBtoSCRGB(runtimem[i]);
                runtimem[i] = SCRGBtoSRGB(scale);
            }
            return System.Drawing.Color.FromArgb(runtimem[0], runtimem[1], runtimem[2]);
        }

        /// <summary>
        /// Applies the sRGB-to-linear curve to a 0..255 byte: a linear segment up to 0.04045, then
        /// the 2.4 power. Inputs below 0 map to 0 and inputs above 255 map to 1.
        /// </summary>
        internal static double SRGBtoSCRGB(int srgbValue)
        {
            double d = srgbValue / 255.0d;
            double result = 0;
            if (d < 0)
                result = 0;
            else if (d <= 0.04045)
                result = d / (double)12.92;
            else if (d <= 1)
                result = Math.Pow((d + 0.055) / 1.055, (double)2.4);
            else
                result = 1;
            return result;
        }

        /// <summary>
        /// Inverse of SRGBtoSCRGB, returning a byte: values below 0 map to 0, values of 1 and above
        /// map to 255, and the result is rounded away from zero. The converters that work in linear
        /// light depend on this cap to keep their values inside the FromArgb range.
        /// </summary>
        internal static int SCRGBtoSRGB(double scrgbValue)
        {
            double d = 0;

            if (scrgbValue < 0)
                d = 0;
            else if (scrgbValue <= 0.0031308)
                d = (double)12.92 * scrgbValue;
            else if (scrgbValue < 1)
                d = 1.055 * Math.Pow(scrgbValue, (double)(1 / 2.4)) - 0.055;
            else
                d = 1;
            return (int)Math.Round(d * 255, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Replaces hue with an absolute value in degrees, keeping saturation and luminance.
        /// </summary>
        internal static System.Drawing.Color ConvertHue(System.Drawing.Color color, double hue)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Hue = hue;
            return HSLtoRGB(hSLColor);
        }

        /// <summary>
        /// Scales the hue in degrees by the factor, so 0.5 turns 240 into 120.
        /// </summary>
        internal static System.Drawing.Color ConvertHueMod(System.Drawing.Color color, double hue)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Hue *= hue;
            return HSLtoRGB(hSLColor);
        }

        /// <summary>
        /// Adds an offset in degrees, which ConvertColor has already converted from 60000ths: 200
        /// plus 90 gives 290.
        /// </summary>
        internal static System.Drawing.Color ConvertHueOff(System.Drawing.Color color, double hue)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Hue += hue;
            return HSLtoRGB(hSLColor);
        }

        /// <summary>
        /// Saturation and luminance here are fractions of 0..1. Values are not clamped in these
        /// methods; CheckRGB in HSLtoRGB keeps the final bytes in 0..255.
        /// </summary>
        internal static System.Drawing.Color ConvertSat(System.Drawing.Color color, double saturation)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Saturation = saturation;
            return HSLtoRGB(hSLColor);
        }

        internal static System.Drawing.Color ConvertSatMod(System.Drawing.Color color, double saturation)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Saturation *= saturation;
            return HSLtoRGB(hSLColor);
        }

        internal static System.Drawing.Color ConvertSatOff(System.Drawing.Color color, double saturation)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Saturation += saturation;
            return HSLtoRGB(hSLColor);
        }

        internal static System.Drawing.Color ConvertLum(System.Drawing.Color color, double luminance)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Luminance = luminance;
            return HSLtoRGB(hSLColor);
        }

        /// <summary>
        /// Scales luminance: 0.75 turns L 0.4 into 0.3, and a following LumOff of 0.25 would make
        /// it 0.55.
        /// </summary>
        internal static System.Drawing.Color ConvertLumMod(System.Drawing.Color color, double luminance)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Luminance *= luminance;
            return HSLtoRGB(hSLColor);
        }

        internal static System.Drawing.Color ConvertLumOff(System.Drawing.Color color, double luminance)
        {
            HSLColor hSLColor = RGBtoHSL(color);
            hSLColor.Luminance += luminance;
            return HSLtoRGB(hSLColor);
        }

        /// <summary>
        /// Raises each byte's fraction to the power 1/2.2 in plain sRGB bytes, then adds 0.5 before
        /// rounding: 64 gives 136.04, plus 0.5, which rounds to 137. Math.Min caps the value at 255
        /// before rounding.
        /// </summary>
        internal static System.Drawing.Color ConvertGamma(System.Drawing.Color color)
        {
            int[] colors = new int[3];
            colors[0] = color.R;
            colors[1] = color.G;
            colors[2] = color.B;
            for (int i = 0; i < 3; i++)
            {
                colors[i] = (int)Math.Round(Math.Min(255, 255 * (Math.Pow(colors[i] / (double)255, (double)(1 / 2.2))) + 0.5),
                    0,
                    MidpointRounding.AwayFromZero);
            }
            return System.Drawing.Color.FromArgb(colors[0], colors[1], colors[2]);
        }

        /// <summary>
        /// Applies the inverse curve with exponent 2.2 and no added half: 128 becomes 55.98, which
        /// rounds to 56.
        /// </summary>
        internal static System.Drawing.Color ConvertInvGamma(System.Drawing.Color color)
        {
            int[] colors = new int[3];
            colors[0] = color.R;
            colors[1] = color.G;
            colors[2] = color.B;
            for (int i = 0; i < 3; i++)
            {
                colors[i] = (int)Math.Round(255 * Math.Pow(colors[i] / (double)255, 2.2),
                    0,
                    MidpointRounding.AwayFromZero);
            }
            return System.Drawing.Color.FromArgb(colors[0], colors[1], colors[2]);
        }

        internal static System.Drawing.Color ConvertGray(System.Drawing.Color color)
        {
            // Weighted luma of the sRGB bytes. The weights sum to 1, so the result stays in
            // 0..255: white stays 255 and pure green gives 182. Alpha becomes 255.
            int gray = (int)Math.Round(color.R * 0.2126 + color.G * 0.7152 + color.B * 0.0722, 0, MidpointRounding.AwayFromZero);

            return System.Drawing.Color.FromArgb(gray, gray, gray);
        }

        /// <summary>
        /// Convert the RGB color to HSB.
        /// </summary>
        /// <param name="Color"></param>
        /// <returns></returns>
        internal static HSBColor RGBtoHSB(System.Drawing.Color Color)
        {
            // Takes hue in degrees from whichever channel is largest, saturation as 1 - min/max,
            // and brightness as the largest channel. Orange (255, 128, 0) gives hue about 30.1,
            // saturation 1 and brightness 1.
            double R = Color.R / 255.0;
            double G = Color.G / 255.0;
            double B = Color.B / 255.0;

            double cMax = Math.Max(R, Math.Max(G, B));
            double cMin = Math.Min(R, Math.Min(G, B));

            double hue = 0;
            double saturation = 0;

            // Gray (max == min) gets hue 0. When red is largest but blue exceeds green, adding 360
            // keeps hue non-negative, so (255, 0, 128) gives about 330.
            if (cMax == cMin)
                hue = 0;
            else if (cMax == R && G >= B)
                hue = 60 * (G - B) / (cMax - cMin);
            else if (cMax == R && G < B)
                hue = 60 * (G - B) / (cMax - cMin) + 360;
            else if (cMax == G)
                hue = 60 * (B - R) / (cMax - cMin) + 120;
            else if (cMax == B)
                hue = 60 * (R - G) / (cMax - cMin) + 240;

            // Black has cMax 0, which would divide by zero, so it gets saturation 0.
            saturation = cMax == 0 ? 0 : 1 - (cMin / cMax);
            HSBColor hsb = new HSBColor(hue, saturation, cMax);
            return hsb;
        }

        /// <summary>
        /// Uses the same hue rule as RGBtoHSB. L is the mean of max and min, and S is (max - min)
        /// over (max + min) for L up to 0.5 and over 2 - (max + min) above it. Orange (255, 128, 0)
        /// gives hue about 30.1, S 1 and L 0.5.
        /// </summary>
        internal static HSLColor RGBtoHSL(System.Drawing.Color color)
        {
            double hue = 0;
            double saturation = 0;
            double luminance = 0;
            double r = color.R / 255.0;
            double g = color.G / 255.0;
            double b = color.B / 255.0;

            double min, max;

            max = Math.Max(r, Math.Max(g, b));
            min = Math.Min(r, Math.Min(g, b));

            // hue
            if (max == min) hue = 0;
            else if (max == r && g >= b) hue = 60 * (g - b) / (max - min);
            else if (max == r && g < b) hue = 60 * (g - b) / (max - min) + 360;
            else if (max == g) hue = 60 * (b - r) / (max - min) + 120;
            else if (max == b) hue = 60 * (r - g) / (max - min) + 240;

            // luminance
            luminance = (max + min) / 2;

            // saturation
            if (luminance == 0 || max == min) saturation = 0;

            else if (0 < luminance && luminance <= 0.5) saturation = (max - min) / (max + min);
            else if (luminance > 0.5) saturation = (max - min) / (2 - (max + min));

            HSLColor color2 = new HSLColor(hue, saturation, luminance);

            return color2;
        }

        internal static System.Drawing.Color HSLtoRGB(HSLColor hslColor)
        {
            // With zero saturation the color is gray and only luminance is used; CheckRGB handles
            // luminance outside 0..1.
            if (hslColor.Saturation == 0.0d)
            {
                int gray = (int)Math.Round((hslColor.Luminance * 255.0d), 0, MidpointRounding.AwayFromZero);
                return System.Drawing.Color.FromArgb(CheckRGB(gray), CheckRGB(gray), CheckRGB(gray));
            }

            // temp2 and temp1 are the upper and lower channel levels for this lightness; for H 0,
            // S 1, L 0.5 they are 1 and 0.
            double temp2 = hslColor.Luminance < 0.5 ? hslColor.Luminance * (1 + hslColor.Saturation) : hslColor.Luminance + hslColor.Saturation - hslColor.Luminance * hslColor.Saturation;
            double temp1 = 2 * hslColor.Luminance - temp2;

            double h = hslColor.Hue / 360.0d;
            double[] temp3 = new double[3];

            // Red, green and blue sample the hue a third of a turn apart.
            temp3[0] = h + 1 / 3.0;
            temp3[1] = h;
            temp3[2] = h - 1 / 3.0;

            for (int i = 0; i < 3; i++)
            {
                // Each shifted hue is folded into 0..1 by one step, then the piecewise ramp gives
                // a rising, top, falling or bottom level. For H 0, S 1, L 0.5: red at 1/3 takes
                // the top level (1), green at 0 is the ramp start (0), and blue at -1/3, folded to
                // 2/3, takes temp1 (0), giving (255, 0, 0).
                if (temp3[i] < 0) temp3[i]++;
                if (temp3[i] > 1) temp3[i]--;

                if (temp3[i] * 6 < 1)
                {
                    temp3[i] = temp1 + (temp2 - temp1) * 6 * temp3[i];
                }
                else if (temp3[i] * 2 < 1)
                {
                    temp3[i] = temp2;
                }
                else if (temp3[i] * 3 < 2)
                {
                    temp3[i] = temp1 + (temp2 - temp1) * (2 / 3.0 - temp3[i]) * 6;
                }

                else temp3[i] = temp1;
            }

            // R, G, B
            int r = (int)Math.Round((temp3[0] * 255), 0, MidpointRounding.AwayFromZero);
            int g = (int)Math.Round((temp3[1] * 255), 0, MidpointRounding.AwayFromZero);
            int b = (int)Math.Round((temp3[2] * 255), 0, MidpointRounding.AwayFromZero);
            // CheckRGB clamps each channel, because saturation or luminance pushed out of range by
            // the Mod and Off converters can take the levels past 0..1.
            return System.Drawing.Color.FromArgb(CheckRGB(r), CheckRGB(g), CheckRGB(b));
        }

        private static int CheckRGB(int r)
        {
            if (r < 0)
                return 0;
            else if (r > 255)
                return 255;
            else
                return r;
        }
    }
}
