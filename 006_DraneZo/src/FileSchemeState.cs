/*
 * One state of TemplateParser's character-driven state machine. It collects characters into the
 * parser buffer until a terminator, then turns the buffered text into the root's ejjl and picks
 * the next state.
 */
using System;

internal sealed class FileSchemeState : CharacterReferenceState
{
    public override void Visit(TemplateParser parser, CharReader2 reader)
    {
        CharReader2 current = reader;
        // The terminators are fhkn() being true or fhkm() being '/', '\\', '?' or '#'; any other
        // character falls through to WriteTo at the end.
        if ((current.fhkn()) || CharClassifier.alzx(current.fhkm(), '/',
            '\\', '?', '#'))
        {
            current.fhkt();
            if ((parser.GetInitialState() == null) && nzw.dmrf(parser.GetBufferText()))
            {
                parser.gfpd(StringTable5.Lookup(-845064095));
                parser.SetState(OperatorHandler12);
                return;
            }
            if (parser.IsBufferEmpty())
            {
                parser.GetRootNode().ejjl = new ResourceItem();
                if (parser.GetInitialState() != null)
                {
                    parser.RequestStop();
                }
                else
                {
                    parser.SetState(OperatorHandler11);
                }
                return;
            }
            // When fnmi() is true, control passes to BeginResults and both ejjl and the buffer are
            // left unchanged.
            NodeList7<IStreamFactory> result = new ValueParser2().Parse(parser.GetBufferText(), parser.GetRootNode().ejju());
            if (result.fnmi())
            {
                parser.BeginResults();
                return;
            }
            parser.GetRootNode().ejjl = result.fnmk().Equals(StringTable5.Lookup(-845064165)) ?
                new ResourceItem() : result.fnmk();
            // With an initial state set, the parser stops here before ClearBuffer, so the buffer
            // is cleared only on the path to OperatorHandler11.
            if (parser.GetInitialState() != null)
            {
                parser.RequestStop();
                return;
            }
            parser.ClearBuffer();
            parser.SetState(OperatorHandler11);
            return;
        }
        parser.WriteTo(reader);
    }
}
