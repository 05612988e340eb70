/*
 * COM-visible document model that gives access to pages, styles, resources and annotations, with
 * Add overloads for aav and qlk items.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.InterfaceIsIUnknown)]
internal interface IDocumentModel2
{
    kur GetPages();
    cre GetStyles();
    ngq GetResources();
    kuu GetAnnotations();
    void Add(aav p0);
    void Add(qlk p0);
}
