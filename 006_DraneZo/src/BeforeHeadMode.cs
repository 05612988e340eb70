/// <summary>
/// Whitespace is written through the parser and the state becomes OperatorHandler18. Otherwise, if
/// the parser has an initial state, it emits a looked-up tag and calls BeginResults without
/// advancing the reader. Failing both, the state becomes OperatorHandler09 and the reader advances.
/// </summary>
internal sealed class BeforeHeadMode : CharacterReferenceState
{
    public override void Visit(TemplateParser parser, CharReader2 reader)
    {
        if (CharClassifier.IsWhitespace(reader.Peek()))
        {
            parser.WriteTo(reader, true);
            parser.SetState(OperatorHandler18);
        }
        else if (parser.GetInitialState() != null)
        {
            parser.EmitTag(StringTable5.Lookup(-845064095));
            parser.BeginResults();
        }
        else
        {
            parser.SetState(OperatorHandler09);
            reader.Advance();
        }
    }
}
