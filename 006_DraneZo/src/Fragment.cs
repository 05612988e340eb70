/// <summary>
/// Declares a node linked to one parent and one child, visitable.
/// </summary>
internal interface Fragment {
    Fragment GetParent();
    void SetParent(Fragment other);
    Fragment GetChild();
    void SetChild(Fragment other);
    void Accept(IVisitor2 dictionary);
}
