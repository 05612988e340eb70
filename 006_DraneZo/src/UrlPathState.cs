/// <summary>
/// Handles one character of the path. A '?' or '#' clears ejjj or ejjk and switches state. Any
/// other character is checked and, unless fhkn() is true, appended to ejjp[0].
/// </summary>
internal sealed class UrlPathState : CharacterReferenceState
{
    public override void Visit(TemplateParser parser, CharReader2 reader)
    {
        if (reader.fhkm() == '?')
        {
            parser.GetRootNode().ejjj = string.Empty;
            parser.SetState(OperatorHandler14);
            return;
        }
        if (reader.fhkm() == '#')
        {
            parser.GetRootNode().ejjk = string.Empty;
            parser.SetState(OperatorHandler06);
            return;
        }
        if (!reader.fhkn() && !CharClassifier.amak(reader.fhkm()) && (reader.fhkm() != '%'))
        {
            parser.gfpd(StringTable5.Lookup(-845064095));
        }
        // This check and the one above are independent and neither returns early, so a '%' that
        // fails fhkw(16, false, 2) is reported and then still appended.
        if ((reader.fhkm() == '%') && (!reader.fhkw(16, false, 2)))
        {
            parser.gfpd(StringTable5.Lookup(-845064095));
        }
        if (!reader.fhkn())
        {
            parser.GetRootNode().ejjp[0].Append(ByteBuffer2.bfzt(reader.fhkm(), ByteBuffer2.bfzp));
        }
    }
}
