/// <summary>
/// Maps a tag held in a StringBuilder to one of the name strings in XbrlNames, or to null when the
/// tag is not recognized. LookupTag switches first on the tag length, then on one or two character
/// positions chosen per length, so that each path narrows to a single candidate name. IsMatch then
/// compares that candidate with the tag character by character before it is returned. The builder
/// is read in place through its indexer, so a lookup creates no new string.
/// </summary>
internal sealed class TagLookup
{

    /// <summary>
    /// The result is the XbrlNames string itself, not a new string. Null means either that the
    /// length or a probed character has no branch, or that IsMatch rejected the candidate.
    /// </summary>
    public static string LookupTag(System.Text.StringBuilder tag)
    {
        // The length picks the branch first. Zero and any length above ten reach the default and
        // return null at once, so the character indexers below only ever run on tags of one to ten
        // characters.
        switch (tag.Length)
        {
            case 1:
            {
                // A one-character tag has nothing left to confirm, so the character alone selects
                // the name and IsMatch is not called. A character outside the seven listed breaks
                // out and ends at the final return null.
                switch (tag[0])
                {
                    case 'p':
                    {
                        return XbrlNames.ccc;
                    }

                    case 'b':
                    {
                        return XbrlNames.ccu;
                    }

                    case 'i':
                    {
                        return XbrlNames.ccz;
                    }

                    case 's':
                    {
                        return XbrlNames.cda;
                    }

                    case 'u':
                    {
                        return XbrlNames.cdd;
                    }

                    case 'q':
                    {
                        return XbrlNames.cea;
                    }

                    case 'a':
                    {
                        return XbrlNames.ced;
                    }

                }
                break;
            }

            case 2:
            {
                // Two-character tags are split on the second character. Where several names share
                // it (t, d, r, l and i), the first character decides next.
                switch (tag[1])
                {
                    case 'p':
                    {
                        // Each branch checks the whole candidate with IsMatch before returning it,
                        // because the probed characters only narrow the choice. A tag that agrees
                        // at the probed position but differs elsewhere must give null, not the
                        // candidate.
                        if (!IsMatch(tag, XbrlNames.cba)) return null;
                        return XbrlNames.cba;
                    }

                    case 't':
                    {
                        // Three names share a second 't', and the first character r, d or t picks
                        // which one is tested. A second 't' with a first 'x', for example, leaves
                        // this switch and returns null.
                        switch (tag[0])
                        {
                            case 'r':
                            {
                                if (!IsMatch(tag, XbrlNames.cbb)) return null;
                                return XbrlNames.cbb;
                            }

                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.cct)) return null;
                                return XbrlNames.cct;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.cde)) return null;
                                return XbrlNames.cde;
                            }

                        }
                        break;
                    }

                    case 'b':
                    {
                        if (!IsMatch(tag, XbrlNames.cbc)) return null;
                        return XbrlNames.cbc;
                    }

                    case 'h':
                    {
                        if (!IsMatch(tag, XbrlNames.cbw)) return null;
                        return XbrlNames.cbw;
                    }

                    case 'd':
                    {
                        // Under a second 'd', a first 'd' tests ccs and a first 't' tests cbx. Any
                        // other first character returns null.
                        switch (tag[0])
                        {
                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.ccs)) return null;
                                return XbrlNames.ccs;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.cbx)) return null;
                                return XbrlNames.cbx;
                            }

                        }
                        break;
                    }

                    case 'r':
                    {
                        // Under a second 'r', the first character b, h or t picks cek, cem or cby.
                        switch (tag[0])
                        {
                            case 'b':
                            {
                                if (!IsMatch(tag, XbrlNames.cek)) return null;
                                return XbrlNames.cek;
                            }

                            case 'h':
                            {
                                if (!IsMatch(tag, XbrlNames.cem)) return null;
                                return XbrlNames.cem;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.cby)) return null;
                                return XbrlNames.cby;
                            }

                        }
                        break;
                    }

                    case 'l':
                    {
                        // Under a second 'l', the first character o, u or d picks cco, ccp or ccq.
                        switch (tag[0])
                        {
                            case 'o':
                            {
                                if (!IsMatch(tag, XbrlNames.cco)) return null;
                                return XbrlNames.cco;
                            }

                            case 'u':
                            {
                                if (!IsMatch(tag, XbrlNames.ccp)) return null;
                                return XbrlNames.ccp;
                            }

                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.ccq)) return null;
                                return XbrlNames.ccq;
                            }

                        }
                        break;
                    }

                    case 'i':
                    {
                        // Only one first character is listed here. A second 'i' with any other
                        // first character returns null without calling IsMatch.
                        switch (tag[0])
                        {
                            case 'l':
                            {
                                if (!IsMatch(tag, XbrlNames.ccr)) return null;
                                return XbrlNames.ccr;
                            }

                        }
                        break;
                    }

                    case 'm':
                    {
                        if (!IsMatch(tag, XbrlNames.ccy)) return null;
                        return XbrlNames.ccy;
                    }

                    // The digits 1 to 6 in second position each select their own name directly,
                    // and IsMatch then confirms the first character.
                    case '1':
                    {
                        if (!IsMatch(tag, XbrlNames.cdr)) return null;
                        return XbrlNames.cdr;
                    }

                    case '2':
                    {
                        if (!IsMatch(tag, XbrlNames.cds)) return null;
                        return XbrlNames.cds;
                    }

                    case '3':
                    {
                        if (!IsMatch(tag, XbrlNames.cdt)) return null;
                        return XbrlNames.cdt;
                    }

                    case '4':
                    {
                        if (!IsMatch(tag, XbrlNames.cdu)) return null;
                        return XbrlNames.cdu;
                    }

                    case '5':
                    {
                        if (!IsMatch(tag, XbrlNames.cdv)) return null;
                        return XbrlNames.cdv;
                    }

                    case '6':
                    {
                        if (!IsMatch(tag, XbrlNames.cdw)) return null;
                        return XbrlNames.cdw;
                    }

                }
                break;
            }

            case 3:
            {
                // Three-character tags switch on the first character. Where that is shared, they
                // switch next on the third character (for s, d, b and x) or on the second (for i),
                // whichever differs among the names that share the first.
                switch (tag[0])
                {
                    case 'v':
                    {
                        if (!IsMatch(tag, XbrlNames.caw)) return null;
                        return XbrlNames.caw;
                    }

                    case 's':
                    {
                        // A first 's' is told apart by the third character: 'b' tests cay, 'p'
                        // tests caz, and any other third character returns null.
                        switch (tag[2])
                        {
                            case 'b':
                            {
                                if (!IsMatch(tag, XbrlNames.cay)) return null;
                                return XbrlNames.cay;
                            }

                            case 'p':
                            {
                                if (!IsMatch(tag, XbrlNames.caz)) return null;
                                return XbrlNames.caz;
                            }

                        }
                        break;
                    }

                    case 'r':
                    {
                        if (!IsMatch(tag, XbrlNames.cbd)) return null;
                        return XbrlNames.cbd;
                    }

                    case 'i':
                    {
                        // A first 'i' is told apart by the middle character, 'n' for cbl and 'm'
                        // for ceq.
                        switch (tag[1])
                        {
                            case 'n':
                            {
                                if (!IsMatch(tag, XbrlNames.cbl)) return null;
                                return XbrlNames.cbl;
                            }

                            case 'm':
                            {
                                if (!IsMatch(tag, XbrlNames.ceq)) return null;
                                return XbrlNames.ceq;
                            }

                        }
                        break;
                    }

                    case 'd':
                    {
                        // Four names start with 'd' at this length, separated by the third
                        // character l, v, r or n.
                        switch (tag[2])
                        {
                            case 'l':
                            {
                                if (!IsMatch(tag, XbrlNames.cbm)) return null;
                                return XbrlNames.cbm;
                            }

                            case 'v':
                            {
                                if (!IsMatch(tag, XbrlNames.cdx)) return null;
                                return XbrlNames.cdx;
                            }

                            case 'r':
                            {
                                if (!IsMatch(tag, XbrlNames.cen)) return null;
                                return XbrlNames.cen;
                            }

                            case 'n':
                            {
                                if (!IsMatch(tag, XbrlNames.cfk)) return null;
                                return XbrlNames.cfk;
                            }

                        }
                        break;
                    }

                    case 'c':
                    {
                        if (!IsMatch(tag, XbrlNames.cbq)) return null;
                        return XbrlNames.cbq;
                    }

                    case 'p':
                    {
                        if (!IsMatch(tag, XbrlNames.ccl)) return null;
                        return XbrlNames.ccl;
                    }

                    case 'b':
                    {
                        // A first 'b' leaves three candidates, chosen by the third character g, i
                        // or o.
                        switch (tag[2])
                        {
                            case 'g':
                            {
                                if (!IsMatch(tag, XbrlNames.ccv)) return null;
                                return XbrlNames.ccv;
                            }

                            case 'i':
                            {
                                if (!IsMatch(tag, XbrlNames.cfp)) return null;
                                return XbrlNames.cfp;
                            }

                            case 'o':
                            {
                                if (!IsMatch(tag, XbrlNames.cfq)) return null;
                                return XbrlNames.cfq;
                            }

                        }
                        break;
                    }

                    case 'x':
                    {
                        // A first 'x' is told apart by the third character, 'l' for cgw and 'p'
                        // for cej.
                        switch (tag[2])
                        {
                            case 'l':
                            {
                                if (!IsMatch(tag, XbrlNames.cgw)) return null;
                                return XbrlNames.cgw;
                            }

                            case 'p':
                            {
                                if (!IsMatch(tag, XbrlNames.cej)) return null;
                                return XbrlNames.cej;
                            }

                        }
                        break;
                    }

                    case 'w':
                    {
                        if (!IsMatch(tag, XbrlNames.cel)) return null;
                        return XbrlNames.cel;
                    }

                    case 'n':
                    {
                        if (!IsMatch(tag, XbrlNames.ces)) return null;
                        return XbrlNames.ces;
                    }

                    case 'm':
                    {
                        if (!IsMatch(tag, XbrlNames.cfh)) return null;
                        return XbrlNames.cfh;
                    }

                    case 'k':
                    {
                        if (!IsMatch(tag, XbrlNames.cfl)) return null;
                        return XbrlNames.cfl;
                    }

                }
                break;
            }

            case 4:
            {
                // Four-character tags switch on the last character, then on the first, or on the
                // third when the last is 'e'.
                switch (tag[3])
                {
                    case 'l':
                    {
                        if (!IsMatch(tag, XbrlNames.caj)) return null;
                        return XbrlNames.caj;
                    }

                    case 'y':
                    {
                        // A last 'y' is split on the first character, 'b' for cak and 'r' for cax.
                        switch (tag[0])
                        {
                            case 'b':
                            {
                                if (!IsMatch(tag, XbrlNames.cak)) return null;
                                return XbrlNames.cak;
                            }

                            case 'r':
                            {
                                if (!IsMatch(tag, XbrlNames.cax)) return null;
                                return XbrlNames.cax;
                            }

                        }
                        break;
                    }

                    case 'd':
                    {
                        if (!IsMatch(tag, XbrlNames.cal)) return null;
                        return XbrlNames.cal;
                    }

                    case 'a':
                    {
                        // A last 'a' leaves three candidates separated by the first character d, a
                        // or m. For example, first 'a' with last 'a' tests cee, and IsMatch must
                        // still confirm the two middle characters.
                        switch (tag[0])
                        {
                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.ccm)) return null;
                                return XbrlNames.ccm;
                            }

                            case 'a':
                            {
                                if (!IsMatch(tag, XbrlNames.cee)) return null;
                                return XbrlNames.cee;
                            }

                            case 'm':
                            {
                                if (!IsMatch(tag, XbrlNames.cam)) return null;
                                return XbrlNames.cam;
                            }

                        }
                        break;
                    }

                    case 'u':
                    {
                        if (!IsMatch(tag, XbrlNames.cau)) return null;
                        return XbrlNames.cau;
                    }

                    case 't':
                    {
                        // A last 't' is split on the first character, 'f' for cbk and 's' for cbo.
                        switch (tag[0])
                        {
                            case 'f':
                            {
                                if (!IsMatch(tag, XbrlNames.cbk)) return null;
                                return XbrlNames.cbk;
                            }

                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.cbo)) return null;
                                return XbrlNames.cbo;
                            }

                        }
                        break;
                    }

                    case 'n':
                    {
                        // A last 'n' is split on the first character, 'm' for ceh and 's' for ccd.
                        switch (tag[0])
                        {
                            case 'm':
                            {
                                if (!IsMatch(tag, XbrlNames.ceh)) return null;
                                return XbrlNames.ceh;
                            }

                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.ccd)) return null;
                                return XbrlNames.ccd;
                            }

                        }
                        break;
                    }

                    case 'm':
                    {
                        if (!IsMatch(tag, XbrlNames.ccj)) return null;
                        return XbrlNames.ccj;
                    }

                    case 'e':
                    {
                        // For a last 'e', the third character separates four candidates: d, s, t
                        // and m lead to ccx, ceb, ceg and cfd.
                        switch (tag[2])
                        {
                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.ccx)) return null;
                                return XbrlNames.ccx;
                            }

                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.ceb)) return null;
                                return XbrlNames.ceb;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.ceg)) return null;
                                return XbrlNames.ceg;
                            }

                            case 'm':
                            {
                                if (!IsMatch(tag, XbrlNames.cfd)) return null;
                                return XbrlNames.cfd;
                            }

                        }
                        break;
                    }

                    case 'r':
                    {
                        // A last 'r' is split on the first character, 'n' for cdf and 'a' for cfn.
                        switch (tag[0])
                        {
                            case 'n':
                            {
                                if (!IsMatch(tag, XbrlNames.cdf)) return null;
                                return XbrlNames.cdf;
                            }

                            case 'a':
                            {
                                if (!IsMatch(tag, XbrlNames.cfn)) return null;
                                return XbrlNames.cfn;
                            }

                        }
                        break;
                    }

                    case 'k':
                    {
                        // A last 'k' is split on the first character, 'l' for cdj and 'm' for cfj.
                        switch (tag[0])
                        {
                            case 'l':
                            {
                                if (!IsMatch(tag, XbrlNames.cdj)) return null;
                                return XbrlNames.cdj;
                            }

                            case 'm':
                            {
                                if (!IsMatch(tag, XbrlNames.cfj)) return null;
                                return XbrlNames.cfj;
                            }

                        }
                        break;
                    }

                    case 'p':
                    {
                        if (!IsMatch(tag, XbrlNames.cfm)) return null;
                        return XbrlNames.cfm;
                    }

                }
                break;
            }

            case 5:
            {
                // Five-character tags switch on the second character, then on the first where that
                // is shared.
                switch (tag[1])
                {
                    case 'i':
                    {
                        // A second 'i' is split on the first character, 't' for can and 'v' for
                        // cdo.
                        switch (tag[0])
                        {
                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.can)) return null;
                                return XbrlNames.can;
                            }

                            case 'v':
                            {
                                if (!IsMatch(tag, XbrlNames.cdo)) return null;
                                return XbrlNames.cdo;
                            }

                        }
                        break;
                    }

                    case 't':
                    {
                        // Only a first 's' is listed under a second 't', so other first characters
                        // fall through to null.
                        switch (tag[0])
                        {
                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.caq)) return null;
                                return XbrlNames.caq;
                            }

                        }
                        break;
                    }

                    case 'm':
                    {
                        // A second 'm' leaves three candidates, chosen by the first character e, s
                        // or i.
                        switch (tag[0])
                        {
                            case 'e':
                            {
                                if (!IsMatch(tag, XbrlNames.cbf)) return null;
                                return XbrlNames.cbf;
                            }

                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.cdb)) return null;
                                return XbrlNames.cdb;
                            }

                            case 'i':
                            {
                                if (!IsMatch(tag, XbrlNames.cer)) return null;
                                return XbrlNames.cer;
                            }

                        }
                        break;
                    }

                    case 'a':
                    {
                        // A second 'a' leaves three candidates, chosen by the first character p, t
                        // or l.
                        switch (tag[0])
                        {
                            case 'p':
                            {
                                if (!IsMatch(tag, XbrlNames.cbh)) return null;
                                return XbrlNames.cbh;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.cbs)) return null;
                                return XbrlNames.cbs;
                            }

                            case 'l':
                            {
                                if (!IsMatch(tag, XbrlNames.cch)) return null;
                                return XbrlNames.cch;
                            }

                        }
                        break;
                    }

                    case 'h':
                    {
                        if (!IsMatch(tag, XbrlNames.cbt)) return null;
                        return XbrlNames.cbt;
                    }

                    case 'b':
                    {
                        if (!IsMatch(tag, XbrlNames.cbu)) return null;
                        return XbrlNames.cbu;
                    }

                    case 'f':
                    {
                        if (!IsMatch(tag, XbrlNames.cbv)) return null;
                        return XbrlNames.cbv;
                    }

                    case 'n':
                    {
                        if (!IsMatch(tag, XbrlNames.cbz)) return null;
                        return XbrlNames.cbz;
                    }

                    case 'r':
                    {
                        // A second 'r' is split on the first character, 'f' for cdl and 't' for
                        // cdq.
                        switch (tag[0])
                        {
                            case 'f':
                            {
                                if (!IsMatch(tag, XbrlNames.cdl)) return null;
                                return XbrlNames.cdl;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.cdq)) return null;
                                return XbrlNames.cdq;
                            }

                        }
                        break;
                    }

                    case 'u':
                    {
                        // A second 'u' is split on the first character, 'a' for cdn and 'q' for
                        // cdy.
                        switch (tag[0])
                        {
                            case 'a':
                            {
                                if (!IsMatch(tag, XbrlNames.cdn)) return null;
                                return XbrlNames.cdn;
                            }

                            case 'q':
                            {
                                if (!IsMatch(tag, XbrlNames.cdy)) return null;
                                return XbrlNames.cdy;
                            }

                        }
                        break;
                    }

                    case 's':
                    {
                        if (!IsMatch(tag, XbrlNames.cev)) return null;
                        return XbrlNames.cev;
                    }

                    case 'e':
                    {
                        if (!IsMatch(tag, XbrlNames.cff)) return null;
                        return XbrlNames.cff;
                    }

                }
                break;
            }

            case 6:
            {
                // Six-character tags switch on the fourth character. The next probe is the second
                // character when the fourth is 'i', and the first character in every other shared
                // case.
                switch (tag[3])
                {
                    case 'i':
                    {
                        // A fourth 'i' leaves three candidates, separated by the second character
                        // c, t or p rather than the first.
                        switch (tag[1])
                        {
                            case 'c':
                            {
                                if (!IsMatch(tag, XbrlNames.cap)) return null;
                                return XbrlNames.cap;
                            }

                            case 't':
                            {
                                if (!IsMatch(tag, XbrlNames.ccw)) return null;
                                return XbrlNames.ccw;
                            }

                            case 'p':
                            {
                                if (!IsMatch(tag, XbrlNames.cdh)) return null;
                                return XbrlNames.cdh;
                            }

                        }
                        break;
                    }

                    case 'l':
                    {
                        // A fourth 'l' is split on the first character, 'a' for cbe and 'd' for
                        // cce.
                        switch (tag[0])
                        {
                            case 'a':
                            {
                                if (!IsMatch(tag, XbrlNames.cbe)) return null;
                                return XbrlNames.cbe;
                            }

                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.cce)) return null;
                                return XbrlNames.cce;
                            }

                        }
                        break;
                    }

                    case 'e':
                    {
                        // A fourth 'e' leaves three candidates, chosen by the first character o, l
                        // or s.
                        switch (tag[0])
                        {
                            case 'o':
                            {
                                if (!IsMatch(tag, XbrlNames.cbi)) return null;
                                return XbrlNames.cbi;
                            }

                            case 'l':
                            {
                                if (!IsMatch(tag, XbrlNames.ccg)) return null;
                                return XbrlNames.ccg;
                            }

                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.cdg)) return null;
                                return XbrlNames.cdg;
                            }

                        }
                        break;
                    }

                    case 'v':
                    {
                        if (!IsMatch(tag, XbrlNames.cbj)) return null;
                        return XbrlNames.cbj;
                    }

                    case 'g':
                    {
                        if (!IsMatch(tag, XbrlNames.cca)) return null;
                        return XbrlNames.cca;
                    }

                    case 'o':
                    {
                        // A fourth 'o' is split on the first character, 'h' for cfb and 's' for
                        // cdc.
                        switch (tag[0])
                        {
                            case 'h':
                            {
                                if (!IsMatch(tag, XbrlNames.cfb)) return null;
                                return XbrlNames.cfb;
                            }

                            case 's':
                            {
                                if (!IsMatch(tag, XbrlNames.cdc)) return null;
                                return XbrlNames.cdc;
                            }

                        }
                        break;
                    }

                    case 'a':
                    {
                        if (!IsMatch(tag, XbrlNames.cdm)) return null;
                        return XbrlNames.cdm;
                    }

                    case 'r':
                    {
                        if (!IsMatch(tag, XbrlNames.cdp)) return null;
                        return XbrlNames.cdp;
                    }

                    case 't':
                    {
                        // A fourth 't' leaves three candidates, chosen by the first character b, c
                        // or f.
                        switch (tag[0])
                        {
                            case 'b':
                            {
                                if (!IsMatch(tag, XbrlNames.cef)) return null;
                                return XbrlNames.cef;
                            }

                            case 'c':
                            {
                                if (!IsMatch(tag, XbrlNames.ceo)) return null;
                                return XbrlNames.ceo;
                            }

                            case 'f':
                            {
                                if (!IsMatch(tag, XbrlNames.cez)) return null;
                                return XbrlNames.cez;
                            }

                        }
                        break;
                    }

                    case 'u':
                    {
                        if (!IsMatch(tag, XbrlNames.cex)) return null;
                        return XbrlNames.cex;
                    }

                    case 'd':
                    {
                        if (!IsMatch(tag, XbrlNames.cfa)) return null;
                        return XbrlNames.cfa;
                    }

                    case 'p':
                    {
                        if (!IsMatch(tag, XbrlNames.cfg)) return null;
                        return XbrlNames.cfg;
                    }

                }
                break;
            }

            case 7:
            {
                // Seven-character tags switch on the first character. Char comparison is
                // case-sensitive, so upper case 'D' is a branch of its own, apart from lower case
                // 'd'.
                switch (tag[0])
                {
                    case 'D':
                    {
                        if (!IsMatch(tag, XbrlNames.cai)) return null;
                        return XbrlNames.cai;
                    }

                    case 'b':
                    {
                        if (!IsMatch(tag, XbrlNames.cao)) return null;
                        return XbrlNames.cao;
                    }

                    case 'n':
                    {
                        if (!IsMatch(tag, XbrlNames.car)) return null;
                        return XbrlNames.car;
                    }

                    case 'm':
                    {
                        if (!IsMatch(tag, XbrlNames.cbg)) return null;
                        return XbrlNames.cbg;
                    }

                    case 'c':
                    {
                        if (!IsMatch(tag, XbrlNames.cbp)) return null;
                        return XbrlNames.cbp;
                    }

                    case 'd':
                    {
                        if (!IsMatch(tag, XbrlNames.cci)) return null;
                        return XbrlNames.cci;
                    }

                    case 'i':
                    {
                        if (!IsMatch(tag, XbrlNames.cck)) return null;
                        return XbrlNames.cck;
                    }

                    case 's':
                    {
                        // A first 's' is split on the second character, 'e' for cey and 'u' for
                        // cei.
                        switch (tag[1])
                        {
                            case 'e':
                            {
                                if (!IsMatch(tag, XbrlNames.cey)) return null;
                                return XbrlNames.cey;
                            }

                            case 'u':
                            {
                                if (!IsMatch(tag, XbrlNames.cei)) return null;
                                return XbrlNames.cei;
                            }

                        }
                        break;
                    }

                    case 'l':
                    {
                        if (!IsMatch(tag, XbrlNames.cep)) return null;
                        return XbrlNames.cep;
                    }

                    case 'a':
                    {
                        // A first 'a' is split on the second character, 'd' for cet and 'r' for
                        // ceu.
                        switch (tag[1])
                        {
                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.cet)) return null;
                                return XbrlNames.cet;
                            }

                            case 'r':
                            {
                                if (!IsMatch(tag, XbrlNames.ceu)) return null;
                                return XbrlNames.ceu;
                            }

                        }
                        break;
                    }

                    case 'p':
                    {
                        if (!IsMatch(tag, XbrlNames.cfi)) return null;
                        return XbrlNames.cfi;
                    }

                }
                break;
            }

            case 8:
            {
                // Eight-character tags switch on the third character, then on the first for 's'
                // and 't'.
                switch (tag[2])
                {
                    case 's':
                    {
                        // A third 's' is split on the first character, 'b' for cec and 'n' for
                        // cas.
                        switch (tag[0])
                        {
                            case 'b':
                            {
                                if (!IsMatch(tag, XbrlNames.cec)) return null;
                                return XbrlNames.cec;
                            }

                            case 'n':
                            {
                                if (!IsMatch(tag, XbrlNames.cas)) return null;
                                return XbrlNames.cas;
                            }

                        }
                        break;
                    }

                    case 'x':
                    {
                        if (!IsMatch(tag, XbrlNames.ccb)) return null;
                        return XbrlNames.ccb;
                    }

                    case 't':
                    {
                        // A third 't' is split on the first character, 'd' for ccn and 'o' for
                        // cdi.
                        switch (tag[0])
                        {
                            case 'd':
                            {
                                if (!IsMatch(tag, XbrlNames.ccn)) return null;
                                return XbrlNames.ccn;
                            }

                            case 'o':
                            {
                                if (!IsMatch(tag, XbrlNames.cdi)) return null;
                                return XbrlNames.cdi;
                            }

                        }
                        break;
                    }

                    case 'f':
                    {
                        if (!IsMatch(tag, XbrlNames.cat)) return null;
                        return XbrlNames.cat;
                    }

                    case 'n':
                    {
                        if (!IsMatch(tag, XbrlNames.cav)) return null;
                        return XbrlNames.cav;
                    }

                    case 'm':
                    {
                        if (!IsMatch(tag, XbrlNames.cbn)) return null;
                        return XbrlNames.cbn;
                    }

                    case 'l':
                    {
                        if (!IsMatch(tag, XbrlNames.cbr)) return null;
                        return XbrlNames.cbr;
                    }

                    case 'e':
                    {
                        if (!IsMatch(tag, XbrlNames.ccf)) return null;
                        return XbrlNames.ccf;
                    }

                    case 'a':
                    {
                        if (!IsMatch(tag, XbrlNames.cdk)) return null;
                        return XbrlNames.cdk;
                    }

                    case 'o':
                    {
                        if (!IsMatch(tag, XbrlNames.cfe)) return null;
                        return XbrlNames.cfe;
                    }

                }
                break;
            }

            case 9:
            {
                // A nine-character tag has a single candidate, so IsMatch alone decides between
                // cfc and null.
                if (!IsMatch(tag, XbrlNames.cfc)) return null;
                return XbrlNames.cfc;
            }

            case 10:
            {
                // Ten-character tags have two candidates, told apart by the first character.
                switch (tag[0])
                {
                    case 'b':
                    {
                        if (!IsMatch(tag, XbrlNames.cdz)) return null;
                        return XbrlNames.cdz;
                    }

                    case 'f':
                    {
                        if (!IsMatch(tag, XbrlNames.cew)) return null;
                        return XbrlNames.cew;
                    }

                }
                break;
            }

            default:
            {
                return null;
            }

        }
        // This is reached when an inner switch finds no listed character and breaks out, because
        // every match returns from inside its branch.
        return null;
    }

    /// <summary>
    /// Compares name with the start of tag case-sensitively and returns false at the first
    /// differing character. Only name.Length characters are read, so characters of tag beyond that
    /// are not checked here. The length switch in LookupTag is what ties the tag length to the
    /// candidate, and name must not be longer than tag, or the indexer reads past its end.
    /// </summary>
    private static bool IsMatch(System.Text.StringBuilder tag, string name)
    {
        for (int index = 0; index < name.Length; index++)
        {
            if (name[index] != tag[index]) return false;
        }
        return true;
    }

    public static string ConvertToText(System.Text.StringBuilder tag)
    {
        string text = tag.ToString();
        return null;
    }

}
