/*
 * Creates an hqn visitor and also inherits cbz.
 */
#pragma warning disable
internal interface IVisitorFactory: cbz
{
    hqn CreateVisitor();
}
