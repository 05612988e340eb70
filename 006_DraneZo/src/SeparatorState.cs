internal sealed class SeparatorState : CharacterReferenceState
{
    public override void Consume(TemplateParser parser, CharReader2 reader)
    {
        // 47 and 92 are the ASCII slash and backslash.
        if (parser.GetRootNode().ejju() && CharClassifier.alzx(reader.fhkm(), 47, 92))
        {
            // A backslash is reported through gfpd, then takes the same state change as a slash.
            if (reader.fhkm() == 92)
            {
                parser.gfpd(StringTable5.Lookup(-845064095));
            }

            parser.SetState(CharacterReferenceState.bhkh);
        }
        else if (reader.fhkm() == 47)
        {
            parser.SetState(CharacterReferenceState.bhjp);
        }
        else
        {
            // Four values are copied from the base node to the root node before the state switches
            // to bhka and fhkt is called on the reader.
            parser.GetRootNode().ejjy(parser.GetBaseNode().ejjx());
            parser.GetRootNode().ejka(parser.GetBaseNode().ejjz());
            parser.GetRootNode().ejjl = parser.GetBaseNode().ejjl;
            parser.GetRootNode().ejjn = parser.GetBaseNode().ejjn;
            parser.SetState(CharacterReferenceState.bhka);
            reader.fhkt();
        }
    }
}
