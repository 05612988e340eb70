/// <summary>
/// Template tokenizer state for the character after a slash. A '/' or '\' moves to
/// OperatorHandler03, and a backslash also reports an error first. Any other character copies data
/// from a Reference base node to the root, moves to OperatorHandler12 and leaves the character
/// unread.
/// </summary>
internal sealed class SlashState : CharacterReferenceState
{

    public override void Visit(TemplateParser curState, CharReader2 buffer)
    {
        if (CharClassifier.IsOneOf(buffer.Current(), 47, 92))
        {
            if ((buffer.Current() == 92))
            {
                curState.ReportError(StringTable5.Lookup(-845064095));
            }

            curState.SetState(CharacterReferenceState.OperatorHandler03);
        }
        else
        {
            if (((curState.GetBaseNode() != null) && curState.GetBaseNode().Kind.Equals(AttributeNames.Category.Reference)))
            {
                if (CharacterNames.IsNameStart(curState.GetBaseNode().Children[0].ToString()))
                {
                    curState.GetRootNode().Children.Add(curState.GetBaseNode().Children[0]);
                }
                else
                {
                    curState.GetRootNode().Value = curState.GetBaseNode().Value;
                }
            }

            curState.SetState(CharacterReferenceState.OperatorHandler12);
            // Reconsume lets the next state read this same character again.
            buffer.Reconsume();
        }
    }
}
