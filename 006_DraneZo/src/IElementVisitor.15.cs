/// <summary>
/// Visitor with one Visit overload per node type, including PairNode and ISlot, so the overload is
/// picked at compile time by the argument's static type. Every implementer must supply all of these
/// overloads, so adding a node type here breaks each implementation until it handles the new type.
/// </summary>
internal interface IElementVisitor
{
    void Visit(aec p0);

    void Visit(cwh p0);

    void Visit(jfa p0);

    void Visit(ifr p0);

    void Visit(eag p0);

    void Visit(vnp p0);

    void Visit(spw p0);

    void Visit(vba p0);

    void Visit(lvd p0);

    void Visit(za p0);

    void Visit(gq p0);

    void Visit(ujq p0);

    void Visit(fzr p0);

    void Visit(pwm p0);

    void Visit(brw p0);

    void Visit(tuf p0);

    void Visit(wqm p0);

    void Visit(dir p0);

    void Visit(yfq p0);

    void Visit(sjw p0);

    void Visit(ouk p0);

    void Visit(zs p0);

    void Visit(PairNode p0);

    void Visit(vq p0);

    void Visit(lnj p0);

    void Visit(kdb p0);

    void Visit(mns p0);

    void Visit(gml p0);

    void Visit(osg p0);

    void Visit(jsr p0);

    void Visit(vdy p0);

    void Visit(bhx p0);

    void Visit(trd p0);

    void Visit(jby p0);

    void Visit(pcq p0);

    void Visit(ISlot p0);
}
