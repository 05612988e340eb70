/*
 * Page-level context giving item, resource, annotation, form, bookmark, attachment, outline and
 * link collections, plus size and offset.
 */
using System;
using System.Drawing;
internal interface IPageContext
{
    utl<IValueHolder3> GetItems();
    rsq GetResources();
    vtj GetAnnotations();
    fxa GetForms();
    xow GetBookmarks();
    xxb GetAttachments();
    fsh GetOutline();
    rch GetLinks();
    kn GetSize();
    global::System.Drawing.PointF GetOffset();
    /// <summary>
    /// Takes separate float coordinates and a Boolean, unlike the PointF that GetOffset returns.
    /// </summary>
    void SetOffset(global::System.Single p0, global::System.Single p1, global::System.Boolean p2);
    void Refresh();
}
