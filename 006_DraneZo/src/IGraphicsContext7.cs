/*
 * Graphics context whose parts come back as PdfDictionary, bounds, number, string and list
 * objects: clock, annotation, general, media, crop, bleed and trim bounds, resources, content,
 * rotation, group, annotations and links, children and nodes, struct parent, attributes, metadata,
 * transparency, user unit, action, tab order, viewport, name, label, piece info, duration and
 * beads. Setters exist only for attributes, nodes and name. Elements are added directly or with an
 * int parent, and the context can be translated by dx and dy or an aanc offset, updated and
 * released.
 */
using Microsoft.Win32.SafeHandles;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

#pragma warning disable
// ReSharper disable All
internal interface IGraphicsContext7
{
    IClock2 GetClock();
    AnnotationInfo GetAnnotation();
    IBoundsValues GetBounds();
    IBoundsValues GetMediaBounds();
    IBoundsValues GetCropBounds();
    IBoundsValues GetBleedBounds();
    IBoundsValues GetTrimBounds();
    PdfDictionary GetResources();
    IStyleContext2 GetContent();
    INumericValue GetRotation();
    PdfDictionary GetGroup();
    IAnnotationCollection GetAnnotations();
    INodeList GetChildren();
    INumericValue GetStructParent();
    IAttributeCollection GetAttributes();
    void SetAttributes(IAttributeCollection attributes);
    INodeList GetNodes();
    void SetNodes(INodeList value);
    PdfDictionary GetMetadata();
    IAnnotationCollection GetLinks();
    PdfDictionary GetTransparency();
    INumericValue GetUserUnit();
    IStringBuffer GetAction();
    INumericValue GetTabOrder();
    PdfDictionary GetViewport();
    IStringSource GetName();
    void SetName(IStringSource value);
    IStringSource GetLabel();
    PdfDictionary GetPieceInfo();
    INumericValue GetDuration();
    INodeList GetBeads();
    void Add(IContentElement obj);
    void Add(int parent, IContentElement obj);
    void Translate(double dx, double dy);
    void Translate(aanc offset);
    void Update();
    void Release();
}
