/// <summary>
/// Holds an integer that stays -1 until it is set or parsed. Accept sets the context transform's
/// flag to false for 0 and to true for 1, and leaves the flag alone for any other value, including
/// the initial -1. ToString puts the default label before a decoded template with the value
/// substituted in.
/// </summary>
internal sealed class IntegerValue8 : NumberFormatterBase {
    private int value = -1;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581198499);
    }

    public int GetValue() {
        return value;
    }

    public void SetValue(int a) {
        value = a;
    }

    public override int ParseValue(string a) {
        // Skips two leading characters and one trailing one, so "ab17c" parses as 17.
        value = int.Parse(a.Substring(2, a.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 a) {
        if (value == 0) {
            a.GetTransform().SetFlag(false);
            return ;
        }

        if (value == 1) {
            a.GetTransform().SetFlag(true);
        }
    }

    public override string ToString() {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198517).Replace(StringDecoder2.GetString(1580711850), value.ToString());
    }
}
