/// <summary>
/// Holds one integer parsed from text and hands it to the graphics context's SetMode only when it
/// lies between 0 and 3 inclusive. ToString puts the shared default label before a decoded template
/// with the value substituted in.
/// </summary>
internal sealed class BoundedIntegerValue : NumberFormatterBase {
    private int value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581200484);
    }

    public int GetValue() {
        return value;
    }

    public void SetValue(int a) {
        value = a;
    }

    public override int ParseValue(string a) {
        // Drops the first and last characters and parses what lies between them, so "x12y" gives
        // 12.
        value = int.Parse(a.Substring(1, a.Length - 1 - 1));
        return 0;
    }

    public override void Accept(IGraphicsContext3 a) {
        if (value >= 0f && value <= 3f) {
            a.SetMode(value);
        }
    }

    public override string ToString() {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581200511).Replace(StringDecoder2.GetString(1580711850), value.ToString());
    }
}
