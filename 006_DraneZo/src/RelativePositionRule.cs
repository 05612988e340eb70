/// <summary>
/// A rule that positions the glyph at index b relative to an earlier glyph. It looks up b's glyph
/// in one subtable index and walks backwards past glyphs that bab.alxk accepts. If the glyph it
/// stops on is also found in a second index, ApplyPositions sets offsets on glyph b from two anchor
/// points.
/// </summary>
internal sealed class RelativePositionRule : IParser
{
    private roe subtable;
    private aabi lookup;

    internal RelativePositionRule(roe a, aabi b)
    {
        subtable = a;
        lookup = b;
    }

    public bool TryParse(aaal a, ref int b)
    {
        // Lookup kind 6 takes the mark-to-mark path, which also requires the glyph found to be
        // classed as Mark.
        if (lookup.gpds() == 6)
        {
            return TryParseMarkToMark(a, ref b);
        }

        int c = subtable.eozu().gqlb(a.gozt(b).djuu());
        if (c == -1)
        {
            return false;
        }

        // Scans backwards from b, and reaching index 0 without a glyph that alxk rejects fails the
        // rule. For example, with b = 3, glyph 2 accepted and glyph 1 rejected, the scan stops at
        // d = 1.
        int d = b;
        while (true)
        {
            if (d == 0)
            {
                return false;
            }

            d--;
            if (!bab.alxk(a.gozt(d).djuu(), a.gpaf().__n2ed44fe35e7a6c62867142aa().algw(), lookup, new tvv(8)))
            {
                break;
            }
        }

        int e = subtable.eozv().gqlb(a.gozt(d).djuu());
        if (e == -1)
        {
            return false;
        }

        return ApplyPositions(a, c, e, ref b, d);
    }

    private bool ApplyPositions(aaal a, int b, int c, ref int d, int e)
    {
        yyw f = subtable.eozw().eqbr(b);
        bab.alxl(f.gjdj(), a, out int g, out int h);
        ebp i = subtable.eozx().gduc(c);
        bab.alxl(i.blvm(f.gjdi()), a, out int j, out int k);

        // The x offset is the anchor selected through f's gjdi value minus f's own anchor, minus a
        // value computed for the glyph at e. The y offset is just the difference of the two
        // anchors.
        a.gozt(d).djuv().euko(j - g - (int)a.gpaf().__n26289c4e6e49ee2ce80ad0b4().__n4a6f43bb669ee3376378f9cc(a.gozt(e).djuu()));
        a.gozt(d).djuv().eukq(k - h);

        a.gozt(d).djuv().euks(0);
        a.gozt(d).djuv().euku(0);

        // b moves past the positioned glyph only on success, and every failing return leaves b
        // unchanged.
        d++;
        return true;
    }

    private bool TryParseMarkToMark(aaal a, ref int b)
    {
        int c = subtable.eozu().gqlb(a.gozt(b).djuu());
        if (c == -1)
        {
            return false;
        }

        int d = b;
        while (true)
        {
            if (d == 0)
            {
                return false;
            }

            d--;
            // Unlike the other path, the skip test here uses the lookup's own gpdt() in place of
            // new tvv(8).
            if (!bab.alxk(a.gozt(d).djuu(), a.gpaf().__n2ed44fe35e7a6c62867142aa().algw(), lookup, lookup.gpdt()))
            {
                break;
            }
        }

        if (azc.alqd(a.gpaf().__n2ed44fe35e7a6c62867142aa().algw().alqa().atft(a.gozt(d).djuu())) != azc.azd.Mark)
        {
            return false;
        }

        int e = subtable.eozv().gqlb(a.gozt(d).djuu());
        if (e == -1)
        {
            return false;
        }

        return ApplyPositions(a, c, e, ref b, d);
    }
}
