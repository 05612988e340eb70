/*
 * Parser state that, for one code point, fills the root token from the parent token and picks the
 * next state. The root always takes the parent's Instruction; end of input, '#' and '?' also copy
 * the parent's texts, Parent, CodePage and segments. Any other character except '/' copies them
 * too, drops the last segment and hands the same character to the path state.
 */
using System.Text;

sealed class SegmentStateHandler : CommandBase4
{
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        // Set before the switch, so even the '/' case, which copies nothing else, carries the
        // parent's Instruction.
        parser.GetRootToken().Instruction = parser.GetParentToken().Instruction;
        switch (cursor.CurrentCodePoint())
        {
            case -1:
                parser.GetRootToken().SetResultText(parser.GetParentToken().GetResultText());
                parser.GetRootToken().SetAltText(parser.GetParentToken().GetAltText());
                parser.GetRootToken().Parent = parser.GetParentToken().Parent;
                parser.GetRootToken().CodePage = parser.GetParentToken().CodePage;
                // ConvertAll builds new StringBuilder copies, so editing a root segment later
                // leaves the parent's segments unchanged.
                parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(delegate(StringBuilder o) { return new StringBuilder(o.ToString()); });
                parser.GetRootToken().Code = parser.GetParentToken().Code;
                break;
            // '#' (35) keeps the parent's Code but starts an empty Argument before FragmentHandler
            // runs.
            case 35:
                parser.GetRootToken().SetResultText(parser.GetParentToken().GetResultText());
                parser.GetRootToken().SetAltText(parser.GetParentToken().GetAltText());
                parser.GetRootToken().Parent = parser.GetParentToken().Parent;
                parser.GetRootToken().CodePage = parser.GetParentToken().CodePage;
                parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(delegate(StringBuilder o) { return new StringBuilder(o.ToString()); });
                parser.GetRootToken().Code = parser.GetParentToken().Code;
                parser.GetRootToken().Argument = string.Empty;
                parser.SetCurrentState(CommandBase4.FragmentHandler);
                break;
            // '/' (47) copies nothing beyond Instruction and leaves the rest to Handler15.
            case 47:
                parser.SetCurrentState(CommandBase4.Handler15);
                break;
            // '?' (63) copies the parent's state except Code, which starts empty for QueryHandler.
            case 63:
                parser.GetRootToken().SetResultText(parser.GetParentToken().GetResultText());
                parser.GetRootToken().SetAltText(parser.GetParentToken().GetAltText());
                parser.GetRootToken().Parent = parser.GetParentToken().Parent;
                parser.GetRootToken().CodePage = parser.GetParentToken().CodePage;
                parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(delegate(StringBuilder o) { return new StringBuilder(o.ToString()); });
                parser.GetRootToken().Code = string.Empty;
                parser.SetCurrentState(CommandBase4.QueryHandler);
                break;
            default:
                if (parser.GetRootToken().IsInstructionEmpty() && cursor.CurrentCodePoint() == 47)
                {
                    parser.Send(StringDecoder2.GetString(1580254441));
                    parser.SetCurrentState(CommandBase4.Handler15);
                }
                else
                {
                    parser.GetRootToken().SetResultText(parser.GetParentToken().GetResultText());
                    parser.GetRootToken().SetAltText(parser.GetParentToken().GetAltText());
                    parser.GetRootToken().Parent = parser.GetParentToken().Parent;
                    parser.GetRootToken().CodePage = parser.GetParentToken().CodePage;
                    parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(delegate(StringBuilder o) { return new StringBuilder(o.ToString()); });
                    // Drops the parent's last segment; e.g. parent segments ["a", "b"] leave ["a"]
                    // in the root, and an empty list stays empty.
                    if (parser.GetRootToken().Segments.Count != 0)
                    {
                        parser.GetRootToken().Segments.RemoveAt(parser.GetRootToken().Segments.Count - 1);
                    }
                    parser.SetCurrentState(CommandBase4.PathHandler);
                    // Retreat steps the cursor back so PathHandler sees this same code point again
                    // on its next step.
                    cursor.Retreat();
                }

                break;
        }
    }
}
