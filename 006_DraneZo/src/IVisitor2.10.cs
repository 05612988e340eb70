/// <summary>
/// Six Visit overloads, one each for ya, qmf, yws, gyn, ptk and aaro, and each also takes an
/// IVisitorSink. The compiler picks the overload from the argument's static type, so a variable
/// typed as a common base would not reach these overloads.
/// </summary>
internal interface IVisitor2
{
    void Visit(
        global::ya p0, global::IVisitorSink p1);

    void Visit(
        global::qmf p0, global::IVisitorSink p1);

    void Visit(
        global::yws p0, global::IVisitorSink p1);

    void Visit(
        global::gyn p0, global::IVisitorSink p1);

    void Visit(
        global::ptk p0, global::IVisitorSink p1);

    void Visit(
        global::aaro p0, global::IVisitorSink p1);
}
