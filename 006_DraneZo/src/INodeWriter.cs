/// <summary>
/// Cloneable writer that emits a node from three arguments in one call.
/// </summary>
internal interface INodeWriter
{
    void WriteNode(lqp p0, ykf p1, xv p2);
    INodeWriter Clone();
}
