/// <summary>
/// Handles the "bc-sv" key. It parses a float weight from a token and applies that weight to the
/// context transform only when it is in range.
/// </summary>
internal sealed class FloatOperand : NumberFormatterBase {
    private float weight = -1f;
    public FloatOperand() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return "bc-sv";
    }
    public float GetValue() {
        return weight;
    }
    public void SetValue(float value) {
        weight = value;
    }
    public override int Parse(string token) {
        // Drops the first two characters and the last one, then parses with the shared format
        // provider. For example, a 7-character token keeps characters 2 to 5.
        weight = float.Parse(token.Substring(2, token.Length - 1 - 2), NumberFormatterBase.FormatProvider);
        return 0;
    }
    public override void Accept(IGraphicsContext3 parser) {
        // The default of -1, and any value outside 0 to 32767, is never applied.
        if (weight >= 0f && weight <= 32767f) {
            parser.GetTransform().SetWeight(weight);
        }
    }
    public override string ToString() {
        return NumberFormatterBase.DefaultLabel + "bc-sv(<DIVIDERWEIGHT>)".Replace("<DIVIDERWEIGHT>", weight.ToString());
    }
}
