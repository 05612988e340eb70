/// <summary>
/// A visitor with one Visit overload for each of seven style item types.
/// </summary>
internal interface IStyleVisitor {
    void Visit(CandidateGroup item);
    void Visit(zp item);
    void Visit(GroupMember item);
    void Visit(tam item);
    void Visit(oph item);
    void Visit(nqo item);
    void Visit(nbu item);
}
