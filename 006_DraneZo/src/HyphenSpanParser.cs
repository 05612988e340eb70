/// <summary>
/// Recognizes a block that opens and closes with a segment where the '-' scan reports a count of 3.
/// In TryMatch the opening segment must have ahkj() of 0 and pass cadn. No intermediate segment may
/// pass cadn, and the closing segment must also pass cadn. Accept and Reject both restore the
/// reader to its starting position, so TryMatch never consumes input. BuildSpan then makes nodes
/// for the opening and closing segments, and a middle range ending three positions before the
/// reader's ahkj() at the close (40 gives 37). It joins them with egbi and returns gvfp, or
/// restores the position and returns gvfn when no closing segment is found.
/// </summary>
internal sealed class HyphenSpanParser : ParseRuleBase
{
    public override bool TryMatch(IDocumentContext2 theToken)
    {
        var original = theToken.GetStyleSheet();
        int pos = original.ahkj();
        using (var copy = original.ahkn())
        {
            if (copy.ahkj() != 0)
            {
                return Reject(original, pos);
            }
            if (TextScanner2.cadq(copy, new[] { '-' }).fsav() == 3)
            {
                if (!TextScanner2.cadn(copy))
                {
                    return Reject(original, pos);
                }
                copy.__n892d2d02e0b002f0b9e8c022(copy.ahki().__n9e9011ff93bbe847b758115b());
            }
            else
            {
                return Reject(original, pos);
            }
        }
        while (original.ahkm() != 0)
        {
            using (var copy = original.ahkn())
            {
                var parts = TextScanner2.cadq(copy, new[] { '-' });
                if (parts.fsav() == 3)
                {
                    if (TextScanner2.cadn(copy))
                    {
                        return Accept(original, pos);
                    }
                    return Reject(original, pos);
                }
                if (parts.fsav() != 0)
                {
                    copy.__n892d2d02e0b002f0b9e8c022(0);
                }
                if (TextScanner2.cadn(copy))
                {
                    return Reject(original, pos);
                }
                copy.__n892d2d02e0b002f0b9e8c022(copy.ahki().__n9e9011ff93bbe847b758115b());
            }
        }
        return Reject(original, pos);
    }

    private bool Accept(CharReader pTokenStream, int pStartPos)
    {
        pTokenStream.__n892d2d02e0b002f0b9e8c022(pStartPos);
        return true;
    }

    private bool Reject(CharReader pTokenStream, int pStartPos)
    {
        pTokenStream.__n892d2d02e0b002f0b9e8c022(pStartPos);
        return false;
    }

    public override ParseResult BuildSpan(IDocumentContext2 pzLexer)
    {
        var streamParser = pzLexer.GetStyleSheet();
        OwnerRef r = pzLexer.GetStyleSheet().ahki();
        int pos = streamParser.ahkj();
        ParseNode rMin;
        using (var copy = streamParser.ahkn())
        {
            var parts = TextScanner2.cadq(copy, new[] { '-' });
            rMin = pzLexer.__n05009fecca57b221dc6547e3().egbd(copy.ahki(), parts);
            rMin.anhd().Add(pzLexer.__n05009fecca57b221dc6547e3().egcu(copy.ahki(), CharSpan2.fsaz(parts.fsau(), copy.ahki().__n9e9011ff93bbe847b758115b() - parts.fsau())));
            copy.__n892d2d02e0b002f0b9e8c022(copy.ahki().__n9e9011ff93bbe847b758115b());
        }
        int startPos = streamParser.ahkj();
        while (streamParser.ahkm() != 0)
        {
            using (var copy2 = streamParser.ahkn())
            {
                var parts = TextScanner2.cadq(copy2, new[] { '-' });
                if (parts.fsav() == 3)
                {
                    var rMax = pzLexer.__n05009fecca57b221dc6547e3().egbd(copy2.ahki(), parts);
                    rMax.anhd().Add(pzLexer.__n05009fecca57b221dc6547e3().egcu(copy2.ahki(), CharSpan2.fsaz(parts.fsau(), copy2.ahki().__n9e9011ff93bbe847b758115b() - parts.fsau())));
                    var endPos = streamParser.ahkj() - 3;
                    CharSpan2 range = CharSpan2.fsba(startPos, endPos);
                    dgz dimension = pzLexer.__n05009fecca57b221dc6547e3().egbi(rMin, pzLexer.__n05009fecca57b221dc6547e3().egbe(r, range), rMax);
                    pzLexer.FindNode(dimension).egav();
                    return ParseResult.gvfp;
                }
                copy2.__n892d2d02e0b002f0b9e8c022(copy2.ahki().__n9e9011ff93bbe847b758115b());
            }
        }
        return Fail(streamParser, pos);
    }

    private ParseResult Fail(CharReader pTokenStream, int pStartPos)
    {
        pTokenStream.__n892d2d02e0b002f0b9e8c022(pStartPos);
        return ParseResult.gvfn;
    }

}
