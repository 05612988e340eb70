/// <summary>
/// If the current character is '/', switches the parser to AfterSlash and advances; otherwise it
/// reports an error, returns to Data and unconsumes the character.
/// </summary>
internal sealed class SlashRule : CharacterReferenceState
{
    public override void ScanSlash(TemplateParser parser, CharReader2 reader)
    {
        if ((reader.Current() == 47
            && reader.Matches('/'))
        )
        {
            parser.SetState(CharacterReferenceState.AfterSlash);
            reader.Advance();
            return;
        }
        parser.ReportError(StringTable5.Lookup(-845064095));

        parser.SetState(CharacterReferenceState.Data);
        reader.Unconsume();
    } 
} 
