/*
 * Lets an object accept an ano visitor through a single call.
 */
#pragma warning disable
internal interface IAcceptor
{
    void Accept(ano visitor);
}
