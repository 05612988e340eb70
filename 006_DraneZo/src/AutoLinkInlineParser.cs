/// <summary>
/// Recognizes an autolink wrapped in angle brackets. IsValidText accepts text that starts with
/// '&lt;', and FilterCharacters runs a character state machine until it reads a '&gt;'. The machine
/// separates a scheme-like run that must be 2 to 32 characters before ':', URL text after '/', and
/// email-like text after '@'. On success it builds a link from the span returned by
/// TextScanner2.GetSpan, the text span and a one-character closing span, and stores the link on the
/// provider. Any other ending rewinds the reader.
/// </summary>
internal sealed class AutoLinkInlineParser : InlineParser
{
    public override bool IsValidText(IResourceProvider2 provider)
    {
        // Only a leading '<' qualifies here; FilterCharacters does the full check.
        return provider.GetImageSource().Peek() == '<';
    }

    public override ParseResult3 FilterCharacters(IResourceProvider2 provider)
    {
        char ch;

        CharReader current = provider.GetImageSource();
        OwnerRef owner = provider.GetImageSource().GetOwner();

        // The start position is kept so that every failing path can rewind to it through Fail.
        var start = current.GetPosition();
        // The end of this span is the base for the scheme-length count and the start of the host
        // span.
        CharSpan2 input = TextScanner2.GetSpan(current);

        // States: 0 is the first character, 1 is a scheme run, 2 is after ':', 3 is an email-like
        // run, 4 is after '@' and 5 is after '/'.
        int state = 0;
        // The loop stops when Read returns 0, so text that ends before a '>' reaches the final
        // Fail.
        while ((ch = current.Read()) != 0)
        {
            int tmp;
            switch (state)
            {
                case 0:
                    // A leading letter may start a scheme, while a digit or an email character can
                    // only start the email-like run.
                    if (char.IsLetter(ch))
                    {
                        state = 1;
                    }
                    else if (char.IsDigit(ch) || CharClassifier.IsEmailChar(ch))
                        state = 3;
                    else
                    {
                        return Fail(current, start);
                    }
                    break;

                // scheme
                case 1:
                    // IsEmailChar is tested before '@' and ':', so any character it accepts moves
                    // the machine to state 3, even if that character could also continue a scheme.
                    if (CharClassifier.IsEmailChar(ch))
                        state = 3;
                    else if (ch == '@')
                        state = 4;
                    else if (ch == ':')
                    {
                        // Example: with the input span ending at 10 and position 15 after reading
                        // ':', tmp is 15 - 10 - 1 = 4, because the -1 drops the colon. A tmp below
                        // 2 or above 32 fails.
                        tmp = current.GetPosition() - input.GetEnd() - 1;
                        if (tmp < 2 || tmp > 32) return Fail(current, start);
                        state = 2;
                    }
                    else if (!char.IsLetterOrDigit(ch) && ch != '+' && ch != '.' && ch != '-')
                        return Fail(current, start);
                    break;
                case 2:
                    Link a;

                    // A '/' commits to state 5, where any character other than whitespace or
                    // control is accepted until '>'.
                    if (ch == '/')
                        state = 5;
                    else if (ch == '@')
                        state = 4;
                    else if (!char.IsLetterOrDigit(ch) && ch != '+' && ch != '.' && ch != '-')
                    {
                        if (CharClassifier.IsEmailChar(ch))
                        {
                            state = 3;
                        }
                        else
                        {
                            if (ch == '>')
                            {
                                // Read has already moved past the '>', so position - 1 is the '>'
                                // itself. With the input span ending at 10 and '>' at 25, range is
                                // (25, 1) and host is (10, 15).
                                var range = new CharSpan2(current.GetPosition() - 1, 1);
                                var host = new CharSpan2(input.GetEnd(), range.GetStart() - input.GetEnd());

                                a = provider.GetLinkFactory().CreateLink(provider.GetLinkFactory().CreateDelimiter(owner, input), provider.GetLinkFactory().CreateText(owner, host), provider.GetLinkFactory().CreateDelimiter(owner, range));
                                provider.SetSource((OperationBase)a);
                                return ParseResult3.Successful;
                            }
                            else
                                return Fail(current, start);
                        }
                    }
                    break;
                // authority
                case 3:
                    // State 3 loops on email characters, letters, digits, '+', '.' and '-'. A ':'
                    // sends it through the same 2-to-32 length check as the scheme state.
                    if (!CharClassifier.IsEmailChar(ch) && !char.IsLetterOrDigit(ch) && ch != '+' && ch != '.' && ch != '-')
                    {
                        if (ch == '@')
                            state = 4;
                        else if (ch == ':')
                        {
                            // As in the scheme state, the -1 leaves the ':' out of the count.
                            tmp = current.GetPosition() - input.GetEnd() - 1;
                            if (tmp < 2 || tmp > 32) return Fail(current, start);
                            state = 2;
                        }
                        else
                        {
                            return Fail(current, start);
                        }
                    }
                    break;
                case 4:
                    // After '@', only letters, digits, '.' and '-' may come before the closing
                    // '>'.
                    if (ch == '>')
                    {
                        var range = new CharSpan2(current.GetPosition() - 1, 1);
                        var host = new CharSpan2(input.GetEnd(), range.GetStart() - input.GetEnd());

                        // This CreateLink call passes an extra true argument that the other two
                        // success paths leave out.
                        a = provider.GetLinkFactory().CreateLink(provider.GetLinkFactory().CreateDelimiter(owner, input), provider.GetLinkFactory().CreateText(owner, host), provider.GetLinkFactory().CreateDelimiter(owner, range), true);
                        provider.SetSource((OperationBase)a);
                        return ParseResult3.Successful;
                    }
                    else if (!char.IsLetterOrDigit(ch) && ch != '.' && ch != '-')
                        return Fail(current, start);
                    else
                    {
                        continue;
                    }
                case 5:
                    if (ch == '>')
                    {
                        var range = new CharSpan2(current.GetPosition() - 1, 1);
                        var host = new CharSpan2(input.GetEnd(), range.GetStart() - input.GetEnd());

                        a = provider.GetLinkFactory().CreateLink(provider.GetLinkFactory().CreateDelimiter(owner, input), provider.GetLinkFactory().CreateText(owner, host), provider.GetLinkFactory().CreateDelimiter(owner, range));
                        provider.SetSource((OperationBase)a);
                        return ParseResult3.Successful;
                    }
                    else if (CharClassifier.IsWhitespaceOrControl(ch))
                        return Fail(current, start);
                    break;
            }
        }

        // Reached when the text ends before any '>' closes the link.
        return Fail(current, start);
    }


    /// <summary>
    /// Moves the reader back to where parsing began, so a failed attempt consumes nothing, and
    /// returns Failed.
    /// </summary>
    private ParseResult3 Fail(CharReader input, int prevIndex)
    {
        input.SetPosition(prevIndex);
        return ParseResult3.Failed;
    }
}
