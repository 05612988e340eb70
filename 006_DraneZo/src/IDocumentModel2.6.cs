/*
 * COM-visible document model giving form, signature, annotations and catalog, plus widgets that
 * can be found by an sth, enumerated, added, and visited singly or all at once with a zis.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion(VersionKind.Level1)]
internal interface IDocumentModel2
{
    ptp GetForm();

    fdd GetSignature();

    ayg GetAnnotations();

    ogh GetCatalog();

    ayh FindWidget(sth arg0);

    IEnumerable<ayh> GetWidgets();

    ayh GetDefaultWidget();

    void AddWidget(ayh arg0);

    void VisitWidget(ayh arg0, zis arg1);

    void VisitAll(zis arg0);

    IEnumerable<atd> GetOutlines();

    IEnumerable<ActionBase> GetOutlineItems();
}
