/// <summary>
/// Picks one of many bucket types for a code point and lets that bucket produce the lso result.
/// ResolveCharacter walks a chain of ascending exclusive upper bounds, so each bucket owns the
/// values from the previous bound up to one less than its own. The code point is passed on as
/// given, not made relative to the bucket start. Values of 1114112 or more, one past the largest
/// Unicode code point, yield null.
/// </summary>
internal sealed class CharacterResolver
{
    /// <summary>
    /// The first test that holds wins, which is why the bounds must stay strictly ascending: moving
    /// a larger bound ahead of smaller ones would send every lower code point into that branch and
    /// leave the later branches unreachable. The search is linear, so a code point in the last
    /// bucket passes more than eighty comparisons first.
    /// </summary>
    internal lso ResolveCharacter(int codePoint)
    {
        // Nothing rejects negative input, so any value below 262, negatives included, lands in
        // hww.
        if (codePoint < 262)
        {
            // Every branch has this shape: ebo<T>.bqdh() supplies the object for bucket T, and its
            // bqdg receives the unchanged code point; whatever bqdg returns is handed back
            // directly with no check.
            return ebo<hww>.bqdh().bqdg(codePoint);
        }

        // Covers 262 through 364. For example, 300 fails the first test, passes this one and goes
        // to dnb; 262 itself also lands here, not in hww.
        if (codePoint < 365)
        {
            return ebo<dnb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 484)
        {
            return ebo<vsg>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 592)
        {
            return ebo<tjv>.bqdh().bqdg(codePoint);
        }

        // Bucket widths vary widely: this one spans 592 through 935, 344 values, while 1215
        // through 1314 below holds only 100.
        if (codePoint < 936)
        {
            return ebo<hmk>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 1068)
        {
            return ebo<tgw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 1215)
        {
            return ebo<jnm>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 1315)
        {
            return ebo<aaao>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 1569)
        {
            return ebo<gpi>.bqdh().bqdg(codePoint);
        }

        // 1569 through 2429, 861 values, all go to lkb.
        if (codePoint < 2430)
        {
            return ebo<lkb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 2769)
        {
            return ebo<uvp>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 3146)
        {
            return ebo<jyw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 3558)
        {
            return ebo<gpj>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 3980)
        {
            return ebo<fta>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 4808)
        {
            return ebo<btw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 6465)
        {
            return ebo<dsp>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 7494)
        {
            return ebo<osm>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 7693)
        {
            return ebo<dsq>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 7793)
        {
            return ebo<nw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 7898)
        {
            return ebo<ztw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 8047)
        {
            return ebo<ews>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 8153)
        {
            return ebo<hwt>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 8332)
        {
            return ebo<uoc>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 8525)
        {
            return ebo<hdj>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 9316)
        {
            return ebo<zxr>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 9435)
        {
            return ebo<efw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 11085)
        {
            return ebo<wsj>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 11400)
        {
            return ebo<hds>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 11513)
        {
            return ebo<upb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 12081)
        {
            return ebo<ppv>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 12181)
        {
            return ebo<xa>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 12589)
        {
            return ebo<aakk>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 12692)
        {
            return ebo<hdk>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 12888)
        {
            return ebo<ose>.bqdh().bqdg(codePoint);
        }

        // This and the next three buckets, from 12888 up to 13288, are each exactly 100 values
        // wide.
        if (codePoint < 12988)
        {
            return ebo<nsc>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 13088)
        {
            return ebo<wzn>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 13188)
        {
            return ebo<dmv>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 13288)
        {
            return ebo<znc>.bqdh().bqdg(codePoint);
        }

        // The jump from 13288 to 42620 puts all of 13288 through 42619, 29332 values, in the
        // single nlg bucket.
        if (codePoint < 42620)
        {
            return ebo<nlg>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 42844)
        {
            return ebo<keu>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 43216)
        {
            return ebo<ibs>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 43927)
        {
            return ebo<xio>.bqdh().bqdg(codePoint);
        }

        // 43927 through 63789 likewise share one bucket, znb.
        if (codePoint < 63790)
        {
            return ebo<znb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 63890)
        {
            return ebo<mxz>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 63990)
        {
            return ebo<mkt>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64096)
        {
            return ebo<mdp>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64197)
        {
            return ebo<wzm>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64388)
        {
            return ebo<hcb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64575)
        {
            return ebo<oyy>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64675)
        {
            return ebo<zij>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64775)
        {
            return ebo<mks>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 64907)
        {
            return ebo<gfw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 65082)
        {
            return ebo<xp>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 65275)
        {
            return ebo<sku>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 65377)
        {
            return ebo<ydg>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 65479)
        {
            return ebo<nko>.bqdh().bqdg(codePoint);
        }

        // This bucket, 65479 through 66563, straddles 65535, the largest value one UTF-16 char
        // holds; from here on the buckets can only be reached with a full code point, for instance
        // one combined from a surrogate pair.
        if (codePoint < 66564)
        {
            return ebo<zbf>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 67644)
        {
            return ebo<idw>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 68758)
        {
            return ebo<wzl>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 70413)
        {
            return ebo<imd>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 71914)
        {
            return ebo<jyx>.bqdh().bqdg(codePoint);
        }

        // 71914 through 119135, 47222 values, all go to nhy.
        if (codePoint < 119136)
        {
            return ebo<nhy>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 119885)
        {
            return ebo<xjy>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 119988)
        {
            return ebo<suj>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120089)
        {
            return ebo<bnl>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120191)
        {
            return ebo<cpe>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120291)
        {
            return ebo<spt>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120391)
        {
            return ebo<ti>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120492)
        {
            return ebo<zca>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120594)
        {
            return ebo<xge>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120695)
        {
            return ebo<jnb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 120799)
        {
            return ebo<bza>.bqdh().bqdg(codePoint);
        }

        // After a run of narrow buckets of roughly 100 values each starting at 119885, everything
        // from 120799 through 125277 goes to sqb.
        if (codePoint < 125278)
        {
            return ebo<sqb>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 126573)
        {
            return ebo<zak>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 127240)
        {
            return ebo<mxy>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 127509)
        {
            return ebo<qlp>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 128536)
        {
            return ebo<czr>.bqdh().bqdg(codePoint);
        }

        // 128536 through 194589 all go to xjx.
        if (codePoint < 194590)
        {
            return ebo<xjx>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 194694)
        {
            return ebo<zaj>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 194796)
        {
            return ebo<eta>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 194898)
        {
            return ebo<smt>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 194999)
        {
            return ebo<zii>.bqdh().bqdg(codePoint);
        }

        if (codePoint < 195100)
        {
            return ebo<bll>.bqdh().bqdg(codePoint);
        }

        // The last bucket runs from 195100 to 1114111; 1114112 is 0x110000, one past the highest
        // valid Unicode code point.
        if (codePoint < 1114112)
        {
            return ebo<tox>.bqdh().bqdg(codePoint);
        }

        // Reached only for values of 1114112 or more; no exception is thrown, so callers must
        // expect null here.
        return null;
    }
}
