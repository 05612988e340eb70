/// <summary>
/// Handles one cursor step of a template parser. Ordinary characters are appended through
/// WriteToken. At the end of input, or at '/', '\\', '?' or '#', the buffered segment is finished
/// instead. A short region code with no initial state sends a fixed string and switches to etrg. An
/// empty buffer sets the root's parent to a new TypedKey. Otherwise the buffer is resolved: a
/// failed lookup reinitializes the tokens, and a success becomes the parent. The parser then
/// finishes if an initial state exists, or else moves to etrf.
/// </summary>
internal sealed class PathHandler : CommandBase4 {
    public override void Apply(TemplateParser parser, CharCursor3 cursor) {
        if (cursor.AtEnd() || CharClass.hakd(cursor.CurrentCodePoint(), '/', '\\', '?', '#')) {
            // Steps back so that the delimiter is read again by whichever state handles the next
            // character.
            cursor.Retreat();

            if (parser.GetInitialState() == null && LocaleChecks.IsShortRegionCode(parser.GetBufferText())) {
                parser.Send(StringDecoder2.GetString(1580254441));
                parser.SetCurrentState(etrg);
                return;
            }

            if (parser.IsBufferEmpty()) {
                parser.GetRootToken().Parent = new TypedKey();

                if (parser.GetInitialState() != null) {
                    parser.SetFinished();
                } else {
                    parser.SetCurrentState(etrf);
                }

                return;
            } else {
                var path = new ExpressionResolver2().ParseOrLookup(parser.GetBufferText(), parser.GetRootToken().IsInstructionEmpty());

                if (!path.IsPresent()) {
                    parser.InitializeTokens();
                    return;
                } else {
                    // One specific resolved value is replaced by a fresh TypedKey, the same parent
                    // the empty-buffer branch sets.
                    parser.GetRootToken().Parent = path.GetValue().Equals(StringDecoder2.GetString(1580254359))
                        ? new TypedKey()
                        : path.GetValue();

                    if (parser.GetInitialState() != null) {
                        parser.SetFinished();
                    } else {
                        parser.ClearBuffer();
                        parser.SetCurrentState(etrf);
                    }

                    return;
                }
            }
        }

        parser.WriteToken(cursor);
        return;
    }
}
