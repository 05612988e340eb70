/// <summary>
/// Holds an integer parsed from text. Accept looks up an object for that integer through
/// PaperSizeTable.GetRotation and sets it as the context's layer. ToString puts the default label
/// before a decoded template with the value substituted in.
/// </summary>
internal sealed class ReferenceValue2 : NumberFormatterBase {
    private int value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581198213);
    }

    public int GetValue() {
        return value;
    }

    public void SetValue(int a) {
        value = a;
    }

    public override int ParseValue(string a) {
        // Drops two leading characters and one trailing one, so "ab42c" gives "42".
        string text = a.Substring(2, a.Length - 1 - 2);
        value = int.Parse(text);
        return 0;
    }

    public override void Accept(IGraphicsContext3 a) {
        // No range check happens here; the cast throws if GetRotation returns something that is
        // not a ChartGroup.
        ChartGroup obj = (ChartGroup)PaperSizeTable.GetRotation(value);
        a.SetLayer(obj);
    }

    public override string ToString() {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198239).Replace(StringDecoder2.GetString(1580711850), value.ToString());
    }
}
