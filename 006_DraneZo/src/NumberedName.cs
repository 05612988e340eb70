/// <summary>
/// A text item that holds an integer number. It parses the number from text, sends its bytes to the
/// graphics context's image session, and prints the number through a decoded template.
/// </summary>
internal sealed class NumberedName : FlaggedTextBase {
    private int number;
    public override string GetKey() {
        return StringDecoder2.GetString(1581199041);
    }
    public int GetNumber() {
        return number;
    }
    public void SetNumber(int value) {
        number = value;
    }
    /// <summary>
    /// Drops the first two characters and the last one; for example, "ab12c" gives Substring(2, 5 -
    /// 1 - 2) = "12", so the number is 12. Text shorter than three characters, or a middle part
    /// that is not an integer, makes this throw.
    /// </summary>
    public override int Parse(string text) {
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return number;
    }
    public override void Accept(IGraphicsContext3 context) {
        StreamSession session = context.GetImage();
        session.ProcessPacket(GetBytes());
    }
    /// <summary>
    /// The output is built from the default label, then the template with its placeholder replaced
    /// by the number, then the bytes appended through their object ToString.
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(NumberFormatterBase.DefaultLabel);
        string template = StringDecoder2.GetString(1581199067);
        string placeholder = StringDecoder2.GetString(1580711850);
        builder.Append(template.Replace(placeholder, number.ToString()));
        builder.Append((object)GetBytes());
        return builder.ToString();
    }
}
