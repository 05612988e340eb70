/*
 * Styled node with a gettable and settable parent and attribute context, plus a list of child
 * channels.
 */
using System.Collections.Generic;

interface IStyledNode : IMatrixBase2
{
    IAttributeCollection2 Context();
    IDomNode Parent();
    List<IChannel> Children();
    void Parent(IDomNode p0);
    void Context(IAttributeCollection2 p0);
}
