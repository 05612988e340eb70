/*
 * One state of a character-driven parser. Each call looks at the reader's current character and
 * either passes it on through byid, or ends the current part. Ending a part parses the text in
 * byig() with xhu.fxyr, stores the result in dqow and moves the parser to another state. Errors
 * are reported through ftoz followed by byii or byij.
 */
using System;

internal sealed class UrlPathState : dis
{
    public override void __n704ebcac6437bceec54b8e5f(gph parser, atp reader)
    {
        dis dis;
        // When byhi() is set and the node kind matches NodeKindTable.kwb.daye, the character is
        // consumed and the parser moves to bfck without parsing anything.
        if (parser.byhi() != null && parser.byhm().dqpb.Equals(NodeKindTable.kwb.daye))
        {
            reader.aprs();
            parser.byia(bfck);
        }
        else
        {
            // A colon ends the part only while byhs() is false; ':'.ToString()[0] is just the ':'
            // character.
            if (reader.aprl() == ':'.ToString()[0] && !parser.byhs())
            {
                if (parser.byib())
                {
                    parser.ftoz(StringTable.agcb(1671223703));
                    parser.byii();
                }
                else
                {
                    nen<IRenderContext> nen = new xhu().fxyr(parser.byig(), parser.byhm().dqpf());
                    // If fxyr reports failure through dnmm(), only byii is called and the state
                    // does not change.
                    if (nen.dnmm())
                    {
                        parser.byii();
                    }
                    else
                    {
                        parser.byhm().dqow = nen.dnmo();
                        parser.byif();
                        parser.byia(bfcu);
                        dis = parser.byhi();
                        // After the switch to bfcu, byij is called only if byhi() now returns
                        // bfco.
                        bool flag = dis == bfco;

                        if (flag)
                        {
                            parser.byij();
                        }
                    }
                }
            }
            else
            {
                // Separator check: aprm(), a match by eld.bloo against '/' and two further
                // character codes, or a backslash when dqpf() holds.
                if (reader.aprm() || eld.bloo(reader.aprl(), '/'.ToString()[0], 63, 35) || (parser.byhm().dqpf() && reader.aprl() == '\\'.ToString()[0]))
                {
                    // The separator is consumed before any checks, so it is never passed to byid.
                    reader.aprs();
                    if (parser.byhm().dqpf() && parser.byib())
                    {
                        parser.ftoz(StringTable.agcb(1671223703));
                        parser.byii();
                    }
                    else
                    {
                        dis = parser.byhi();
                        bool flag = dis != null && parser.byib() && (parser.byhm().dqph() || parser.byhm().dqoy != null);

                        // An error is reported instead of parsing when a state from byhi() exists,
                        // byib() holds, and either dqph() is true or dqoy is set.
                        if (flag)
                        {
                            parser.ftoz(StringTable.agcb(1671223703));
                            parser.byij();
                        }
                        else
                        {
                            nen<IRenderContext> nen2 = new xhu().fxyr(parser.byig(), parser.byhm().dqpf());
                            if (nen2.dnmm())
                            {
                                parser.byii();
                            }
                            else
                            {
                                parser.byhm().dqow = nen2.dnmo();
                                parser.byif();
                                parser.byia(bfcs);
                                dis = parser.byhi();
                                flag = dis != null;

                                if (flag)
                                {
                                    parser.byij();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Brackets toggle the flag through byht: '[' sets it and ']' clears it, and
                    // both are still passed on through byid.
                    if (reader.aprl() == '['.ToString()[0])
                    {
                        parser.byht(true);
                    }
                    if (reader.aprl() == ']'.ToString()[0])
                    {
                        parser.byht(false);
                    }
                    parser.byid(reader);
                }
            }
        }
    }
}
