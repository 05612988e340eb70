/*
 * Handles the "bc-deg" keyword and holds an integer angle parsed from a token. Writing begins text
 * when the angle is zero and ends text otherwise.
 */
using System;
internal sealed class IntegerOperand2 : Placeholder {
    private int angle;
    [System.Runtime.CompilerServices.SpecialName]
    public override string Keyword() {
        return "bc-deg";
    }
    public int GetValue() {
        return angle;
    }
    public void SetValue(int value) {
        angle = value;
    }
    public override int Parse(string token) {
        // Drops the first two characters and the last one of the token.
        string value = token.Substring(2, token.Length - 1 - 2);
        // An empty inner value leaves the previous angle unchanged.
        if (value.Length > 0) {
            angle = int.Parse(value);
        }
        return 0;
    }
    public override void WriteTo(IGraphicsContext3 parser) {
        if (angle == 0) {
            parser.BeginText();
            return;
        }
        // An ArgumentOutOfRangeException from EndText is ignored, so the write returns without
        // ending text.
        try {
            parser.EndText();
        } catch (ArgumentOutOfRangeException) {
        }
    }
    public override string ToString() {
        return NumberFormatterBase.DefaultLabel + "bc-deg(<ANGLE>)".Replace("<ANGLE>", angle.ToString());
    }
}
