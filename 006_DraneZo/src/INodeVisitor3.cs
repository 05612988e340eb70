/// <summary>
/// Visitor with one Visit overload for each of thirty-six node types. C# chooses the overload at
/// compile time from the argument's static type, so a node must be passed as its own type to reach
/// its own overload. Adding a node type means adding an overload here, and every implementer must
/// then supply it.
/// </summary>
internal interface INodeVisitor3 {
    void Visit(iqn node);
    void Visit(ygc node);
    void Visit(xkx node);
    void Visit(lju node);
    void Visit(dai node);
    void Visit(lmy node);
    void Visit(zlv node);
    void Visit(aael node);
    void Visit(hyp node);
    void Visit(vvi node);
    void Visit(sdq node);
    void Visit(clm node);
    void Visit(txy node);
    void Visit(thl node);
    void Visit(nqb node);
    void Visit(scp node);
    void Visit(zap node);
    void Visit(xcu node);
    void Visit(mux node);
    void Visit(abgm node);
    void Visit(zpd node);
    void Visit(aajv node);
    void Visit(rik node);
    void Visit(ChildContainer node);
    void Visit(dtr node);
    void Visit(iyg node);
    void Visit(aabu node);
    void Visit(wam node);
    void Visit(dla node);
    void Visit(msh node);
    void Visit(har node);
    void Visit(hmm node);
    void Visit(frl node);
    void Visit(vld node);
    void Visit(zik node);
    void Visit(kx node);
}
