/*
 * Holds a raster image together with the file name it came from, as one element of a Document2. An
 * element is built either directly from a loaded image or from XML. On the XML path the name is
 * read, resolved against the current entry's base directory, loaded as a resource stream and then
 * checked. Duplicate builds an empty copy and fills the image and file name through the copy
 * hooks, so a deep copy gets its own image while a shallow one shares it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;

internal sealed partial class ImageElement : ElementBase {
    internal ImageElement(Document2 document, RasterImage image, RectangleF bounds, RectangleF viewport) : base(document, bounds, viewport) {
        this.image = image;
    }
    internal ImageElement(Document2 document, RasterImage image) : base(document) {
        this.image = image;
    }
    /// <summary>
    /// ReadXml must run first so fileName holds the attribute before it is resolved. Validate runs
    /// last because the image is only set once loading is done.
    /// </summary>
    internal ImageElement(XmlElement element, Document2 document) : base(document) {
        ReadXml(element);
        fileName = FileNameHelper.Combine(Document.GetCurrentEntry().Value.GetBaseDirectory(), fileName);
        image = RasterImage.Load(document, Document.GetResource(fileName).OpenStream(), Path.GetExtension(fileName), false);
        Validate();
    }
    internal override void ReadXml(XmlElement element) {
        fileName = AttributeReader.ReadString(element, StringPool.Get(-969229786), true);
        base.ReadXml(element);
    }
    internal override void Accept(ElementVisitor visitor) {
        ImageElement element = this;
        visitor.VisitImage(element);
    }
    public string GetFileName() {
        return fileName;
    }
    /// <summary>
    /// The name is checked before it is assigned, so a null or empty name throws ArgumentException
    /// and leaves the old name in place.
    /// </summary>
    internal void SetFileName(string value) {
        ValidateFileName(value);
        fileName = value;
    }
    public RasterImage GetImage() {
        return image;
    }
    internal override void Validate() {
        ValidateFileName(GetFileName());
        ValidateImage(GetImage());
        base.Validate();
    }
    private void ValidateFileName(string value) {
        if (string.IsNullOrEmpty(value)) {
            throw new ArgumentException(string.Format(StringPool.Get(-969186808), StringPool.Get(-969229786), StringPool.Get(-969229801)));
        }
    }
    private void ValidateImage(RasterImage value) {
        if (value == null) {
            throw new ArgumentException(string.Format(StringPool.Get(-969186808), StringPool.Get(-969346110), StringPool.Get(-969229801)));
        }
    }
    public ImageElement Clone() {
        return (ImageElement)Duplicate(true, Document, null, -1);
    }
    /// <summary>
    /// The copy starts with a null image and is returned detached; parent and index are not applied
    /// here.
    /// </summary>
    internal override IElement Duplicate(bool deep, Document2 document, IElement parent, int index) {
        ImageElement copy = new ImageElement(document, null);
        if (deep) {
            copy.DeepCopyFrom(this);
        }
        else {
            copy.CopyImageFrom(this);
        }
        copy.CopyFileNameFrom(this);
        copy.Parent = null;
        return copy;
    }
    internal override void CopyImageFrom(IElement source) {
        image = ((ImageElement)source).GetImage();
        base.CopyImageFrom(source);
    }
    internal override void DeepCopyFrom(IElement source) {
        image = ObjectCopier.Copy(Document, ((ImageElement)source).GetImage());
        base.DeepCopyFrom(source);
    }
    internal override void CopyFileNameFrom(IElement source) {
        ImageElement other = (ImageElement)source;
        fileName = other.fileName;
        base.CopyFileNameFrom(other);
    }
}
