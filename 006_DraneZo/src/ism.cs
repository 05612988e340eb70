/// <summary>
/// Turns a token sequence into a value of T: ReadValue gets a builder from CreateBuilder, hands
/// each token kind to a matching builder method, and returns Build(), while each subclass decides
/// through ReadUnexpectedToken what an unlisted kind yields. KeywordToken23 is a separate action
/// whose label comes from a string table and which passes change arguments down to its first child.
/// </summary>
internal abstract class TokenValueReader<T> : ObjectFactoryBase<T>
{
    protected abstract T ReadUnexpectedToken(IValueBuilder<T> builder);

    public override T ReadValue(CreationContext a, ParseInput b)
    {
        SourceNode c;
        IValueBuilder<T> d;
        ValueAdapter e;
        c = b.GetFirstNode();
        d = (IValueBuilder<T>)CreateBuilder(a);
        // With no first node, any leftover trailing tokens raise error 12; otherwise the untouched
        // builder is built and returned.
        if (c == null)
        {
            if (b.GetTrailingTokens().GetCount() != 0)
                ErrorHelper.ThrowErrorCode12();
            return d.Build();
        }
        e = ValueAdapter.Wrap(c);
        // The loop repeats for as long as the adapter reports itself resolved.
        do
        {
            switch (e.GetTarget().GetKind())
            {
                case TokenKind.Real:
                    d.AddNumber(float.Parse(e.GetTarget().GetText(),
                        CultureHolder2.Culture));
                    break;
                    
                case TokenKind.Integer:
                    d.AddNumber(long.Parse(e.GetTarget().GetText(),
                        CultureHolder2.Culture));
                    break;
                    
                case TokenKind.PrefixedInteger:
                    // The first character is dropped before parsing, so a one-character prefix
                    // followed by "17" adds 17.
                    d.AddPrefixedNumber(long.Parse(e.GetTarget().GetText().Substring(1), CultureHolder2.Culture));
                    break;
                    
                case TokenKind.Keyword3:
                    // Each keyword kind passes the number in its own name, whatever order the
                    // cases appear in.
                    d.AddKeyword(3);
                    break;
                    
                case TokenKind.Keyword4:
                    d.AddKeyword(4);
                    break;
                    
                case TokenKind.Keyword5:
                    d.AddKeyword(5);
                    break;
                    
                case TokenKind.Keyword8:
                    d.AddKeyword(8);
                    break;
                    
                case TokenKind.Keyword6:
                    d.AddKeyword(6);
                    break;
                    
                case TokenKind.Keyword7:
                    d.AddKeyword(7);
                    break;
                    
                case TokenKind.Keyword9:
                    d.AddKeyword(9);
                    break;
                    
                case TokenKind.Keyword10:
                    d.AddKeyword(10);
                    break;
                    
                case TokenKind.Keyword2:
                    d.AddKeyword(2);
                    break;

                default:
                    // An unlisted kind ends reading at once, and the subclass receives the builder
                    // holding everything added so far.
                    return ReadUnexpectedToken(d);
            }
        }

        while (e.IsResolved());
        return d.Build();
    }
}

internal sealed class KeywordToken23 : ActionBase3
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844727666);
    }

    public override void Register()
    {
        AddRegistration(this);
    }

    public override void SetOwner(ChangeArgs a)
    {
        Owner = a;
    }

    public override void ForwardToFirstChild(ChangeArgs a)
    {
        // Children[0] must exist and be a KeywordToken02, or the index or the cast throws.
        KeywordToken02 b = (KeywordToken02)Children[0];
        b.ForwardToFirstChild(a);
    }
}
