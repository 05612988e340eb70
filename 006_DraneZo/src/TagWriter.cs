/// <summary>
/// Writes to FilterInput in a fixed order: bqfi, epaq, ccyw, a ccys string, bqfj() writing itself,
/// three ccyy pairs taken from bqfo, bqfr and a constant, then ccyx and epar.
/// </summary>
internal sealed class TagWriter : euo
{
    public TagWriter(qcw document, euo parent, jyp style)
        : base(document, parent, style)
    {
        bqfs(StringTable2.eqpa(734680532));
    }

    public override void Write(FilterInput input)
    {
        bqfi(input);
        input.epaq(this);
        input.ccyw();
        input.ccys(StringTable2.eqpa(734685581));
        bqfj().dorj(input);
        input.ccyy(StringTable2.eqpa(734685287), bqfo().fzfp());
        input.ccyy(StringTable2.eqpa(734685405), bqfr());
        input.ccyy(StringTable2.eqpa(734685987), StringTable2.eqpa(734680118));
        input.ccyx();
        input.epar();
    }
}
