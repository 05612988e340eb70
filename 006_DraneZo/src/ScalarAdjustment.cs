/// <summary>
/// Holds a single float parsed from text and applies it to the context state as a size converted
/// with InchesToPoints. ToString writes it back out through a template string.
/// </summary>
internal sealed class ScalarAdjustment : NumberFormatterBase {
    private float amount;

    public override string GetKey() {
        return StringDecoder2.GetString(1581200769);
    }

    public float GetAmount() {
        return amount;
    }

    public void SetAmount(float value) {
        amount = value;
    }

    public override int Parse(string text) {
        // The first two characters and the last one are dropped, so "ab1.5x" parses "1.5". Text
        // shorter than two characters throws ArgumentOutOfRangeException.
        amount = float.Parse(text.Substring(2, text.Length - 1 - 2), NumberFormatterBase.ParseFormat);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context) {
        // Only amounts from 0 to 32767 are applied; any other value leaves the size unchanged.
        if (amount >= 0f && amount <= 32767f) {
            context.GetState().SetSize(PageGeometry.InchesToPoints(amount));
        }
    }

    public override string ToString() {
        string value = amount.ToString(NumberFormatterBase.FourDigitFormat);
        // The four-decimal amount replaces a placeholder substring inside the decoded template.
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581200788).Replace(StringDecoder2.GetString(1580711850), value));
    }
}
