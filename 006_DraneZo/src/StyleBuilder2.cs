/// <summary>
/// Action that writes a small dictionary into a PDF writer: a raw prefix, then three fixed
/// name/string pairs, the last value being a decoded prefix followed by the chosen style name.
/// </summary>
internal sealed class StyleBuilder2 : SlideJumpAction {
    private readonly string styleName;
    public StyleBuilder2(string a) {
        styleName = a;
    }
    public override void Execute(PdfWriter2 a) {
        a.WriteRaw(StringDecoder2.GetString(1580290293));
        a.WriteDictionaryStart();
        a.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580290176));
        a.WriteNamedString(StringDecoder2.GetString(1580290198), StringDecoder2.GetString(1580290210));
        // styleName is concatenated onto the prefix before WriteNamedString receives it.
        a.WriteNamedString(StringDecoder2.GetString(1580290225), StringDecoder2.GetString(1580711127) + styleName);
        a.WriteDictionaryEnd();
    }
    /// <summary>
    /// The factories differ only in the decoded name they pass, and each call returns a new
    /// instance.
    /// </summary>
    public static StyleBuilder2 CreateNormal() {
        return new StyleBuilder2(StringDecoder2.GetString(1580290888));
    }
    public static StyleBuilder2 CreateBold() {
        return new StyleBuilder2(StringDecoder2.GetString(1580290905));
    }
    public static StyleBuilder2 CreateItalic() {
        return new StyleBuilder2(StringDecoder2.GetString(1580290926));
    }
    public static StyleBuilder2 CreateUnderline() {
        return new StyleBuilder2(StringDecoder2.GetString(1580290942));
    }
    public static StyleBuilder2 CreateStrike() {
        return new StyleBuilder2(StringDecoder2.GetString(1580290831));
    }
}
