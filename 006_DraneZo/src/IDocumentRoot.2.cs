/*
 * COM-visible document root with get and set pairs for body and head pks nodes, plus child
 * visitors, linked siblings and a lookup by name.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Version1)]
internal interface IDocumentRoot : IDocumentAccessor2
{
    pks Body();

    void Body(pks body);

    pks Head();

    void Head(pks head);

    List<BaseVisitor> Children();

    LinkedList<pks> Siblings();

    bool Contains(string name);
}
