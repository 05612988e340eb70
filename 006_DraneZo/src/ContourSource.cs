/// <summary>
/// Keeps a sample count, 100 unless a constructor or SetSampleCount supplies another, and in its
/// override builds a ygs tagged with unc.ColorComponent that holds a dqg made from that count and
/// the inherited eahs, eaht and eahu fields. When eahv is set it returns a fresh mkm's result
/// instead, and when eahu is null it returns null.
/// </summary>
internal sealed class ContourSource : pzn
{
    private int sigma = 100;
    public ContourSource() : base(aanl.All) {}
    public ContourSource(int sigma) : base(aanl.All) { this.sigma = sigma; }
    public ContourSource(int sigma, int component) : base(aanl.All, component) { this.sigma = sigma; }

    public int GetSampleCount() { return sigma; }
    public void SetSampleCount(int sigma) { this.sigma = sigma; }

    public override ygs __ncea98ab1ae1a170a2f4011c2()
    {
        ygs ecf = new ygs();
        ecf.__n2657213fe195a7b467cfcbe1(unc.ColorComponent);
        if (eahv)
            return new mkm().__ncea98ab1ae1a170a2f4011c2();
        if (eahu == null)
            return null;
        dqg tcf = new dqg(sigma, eahs, eaht, eahu);
        tcf.__n1cc5eee2e3619782b8a64db0(ajfv.X);
        tcf.__nc27f12b9dcf91b56781fabf8(ajfv.Y);
        tcf.__n87ff3dd2e19b49c1a6b17280(ajfw);
        tcf.__n67c69095d7f3859cb6a1939f(ajfy);
        tcf.__nb488e8270eaa6b84b0709f78(ajfz);
        ecf.__n26e66a3f37d600e147d08138(tcf);
        return ecf;
    }
}
