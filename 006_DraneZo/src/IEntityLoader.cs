/// <summary>
/// Seven Load overloads return jki, and seven TryLoad overloads return coj&lt;HtmlDocument&gt;.
/// Each TryLoad mirrors one Load signature without the trailing string. Sources are an
/// HtmlDocument, an nrh, one string or two strings, some of them paired with Licensable, and every
/// overload takes nfr and xie.
/// </summary>
interface IEntityLoader
{
    jki Load(HtmlDocument p0, nfr p1, xie p2, string p3);
    jki Load(nrh p0, nfr p1, xie p2, string p3);
    jki Load(nrh p0, Licensable p1, nfr p2, xie p3, string p4);
    jki Load(string p0, nfr p1, xie p2, string p3);
    jki Load(string p0, Licensable p1, nfr p2, xie p3, string p4);
    jki Load(string p0, string p1, nfr p2, xie p3, string p4);
    jki Load(string p0, string p1, Licensable p2, nfr p3, xie p4, string p5);
    coj<HtmlDocument> TryLoad(HtmlDocument p0, nfr p1, xie p2);
    coj<HtmlDocument> TryLoad(nrh p0, nfr p1, xie p2);
    coj<HtmlDocument> TryLoad(nrh p0, Licensable p1, nfr p2, xie p3);
    coj<HtmlDocument> TryLoad(string p0, nfr p1, xie p2);
    coj<HtmlDocument> TryLoad(string p0, Licensable p1, nfr p2, xie p3);
    coj<HtmlDocument> TryLoad(string p0, string p1, nfr p2, xie p3);
    coj<HtmlDocument> TryLoad(string p0, string p1, Licensable p2, nfr p3, xie p4);
}
