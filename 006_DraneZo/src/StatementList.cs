/// <summary>
/// Holds a linked list of elements and hands itself to a visitor's VisitScope.
/// </summary>
internal class StatementList : ElementBase5 {
    private System.Collections.Generic.LinkedList<ElementBase5> items;
    public StatementList() {
        items = new System.Collections.Generic.LinkedList<ElementBase5>();
    }
    /// <summary>
    /// Keeps the given list itself, so later changes by the caller show through GetItems.
    /// </summary>
    public StatementList(System.Collections.Generic.LinkedList<ElementBase5> items) {
        this.items = items;
    }
    public System.Collections.Generic.LinkedList<ElementBase5> GetItems() {
        return items;
    }
    public override void Accept(IElementVisitor visitor) {
        visitor.VisitScope(this);
    }
}
