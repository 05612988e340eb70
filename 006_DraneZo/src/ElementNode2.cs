/// <summary>
/// Writes an element node as markup. The constructor passes a fixed string-table entry to dfqf.
/// WriteTo calls dfpt, opens with ccod and gbnj, and writes a fixed entry and the dfpu content. It
/// then writes three gbnl pairs around a dfqo call and ends with gbnk and ccoe.
/// </summary>
internal sealed class ElementNode2 : ElementNodeBase {
    public ElementNode2(ParentScope scope, ElementNodeBase parent)
        : base(scope, parent, null) {
        dfqf(StringTable2.GetString2(-1499732556));
    }

    public override void WriteTo(MarkupWriter writer) {
        dfpt(writer);
        writer.ccod(this);
        writer.gbnj();
        writer.gbnf(StringTable2.GetString2(-1499848986));
        dfpu().cact(writer);
        writer.gbnl(StringTable2.GetString2(-1499848896), dfqb().gmjy());
        dfqo(writer);
        writer.gbnl(StringTable2.GetString2(-1499856842), dfqe());
        writer.gbnl(StringTable2.GetString2(-1499856884), StringTable2.GetString2(-1499733717));
        writer.gbnk();
        writer.ccoe();
    }
}
