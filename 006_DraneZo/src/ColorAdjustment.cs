/// <summary>
/// Parses a compact text of number-and-letter pairs into up to seven optional settings, applies the
/// settings that are present to a graphics context, and can write them back out as text. Int fields
/// use -10 and float fields use -32768 to mean "not set". ApplyTo and ToString each test for these
/// values before acting. The two relative flags are set during parsing when a value has no explicit
/// '+' and passes a sign test. The flags are passed to the context setters, and they also decide
/// whether ToString writes a '+'.
/// </summary>
internal sealed class ColorAdjustment : Placeholder {
    internal bool RelativeChroma;

    internal bool RelativeAmount;

    /// <summary>
    /// ToString skips these int fields when they equal -10, while ApplyTo uses its own tests: a
    /// multiple of 90 for angle, and zero or above for the counts.
    /// </summary>
    private int angle = -10;

    private int lineCount = -10;

    private int markerCount = -10;

    /// <summary>
    /// ApplyTo acts on these floats only from -32767 upward, and for the radial and vivid amounts
    /// only up to 32767.
    /// </summary>
    private float radialAmount = -32768f;

    private float vividAmount = -32768f;

    private float chromaAmount = -32768f;

    private float hueAmount = -32768f;

    public ColorAdjustment() {
    }

    public override string TypeLabel() {
        return StringDecoder2.GetString(1581199314);
    }

    public int GetAngle() {
        return angle;
    }

    public void SetAngle(int value) {
        angle = value;
    }

    public int GetLineCount() {
        return lineCount;
    }

    public void SetLineCount(int value) {
        lineCount = value;
    }

    public int GetMarkerCount() {
        return markerCount;
    }

    public void SetMarkerCount(int value) {
        markerCount = value;
    }

    public float GetRadialAmount() {
        return radialAmount;
    }

    public void SetRadialAmount(float value) {
        radialAmount = value;
    }

    public float GetVividAmount() {
        return vividAmount;
    }

    public void SetVividAmount(float value) {
        vividAmount = value;
    }

    public float GetChromaAmount() {
        return chromaAmount;
    }

    public void SetChromaAmount(float value) {
        chromaAmount = value;
    }

    public float GetHueAmount() {
        return hueAmount;
    }

    public void SetHueAmount(float value) {
        hueAmount = value;
    }

    public override int Parse(string text) {
        // The first two characters are always dropped, so text shorter than two characters throws
        // ArgumentOutOfRangeException.
        text = text.Substring(2);
        System.Text.StringBuilder token = new System.Text.StringBuilder();
        // Digits, signs and '.' build up the pending token, and every letter closes it, even an
        // unknown letter. Other characters are ignored, and digits after the last letter are
        // dropped. Example: "xx12p+3.5r" sets angle to 12 and radialAmount to 3.5 and leaves
        // RelativeAmount unchanged.
        foreach (char ch in text.ToCharArray()) {
            if (char.IsLetter(ch)) {
                ApplyToken(ch, token);
                token = new System.Text.StringBuilder();
            } else if (char.IsDigit(ch) || ch == '-' || ch == '+' || ch == '.') {
                token.Append(ch);
            }
        }
        // Returns 0 whatever was parsed.
        return 0;
    }

    public override void ApplyTo(IGraphicsContext3 context) {
        // The angle is passed on only when it is a multiple of 90, including 0 and values such as
        // -180. The unset value -10 fails this test.
        if (angle % 90 == 0) {
            context.SetPrecision(angle);
        }
        if (lineCount >= 0) {
            context.GetBlend().SetLineCount(lineCount);
        }
        if (markerCount >= 0) {
            context.GetBlend().SetMarkerCount(markerCount);
        }
        // A zero amount is skipped unless RelativeAmount is set. Both radial and vivid call
        // SetRotation, so when both are set the vivid call comes second. Radial is scaled by the
        // blend's line spacing, while vivid is truncated to int before DivideByTen, so 2.7 is
        // treated as 2.
        if (radialAmount >= -32767f && radialAmount <= 32767f) {
            if (radialAmount != 0f || RelativeAmount) {
                context.SetRotation(PageGeometry.MultiplyByLineSpacing(radialAmount, context.GetBlend().GetLineSpacing()), RelativeAmount);
            }
        }
        if (vividAmount >= -32767f && vividAmount <= 32767f) {
            if (vividAmount != 0f || RelativeAmount) {
                context.SetRotation(PageGeometry.DivideByTen((int)vividAmount), RelativeAmount);
            }
        }
        // Spacing is the amount times the run's advance, or, when the run has a cached size, the
        // amount times SeventyTwoOverValue of that size.
        if (chromaAmount >= -32767f) {
            if (chromaAmount != 0f || RelativeChroma) {
                TextRun2 run = context.GetTextRun(context.IsEnabled());
                float spacing = chromaAmount * run.GetAdvance();
                if (run.HasCachedSize()) {
                    spacing = chromaAmount * PageGeometry.SeventyTwoOverValue(run.GetCachedSize());
                }
                context.SetSpacing(spacing, RelativeChroma);
            }
        }
        // Hue also goes to SetSpacing, after chroma, so when both are set the hue call comes last.
        if (hueAmount >= -32767f) {
            if (hueAmount != 0f || RelativeChroma) {
                context.SetSpacing(PageGeometry.DivideByTen(hueAmount), RelativeChroma);
            }
        }
    }

    public override string ToString() {
        // After DefaultLabel and the type label, one number-and-letter pair is added for each set
        // field, in the fixed order p, l, m, r, v, c, h.
        System.Text.StringBuilder result = new System.Text.StringBuilder(NumberFormatterBase.DefaultLabel);
        result.Append(StringDecoder2.GetString(1581199314));
        if (angle != -10) {
            result.Append(angle);
            result.Append('p');
        }
        if (lineCount != -10) {
            result.Append(lineCount);
            result.Append('l');
        }
        if (markerCount != -10) {
            result.Append(markerCount);
            result.Append('m');
        }
        if (radialAmount >= -32767f) {
            // A '+' is written only for a positive value whose flag is false. This matches
            // parsing, where an explicit '+' leaves the flag alone and an unsigned positive value
            // sets it.
            if (!RelativeAmount && radialAmount > 0f) {
                result.Append('+');
            }
            result.Append(FormatNumber(radialAmount, NumberFormatterBase.FourDigitFormat));
            result.Append('r');
        }
        if (vividAmount >= -32767f) {
            if (!RelativeAmount && vividAmount > 0f) {
                result.Append('+');
            }
            result.Append(FormatNumber(vividAmount, NumberFormatterBase.TwoDigitFormat));
            result.Append('v');
        }
        if (chromaAmount != -32768f) {
            if (!RelativeChroma && chromaAmount > 0f) {
                result.Append('+');
            }
            result.Append(FormatNumber(chromaAmount, NumberFormatterBase.FourDigitFormat));
            result.Append('c');
        }
        if (hueAmount != -32768f) {
            if (!RelativeChroma && hueAmount > 0f) {
                result.Append('+');
            }
            result.Append(FormatNumber(hueAmount, NumberFormatterBase.TwoDigitFormat));
            result.Append('h');
        }
        // Only the final character is upper-cased, so "12p3r" ends as "12p3R". Parsing still
        // accepts this because letters are matched in either case.
        char last = result[result.Length - 1];
        if (char.IsLower(last)) {
            result.Replace(last, char.ToUpper(last), result.Length - 1, 1);
        }
        return result.ToString();
    }

    private void ApplyToken(char code, System.Text.StringBuilder token) {
        // An empty token, such as a letter with no digits before it, falls back to a fixed decoded
        // string.
        string text = StringDecoder2.GetString(1580706923);
        if (token.Length > 0) {
            text = token.ToString();
        }
        // int.Parse throws FormatException for a token that is not an integer, such as "2.5".
        if (code == 'P' || code == 'p') {
            angle = int.Parse(text);
            return;
        }
        if (code == 'L' || code == 'l') {
            lineCount = int.Parse(text);
            return;
        }
        if (code == 'M' || code == 'm') {
            markerCount = int.Parse(text);
            return;
        }
        if (code == 'R' || code == 'r') {
            // When the token contains a '+', its first character is dropped and RelativeAmount is
            // left as it is. Without a '+', a radial value above 0 sets RelativeAmount, while zero
            // or a negative value leaves it unchanged. Parsing never clears either flag.
            if (text.IndexOf('+') > -1) {
                radialAmount = float.Parse(text.Substring(1), NumberFormatterBase.ParseFormat);
                return;
            }
            radialAmount = float.Parse(text, NumberFormatterBase.ParseFormat);
            if (radialAmount > 0f) {
                RelativeAmount = true;
                return;
            }
        } else if (code == 'V' || code == 'v') {
            if (text.IndexOf('+') > -1) {
                vividAmount = float.Parse(text.Substring(1), NumberFormatterBase.ParseFormat);
                return;
            }
            vividAmount = float.Parse(text, NumberFormatterBase.ParseFormat);
            // Vivid, like hue below, uses >= 0, so an unsigned 0 also sets the flag. Radial and
            // chroma need a value above 0 to set it.
            if (vividAmount >= 0f) {
                RelativeAmount = true;
                return;
            }
        } else if (code == 'C' || code == 'c') {
            if (text.IndexOf('+') > -1) {
                chromaAmount = float.Parse(text.Substring(1), NumberFormatterBase.ParseFormat);
                return;
            }
            chromaAmount = float.Parse(text, NumberFormatterBase.ParseFormat);
            if (chromaAmount > 0f) {
                RelativeChroma = true;
                return;
            }
        } else if (code == 'H' || code == 'h') {
            if (text.IndexOf('+') > -1) {
                hueAmount = float.Parse(text.Substring(1), NumberFormatterBase.ParseFormat);
                return;
            }
            hueAmount = float.Parse(text, NumberFormatterBase.ParseFormat);
            if (hueAmount >= 0f) {
                RelativeChroma = true;
            }
        }
    }

    public bool GetRelativeChroma() {
        return RelativeChroma;
    }

    public void SetRelativeChroma(bool value) {
        RelativeChroma = value;
    }

    public bool GetRelativeAmount() {
        return RelativeAmount;
    }

    public void SetRelativeAmount(bool value) {
        RelativeAmount = value;
    }
}
