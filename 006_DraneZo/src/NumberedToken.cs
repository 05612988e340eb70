/// <summary>
/// ParseNumber drops the first two characters and the last one, then parses the rest, so "xy42z"
/// gives Substring(2, 2) = "42". It stores that number and returns it, and text with no digits in
/// that middle part throws. ToString fills a looked-up template with the number and appends the
/// other value when it is non-null. Process does nothing.
/// </summary>
internal sealed class NumberedToken : OperandBase2 {
    private int number;
    public override string GetName() {
        return StringTable5.Lookup(-844201573);
    }
    public int GetNumber() {
        return number;
    }
    public void SetNumber(int value) {
        number = value;
    }
    public override int ParseNumber(string text) {
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return number;
    }
    public override void Process(RenderContext2 context) {
    }
    public override string ToString() {
        string result = ValueBase3.bmms + StringTable5.Lookup(-844201567).Replace(StringTable5.Lookup(-844751025), number.ToString());
        if (__n5514c7aa17a58222ba8d7ef4() != null) {
            result += __n5514c7aa17a58222ba8d7ef4().ToString();
        }
        return result;
    }
}
