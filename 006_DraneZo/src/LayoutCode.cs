/*
 * Parses and prints a compact code made of numbers, each followed by a unit letter, and stores
 * them in fields where -10 means unset. Accept pushes the parsed state into a graphics context,
 * and ToString rebuilds the code from the fields that are set.
 */
using System;
using System.Text;
internal sealed class LayoutCode : NumberFormatterBase {
    /// <summary>
    /// -10 marks a value as unset, and ToString and Accept skip such fields.
    /// </summary>
    private int fraction = -10;
    private int seconds = -10;
    private int tenths = -10;
    private int alignment = -10;
    private int transformKind = -10;
    public LayoutCode() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581198002);
    }
    public int GetFraction() {
        return this.fraction;
    }
    public void SetFraction(int value) {
        this.fraction = value;
    }
    public int GetTenths() {
        return this.tenths;
    }
    public void SetTenths(int value) {
        this.tenths = value;
    }
    public int GetSeconds() {
        return this.seconds;
    }
    public void SetSeconds(int value) {
        this.seconds = value;
    }
    public int GetAlignment() {
        return this.alignment;
    }
    public void SetAlignment(int value) {
        this.alignment = value;
    }
    public override int Parse(string data) {
        data = data.Substring(2);
        var tempChars = new StringBuilder();
        // Digits accumulate until a letter arrives, which assigns them to that letter's field;
        // e.g. after the first two characters, "12f3a" sets fraction 12 and alignment 3, which is
        // clamped to 0. Other characters, including '-', are ignored, and digits after the last
        // letter are dropped.
        foreach (char c in data.ToCharArray()) {
            if (char.IsLetter(c)) {
                this.ApplyValue(c, tempChars);
                tempChars = new StringBuilder();
            } else if (char.IsDigit(c)) {
                tempChars.Append(c);
            }
        }
        // The result is always 0; the parsed values are kept only in the fields.
        return 0;
    }
    public override void Accept(IGraphicsContext3 context) {
        // Only kinds -3, 1 and 3 install a transform; any other kind leaves the context's
        // transform as it is.
        if (this.transformKind == -3 || this.transformKind == 1 || this.transformKind == 3) {
            ColorState2 transform = ProfileParser.CreateFromKind(this.transformKind);
            context.SetTransform(transform);
        }
        context.GetShadow().Add(this);
        if (this.alignment != -10) {
            context.SetDash(this.alignment);
        }
    }
    public override string ToString() {
        StringBuilder builder = new StringBuilder(NumberFormatterBase.DefaultLabel);
        builder.Append(StringDecoder2.GetString(1581198002));
        if (this.fraction != -10) {
            builder.Append(this.fraction);
            builder.Append('f');
        }
        if (this.seconds != -10) {
            builder.Append(this.seconds);
            builder.Append('s');
        }
        if (this.tenths != -10) {
            builder.Append(this.tenths);
            builder.Append('t');
        }
        if (this.alignment != -10) {
            builder.Append(this.alignment);
            builder.Append('a');
        }
        if (this.transformKind != -10) {
            builder.Append(this.transformKind);
            builder.Append('U');
        }
        // Fields appear in the fixed order f, s, t, a, U, and the final unit letter is
        // upper-cased, so fraction 12 with alignment 0 ends in "12f0A".
        char last = builder[builder.Length - 1];
        if (char.IsLower(last)) {
            builder.Replace(last, char.ToUpper(last), builder.Length - 1, 1);
        }
        return builder.ToString();
    }
    private void ApplyValue(char unit, StringBuilder tempChars) {
        // A letter with no digits before it changes nothing, and an unknown letter discards its
        // digits.
        if (tempChars.Length == 0)
            return;
        if (unit == 'F' || unit == 'f') {
            this.fraction = int.Parse(tempChars.ToString());
        } else if (unit == 'S' || unit == 's') {
            this.seconds = int.Parse(tempChars.ToString());
        } else if (unit == 'T' || unit == 't') {
            this.tenths = int.Parse(tempChars.ToString());
        } else if (unit == 'U' || unit == 'u') {
            this.transformKind = int.Parse(tempChars.ToString());
        } else if (unit == 'A' || unit == 'a') {
            this.alignment = int.Parse(tempChars.ToString());
            if (this.alignment > 1) {
                this.alignment = 0;
            }
        }
    }
}
