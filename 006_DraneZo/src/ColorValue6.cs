/// <summary>
/// Holds one color as red, green and blue, or as cyan, magenta, yellow and key, with ColorSpace
/// recording which set is current. Model 2 comes from the RGB constructors, model 3 from the CMYK
/// one, and any other value means key alone. ConvertToModel switches models in place by calling one
/// of six conversion methods, which fill the new model's fields from the old ones without clearing
/// them. Components of the model that was never set stay at -1 until a conversion fills them.
/// ToFormattedString and GetComponents read only the current model's fields, while Equals and
/// GetHashCode look at red, green and blue alone.
/// </summary>
internal sealed class ColorValue6 {
    public double Blue;
    public double Cyan;
    public double Key;
    /// <summary>
    /// Shared by every instance; it scales the key term in three conversions, so changing it
    /// changes every later conversion of every color.
    /// </summary>
    public static double KeyDivisor;
    public double Green;
    public double Magenta;
    public double Red;
    public double Yellow;
    public ColorModel ColorSpace;
    static ColorValue6() { ColorValue6.KeyDivisor = 2d; }
    public ColorValue6(RgbColor color) {
        // Every component starts at -1, so the model not set by this constructor reads as -1; for
        // example, GetCyan on a color built from RGB returns -1.
        this.Red = -1d;
        this.Green = -1d;
        this.Blue = -1d;
        this.Cyan = -1d;
        this.Magenta = -1d;
        this.Yellow = -1d;
        this.Key = -1d;
        // Each instance gets its own ColorModel, so SetModelType in ConvertToModel affects only
        // this color.
        this.ColorSpace = new ColorModel(2);
        this.Red = color.GetRed();
        this.Green = color.GetGreen();
        this.Blue = color.GetBlue();
    }
    public ColorValue6(double red, double green, double blue) {
        this.Red = -1d;
        this.Green = -1d;
        this.Blue = -1d;
        this.Cyan = -1d;
        this.Magenta = -1d;
        this.Yellow = -1d;
        this.Key = -1d;
        this.ColorSpace = new ColorModel(2);
        this.Red = red;
        this.Green = green;
        this.Blue = blue;
    }
    public ColorValue6(double cyan, double magenta, double yellow, double key) {
        this.Red = -1d;
        this.Green = -1d;
        this.Blue = -1d;
        this.Cyan = -1d;
        this.Magenta = -1d;
        this.Yellow = -1d;
        this.Key = -1d;
        this.ColorSpace = new ColorModel(3);
        this.Cyan = cyan;
        this.Magenta = magenta;
        this.Yellow = yellow;
        this.Key = key;
    }
    public double GetGreen() {
        return this.Green;
    }
    public int GetGreenByte() {
        // Convert.ToInt32 rounds half to even, so green 0.5 gives 127.5 and then 128; components
        // outside 0..1 give results outside 0..255, such as -255 for an unset -1.
        return System.Convert.ToInt32(this.Green * 255d);
    }
    public double GetMagenta() {
        return this.Magenta;
    }
    public double GetRed() {
        return this.Red;
    }
    public int GetRedByte() {
        return System.Convert.ToInt32(this.Red * 255d);
    }
    public double GetKey() {
        return this.Key;
    }
    public double GetBlue() {
        return this.Blue;
    }
    public int GetBlueByte() {
        return System.Convert.ToInt32(this.Blue * 255d);
    }
    public void CalculateLightness() {
        // Key becomes half the smallest of cyan, magenta and yellow: C 0.6, M 0.4, Y 0.8 gives 0.4
        // / 2 = 0.2.
        double a = 0d;
        a = this.Cyan;
        if (this.Magenta < a) {
            a = this.Magenta;
        }
        if (this.Yellow < a) {
            a = this.Yellow;
        }
        this.Key = a / ColorValue6.KeyDivisor;
    }
    public void ToRgbFromCmyk() {
        // Each ink is inverted, then half the key is added: C 0.5 with K 0.4 gives red 0.5 + 0.2 =
        // 0.7. No clamping is applied, so results can pass 1.
        this.Red = 1d - this.Cyan;
        this.Green = 1d - this.Magenta;
        this.Blue = 1d - this.Yellow;
        this.Red = this.Key / ColorValue6.KeyDivisor + this.Red;
        this.Green = this.Key / ColorValue6.KeyDivisor + this.Green;
        this.Blue = this.Key / ColorValue6.KeyDivisor + this.Blue;
    }
    public void SetCmyFromKey() {
        this.Cyan = this.Key;
        this.Magenta = this.Key;
        this.Yellow = this.Key;
    }
    public void SetRgbFromKey() {
        this.Red = 1d - this.Key;
        this.Green = 1d - this.Key;
        this.Blue = 1d - this.Key;
    }
    public void ToCmykFromRgb() {
        this.Cyan = 1d - this.Red;
        this.Magenta = 1d - this.Green;
        this.Yellow = 1d - this.Blue;
        // Key is always reset to 0 here, so all darkness is carried by cyan, magenta and yellow.
        this.Key = 0d;
    }
    public void ComputeKeyFromRgb() {
        // With R 0.8, G 0.4, B 0.6, the minimum 0.4 is halved to 0.2, so key becomes 1 - 0.2 =
        // 0.8.
        double a = 0d;
        a = this.Red;
        if (this.Green < a) {
            a = this.Green;
        }
        if (this.Blue < a) {
            a = this.Blue;
        }
        this.Key = 1d - a / ColorValue6.KeyDivisor;
    }
    public double GetCyan() {
        return this.Cyan;
    }
    public override bool Equals(object obj) {
        ColorValue6 other = obj as ColorValue6;
        if (other == null) {
            return false;
        }
        // Only red, green and blue are compared; cyan, magenta, yellow, key and the model are
        // ignored, so two CMYK colors that were never converted both hold -1 there and compare
        // equal.
        return other.Red == this.Red & other.Green == this.Green & other.Blue == this.Blue;
    }
    public override int GetHashCode() {
        // Adding 0d turns -0.0 into +0.0, which Equals treats as equal, so both hash the same; the
        // factor 31 folds the three hashes in order.
        return ((this.Red + 0d).GetHashCode() * 31 + (this.Green + 0d).GetHashCode()) * 31 + (this.Blue + 0d).GetHashCode();
    }
    public string ToFormattedString(bool alternate) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (this.ColorSpace.GetModelType() == 2) {
            bool isGray = false;
            // Gray means all three RGB components are exactly equal, and then only red is written.
            if (this.Red == this.Green) {
                if (this.Red == this.Blue) {
                    isGray = true;
                }
            }
            // The alternate flag changes only the suffix appended after the numbers; the numbers
            // use the invariant culture, so the decimal separator is always a period.
            if (alternate) {
                if (isGray) {
                    builder.Append(System.Convert.ToDouble(this.Red).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(StringDecoder2.GetString(1580633145));
                } else {
                    builder.Append(System.Convert.ToDouble(this.Red).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Green).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Blue).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(StringDecoder2.GetString(1580633139));
                }
            } else if (isGray) {
                builder.Append(System.Convert.ToDouble(this.Red).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(StringDecoder2.GetString(1580633287));
            } else {
                builder.Append(System.Convert.ToDouble(this.Red).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Green).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Blue).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(StringDecoder2.GetString(1580633305));
            }
        } else if (this.ColorSpace.GetModelType() == 3) {
            if (alternate) {
                // Four values are written, cyan through key, in that order.
                builder.Append(System.Convert.ToDouble(this.Cyan).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Magenta).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Yellow).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Key).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(StringDecoder2.GetString(1580633325));
            } else {
                builder.Append(System.Convert.ToDouble(this.Cyan).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Magenta).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Yellow).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ').Append(System.Convert.ToDouble(this.Key).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(StringDecoder2.GetString(1580633318));
            }
        } else if (alternate) {
            // Any model other than 2 or 3 writes the key alone.
            builder.Append(System.Convert.ToDouble(this.Key).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(StringDecoder2.GetString(1580633339));
        } else {
            builder.Append(System.Convert.ToDouble(this.Key).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(StringDecoder2.GetString(1580633228));
        }
        return builder.ToString();
    }
    public System.Collections.ArrayList GetComponents() {
        // Returns boxed doubles: three for model 2, four for model 3, and one key value otherwise.
        System.Collections.ArrayList a = new System.Collections.ArrayList();
        if (this.ColorSpace.GetModelType() == 2) {
            a.Add(System.Convert.ToDouble(this.Red));
            a.Add(System.Convert.ToDouble(this.Green));
            a.Add(System.Convert.ToDouble(this.Blue));
            return a;
        }
        if (this.ColorSpace.GetModelType() == 3) {
            a.Add(System.Convert.ToDouble(this.Cyan));
            a.Add(System.Convert.ToDouble(this.Magenta));
            a.Add(System.Convert.ToDouble(this.Yellow));
            a.Add(System.Convert.ToDouble(this.Key));
            return a;
        }
        a.Add(System.Convert.ToDouble(this.Key));
        return a;
    }
    public void ConvertToModel(int model) {
        int current = this.ColorSpace.GetModelType();
        // For the same model nothing changes, and fields of other models keep whatever values they
        // had.
        if (current == model) {
            return;
        }
        // A target other than 2 or 3 is treated as the key-only model; for example, converting
        // model 2 to 5 computes the key from RGB.
        if (current == 2) {
            if (model == 3) {
                this.ToCmykFromRgb();
            } else {
                this.ComputeKeyFromRgb();
            }
        } else if (current == 3) {
            if (model == 2) {
                this.ToRgbFromCmyk();
            } else {
                this.CalculateLightness();
            }
        } else if (model == 2) {
            this.SetRgbFromKey();
        } else {
            this.SetCmyFromKey();
        }
        // The model is updated only after the conversion, and it stores the given number even when
        // that number is neither 2 nor 3.
        this.ColorSpace.SetModelType(model);
    }
    /// <summary>
    /// Returns a new empty array on each call.
    /// </summary>
    public sbyte[] GetReserved() { return new sbyte[0]; }
    public double GetYellow() {
        return this.Yellow;
    }
}
