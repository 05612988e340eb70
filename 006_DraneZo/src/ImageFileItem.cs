internal sealed partial class ImageFileItem : ImageLayerBase
{
    /// <summary>
    /// Takes a ready image and calls fuuu on it before storing it, just as GetImage does each time
    /// it hands the image out.
    /// </summary>
    internal ImageFileItem(Document2 document, kom source, System.Drawing.RectangleF bounds, System.Drawing.RectangleF clip) : base(document, bounds, clip)
    {
        source.fuuu();
        image = source;
    }

    /// <summary>
    /// Loads the item from XML. aclc must run first because it fills filePath. That path is then
    /// resolved by ogx.dodq against the awwt() of the gabv.fefz() entry and opened through
    /// gabv.fefi. Finally acpj checks the path and the image.
    /// </summary>
    internal ImageFileItem(System.Xml.XmlElement element, Document2 document) : base(document)
    {
        aclc(element);
        System.Collections.Generic.KeyValuePair<int, cwx> entry = gabv.fefz();
        filePath = ogx.dodq(entry.Value.awwt(), filePath);
        image = kom.crhd(document, (System.IO.Stream)gabv.fefi(filePath).ctoe(), System.IO.Path.GetExtension(filePath), false);
        acpj();
    }

    internal override void aclc(System.Xml.XmlElement element)
    {
        // Reads filePath before the base class parses the rest of the element.
        filePath = XmlHelper.atpp(element, StringTable.ypf(1421897652), true);
        base.aclc(element);
    }

    internal override void acpa(IShapeVisitor visitor)
    {
        visitor.fkaa(this);
    }

    public string GetFilePath()
    {
        return filePath;
    }

    internal void SetFilePath(string path)
    {
        ValidateFilePath(path);
        filePath = path;
    }

    public kom GetImage()
    {
        // Every call runs gacd and fuuu on the image, so acpj and ahac, which use GetImage,
        // trigger both as well.
        gacd();
        image.fuuu();
        return image;
    }

    internal override void acpj()
    {
        ValidateFilePath(GetFilePath());
        ValidateImage(GetImage());
        base.acpj();
    }

    private void ValidateFilePath(string path)
    {
        // Only null or empty text fails; a path made of whitespace passes.
        if (!string.IsNullOrEmpty(path))
        {
            return;
        }

        throw new System.ArgumentException(string.Format(StringTable.ypf(1421981643), StringTable.ypf(1421897652), StringTable.ypf(1421897637)));
    }

    private void ValidateImage(kom value)
    {
        if (value != null)
        {
            return;
        }

        throw new System.ArgumentException(string.Format(StringTable.ypf(1421981643), StringTable.ypf(1422009353), StringTable.ypf(1421897637)));
    }

    public ImageFileItem Clone()
    {
        // Asks acjz for a copy, passing true and this item's gabv, then casts the result back.
        return (ImageFileItem)(object)acjz(true, gabv);
    }

    /// <summary>
    /// Builds the copy in the given document. A deep copy runs ahad, which passes the image through
    /// vmu.fuun with the copy's gabv. A shallow copy runs ahac, which shares the same image
    /// instance. acpn then copies filePath, and gaby is cleared.
    /// </summary>
    internal override ExpressionVisitor ftia(bool deep, Document2 document)
    {
        gacd();
        ImageFileItem copy = new ImageFileItem(document);
        if (deep) copy.ahad(this); else copy.ahac(this);
        copy.acpn(this);
        copy.gaby = null;
        return copy;
    }

    internal override void ahac(ExpressionVisitor other)
    {
        // Takes the other item's image instance as it is, through its GetImage.
        image = ((ImageFileItem)(object)other).GetImage();
        base.ahac(other);
    }

    internal override void ahad(ExpressionVisitor other)
    {
        image = vmu.fuun<kom>(gabv, ((ImageFileItem)(object)other).GetImage());
        base.ahad(other);
    }

    internal override void acpn(ExpressionVisitor other)
    {
        ImageFileItem source = (ImageFileItem)(object)other;
        filePath = source.filePath;
        base.acpn(source);
    }

    internal override void acxa()
    {
        // Calls fuuv on the image before the base cleanup runs.
        image.fuuv();
        base.acxa();
    }
}
