/// <summary>
/// Appends the UrlEncoder form of input's current code to context.begr().dipl. It reports through
/// fzlv on 0 and then stops, on codes other than 37 that aosg rejects, and on 37 when fhps(16,
/// false, 2) fails; -1 does nothing.
/// </summary>
internal sealed class PercentEscapeDecoder : cdw
{
    public override void AppendEscapedChar(eaa context, uvs input)
    {
        int num = input.fhpi();
        if (num != -1)
        {
            if (num == 0)
            {
                context.fzlv(ResourceStrings.gjzz(1336474653));
                return;
            }
            // This report and the next one do not return, so the code is still encoded and
            // appended after them.
            if (!CharClassifier.aosg(input.fhpi()) && input.fhpi() != 37)
            {
                context.fzlv(ResourceStrings.gjzz(1336474653));
            }
            if (input.fhpi() == 37 && !input.fhps(16, false, 2))
            {
                context.fzlv(ResourceStrings.gjzz(1336474653));
            }
            // Rebuilds dipl as its old text followed by the encoded code point.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(context.begr().dipl);
            stringBuilder.Append(UrlEncoder.EncodeCodePoint(input.fhpi(), UrlEncoder.IsNonPrintable));
            context.begr().dipl = stringBuilder.ToString();
        }
    }
}
