/// <summary>
/// Before the base visit of an element, a BlockElement with a non-null __n2b0c6b8d3623147511597a02
/// value gets Validator.cydd and then a base visit of that value. After the element's own base
/// visit, Validator.cyde runs for that same case, so the two Validator calls bracket the visit.
/// </summary>
internal sealed class ElementVisitor : Visitor3 {
    public override void Visit(Element4 element) {
        VisitChild(element);
        base.Visit(element);
        BlockElement block = element as BlockElement;
        if (block != null) {
            if (block.__n2b0c6b8d3623147511597a02() != null) {
                Validator.cyde();
            }
        }
    }

    public override void VisitChild(Element4 element) {
        BlockElement block = element as BlockElement;
        if (block != null) {
            if (block.__n2b0c6b8d3623147511597a02() != null) {
                Validator.cydd();
                base.Visit(block.__n2b0c6b8d3623147511597a02());
            }
        }
    }
}
