/// <summary>
/// Routes one input character: whitespace closes the current token and returns to the token state,
/// while other text is rejected when an initial state exists and otherwise handed to the data
/// state.
/// </summary>
internal sealed class AuthorizedRequestHandler : CommandBase4
{
    /// <inheritdoc />
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        if (CharClass.IsWhitespace(cursor.CurrentCodePoint()))
        {
            parser.WriteToken(cursor, true);
            parser.SetCurrentState(CommandBase4.TokenState);
            return;
        }

        if (parser.GetInitialState() != null)
        {
            parser.Send("TH element cannot contain text directly.");
            parser.InitializeTokens();
            return;
        }

        parser.SetCurrentState(CommandBase4.DataState);
        // Stepping back lets the data state read this same character again.
        cursor.Retreat();
    }
}
