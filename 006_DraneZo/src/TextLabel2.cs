/// <summary>
/// Text node whose biwu is recomputed from its text biwt, then increased by bixg().bluj().azwl()
/// once for each character of biwt.
/// </summary>
internal sealed class TextLabel2 : TextNodeBase {
    public TextLabel2(IStyleProvider2 a, Definition b, Options3 c) : base(a, b, c) {
        bixc();
    }

    protected override string __nca1bbef1020181c7636a422b() {
        return biwt;
    }

    protected override void Recalculate() {
        biwu = UnitConverter2.cgck(TimeHelper.bijb(biwt));
        biwu += (bixg().bluj().azwl() * biwt.Length);
    }
}
