/// <summary>
/// Visitor over seven shape types (xvc, abph, uqj, syj, abac, blo and pr), with every overload
/// returning gqv. Each shape has overloads for a ysj or a gdy context with a name string. For xvc,
/// syj, abac and pr there is also a gdy overload that takes an IStreamOpener instead of the name.
/// C# picks the overload from the arguments' static types.
/// </summary>
internal interface IShapeVisitor
{
    gqv Visit(ysj context, xvc shape, string name);
    gqv Visit(gdy context, xvc shape, string name);
    gqv Visit(gdy context, xvc shape, IStreamOpener opener);
    gqv Visit(ysj context, abph shape, string name);
    gqv Visit(gdy context, abph shape, string name);
    gqv Visit(ysj context, uqj shape, string name);
    gqv Visit(gdy context, uqj shape, string name);
    gqv Visit(ysj context, syj shape, string name);
    gqv Visit(gdy context, syj shape, string name);
    gqv Visit(gdy context, syj shape, IStreamOpener opener);
    gqv Visit(ysj context, abac shape, string name);
    gqv Visit(gdy context, abac shape, string name);
    gqv Visit(gdy context, abac shape, IStreamOpener opener);
    gqv Visit(ysj context, blo shape, string name);
    gqv Visit(gdy context, blo shape, string name);
    gqv Visit(ysj context, pr shape, string name);
    gqv Visit(gdy context, pr shape, string name);
    gqv Visit(gdy context, pr shape, IStreamOpener opener);
}
