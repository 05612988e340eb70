/// <summary>
/// Holds font placement settings parsed from a command string of numbers, each followed by a
/// letter, and applies them to a graphics context's font state. Parse fills the fields through
/// ApplyCommand. Accept picks font-state setters from the fields that are in range, and ToString
/// writes the set fields back in letter form. Setting style 1 or 5 also forces bold, and a parsed
/// balance from 1 to 7 sets italic.
/// </summary>
internal sealed class PlacementSettings : FlaggedTextBase {
    private bool bold;
    private bool italic;
    /// <summary>
    /// A value of -10 on a numeric field means unset: ToString skips it and every range check in
    /// Accept rejects it.
    /// </summary>
    private int pitch = -10;
    private float horizontal = -10f;
    private float vertical = -10f;
    private int style = -10;
    private int balance = -10;
    private int glyphIndex = -10;
    public PlacementSettings() {
    }
    public override string GetKey() {
        return StringDecoder2.GetString(1580244065);
    }
    public int GetPitch() {
        return pitch;
    }
    public void SetPitch(int value) {
        pitch = value;
    }
    public float GetHorizontal() {
        return horizontal;
    }
    public void SetHorizontal(float value) {
        horizontal = value;
    }
    public float GetVertical() {
        return vertical;
    }
    public void SetVertical(float value) {
        vertical = value;
    }
    public int GetStyle() {
        return style;
    }
    public void SetStyle(int value) {
        style = value;
        UpdateBoldFromStyle();
    }
    public int GetBalance() {
        return balance;
    }
    public void SetBalance(int value) {
        balance = value;
    }
    public int GetGlyphIndex() {
        return glyphIndex;
    }
    public void SetGlyphIndex(int value) {
        glyphIndex = value;
    }
    public bool GetBold() {
        return bold;
    }
    public void SetBold(bool value) {
        bold = value;
    }
    public bool GetItalic() {
        return italic;
    }
    public void SetItalic(bool value) {
        italic = value;
    }
    /// <summary>
    /// Skips the first two characters after ParseFlag, then gathers digits, signs and dots until a
    /// letter. The letter applies the gathered number and starts a new one, and other characters
    /// are ignored. For example, a remainder of 12v3b sets vertical to 12 and balance to 3, which
    /// also sets italic. Digits after the last letter are dropped, and the result is always 0.
    /// </summary>
    public override int Parse(string text) {
        ParseFlag(text);
        text = text.Substring(2);
        System.Text.StringBuilder number = new System.Text.StringBuilder();
        foreach (char ch in text.ToCharArray()) {
            if (char.IsLetter(ch)) {
                ApplyCommand(ch, number);
                number = new System.Text.StringBuilder();
            } else if (char.IsDigit(ch) || ch == '-' || ch == '+' || ch == '.') {
                number.Append(ch);
            }
        }
        return 0;
    }
    public override void Accept(IGraphicsContext3 context) {
        // A glyph index that is in range but has no name in ColorConverter is replaced with one of
        // two fixed indexes, chosen by whether pitch is 0.
        if (glyphIndex >= 0 && glyphIndex <= 65535 && ColorConverter.GetString(glyphIndex) == null) {
            if (pitch == 0) {
                glyphIndex = 4099;
            } else {
                glyphIndex = 16901;
            }
        }
        // kind is built as bits: 1 for a vertical size in 0.25 to 999.75, 2 for a style, and 4 for
        // a glyph index in 0 to 65535. For example, vertical 12, bold set and glyph 4099 give
        // 1+2+4 = 7, which calls SetFont with everything.
        int kind = 0;
        if (vertical >= 0.25f) {
            if (vertical <= 999.75f) {
                kind++;
            }
        }
        if (bold || italic) {
            kind += 2;
        } else {
            // With neither bold nor italic set, a style or balance of 0 counts as a style change
            // only when the context's current font is bold or italic.
            if (style == 0 && context.GetFontSelection(isPrimary).GetBold()) {
                kind += 2;
            }
            if (balance == 0 && context.GetFontSelection(isPrimary).GetItalic()) {
                kind += 2;
            }
        }
        // Only pitch 1 clears fixed pitch; any other value, including unset, keeps it.
        bool fixedPitch = true;
        if (pitch == 1) {
            fixedPitch = false;
        }
        if (glyphIndex >= 0 && glyphIndex <= 65535) {
            kind += 4;
        }
        if (kind > 4) {
            context.GetFontState().SetFont(ColorConverter.GetString(glyphIndex), italic, bold, (int)vertical, fixedPitch, GetEnabled());
        } else if (kind == 4) {
            context.GetFontState().SetFontName(ColorConverter.GetString(glyphIndex), GetEnabled());
        } else if (kind == 3) {
            context.GetFontState().SetStyleAndSize(bold, italic, vertical, GetEnabled());
        } else if (kind == 2) {
            context.GetFontState().SetStyle(bold, italic, GetEnabled());
        } else if (kind == 1) {
            context.GetFontState().SetSize(vertical, GetEnabled());
        }
        // Fixed pitch is sent on every call, whichever branch ran above.
        context.GetFontState().SetFixedPitch(fixedPitch, GetEnabled());
        if (horizontal >= 0.1f && horizontal <= 576f) {
            context.GetFontState().SetHorizontalPitch(horizontal, GetEnabled());
        }
        // The range -7 to 7 excludes the -10 sentinel, so an unset balance sends no weight.
        if (balance >= -7 && balance <= 7) {
            context.GetFontState().SetWeight(balance, GetEnabled());
        }
    }
    public override string ToString() {
        // Starts from the shared default label and a prefix chosen by whether this setting is
        // primary.
        System.Text.StringBuilder result = new System.Text.StringBuilder(NumberFormatterBase.DefaultLabel);
        char last;
        string prefix = StringDecoder2.GetString(1581199026);
        if (!isPrimary) {
            prefix = StringDecoder2.GetString(1581197637);
        }
        result.Append(prefix);
        if (pitch != -10) {
            result.Append(pitch);
            result.Append('p');
        }
        if (horizontal != -10f) {
            string horizontalText = FormatNumber(horizontal, NumberFormatterBase.TwoDigitFormat);
            result.Append(horizontalText);
            result.Append('h');
        }
        if (vertical != -10f) {
            string verticalText = FormatNumber(vertical, NumberFormatterBase.TwoDigitFormat);
            result.Append(verticalText);
            result.Append('v');
        }
        if (style != -10) {
            result.Append(style);
            result.Append('s');
        }
        if (balance != -10) {
            result.Append(balance);
            result.Append('b');
        }
        if (glyphIndex != -10) {
            result.Append(glyphIndex);
            result.Append('T');
        }
        // Uppercases a final lowercase letter. So pitch 1 with glyph 3 ends in 1p3T, and pitch 1
        // alone ends in 1P.
        last = result[result.Length - 1];
        if (char.IsLower(last)) {
            result.Replace(last, char.ToUpper(last), result.Length - 1, 1);
        }
        return result.ToString();
    }
    /// <summary>
    /// A letter with no number before it sets its field to 0. Integers are parsed with the current
    /// culture and floats with the invariant format. Unknown letters change nothing.
    /// </summary>
    private void ApplyCommand(char command, System.Text.StringBuilder number) {
        if (command == 'P' || command == 'p') {
            if (number.Length == 0) {
                pitch = 0;
                return;
            }
            pitch = int.Parse(number.ToString());
            return;
        }
        if (command == 'H' || command == 'h') {
            if (number.Length == 0) {
                horizontal = 0f;
                return;
            }
            horizontal = float.Parse(number.ToString(), NumberFormatterBase.InvariantFormat);
            return;
        }
        if (command == 'V' || command == 'v') {
            if (number.Length == 0) {
                vertical = 0f;
                return;
            }
            vertical = float.Parse(number.ToString(), NumberFormatterBase.InvariantFormat);
            return;
        }
        if (command == 'S' || command == 's') {
            if (number.Length == 0) {
                style = 0;
            } else {
                style = int.Parse(number.ToString());
            }
            UpdateBoldFromStyle();
            return;
        }
        if (command == 'B' || command == 'b') {
            if (number.Length == 0) {
                balance = 0;
            } else {
                balance = int.Parse(number.ToString());
            }
            // Only balance 1 to 7 turns italic on; other values leave italic as it was.
            if (balance > 0 && balance < 8) {
                italic = true;
                return;
            }
        } else if (command == 'T' || command == 't') {
            if (number.Length == 0) {
                glyphIndex = 0;
                return;
            }
            glyphIndex = int.Parse(number.ToString());
        }
    }
    /// <summary>
    /// Styles 1 and 5 set bold. Any other style leaves bold unchanged rather than clearing it.
    /// </summary>
    private void UpdateBoldFromStyle() {
        switch (style) {
        case 1:
        case 5:
            bold = true;
            break;
        }
    }
}
