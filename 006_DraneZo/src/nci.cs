/*
 * Represents an ies image element that pairs a file name with a loaded eyz image. From XML, it
 * reads the file name, resolves it through myx.degb against the current dobh entry, loads the
 * image by the resolved name and then validates both values. The image gets axab at construction
 * and on each GetImage call, and axac in __nff720defe9638c7ce7450d71.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class nci : ies
{
    internal nci(qqz drawingElements, eyz imageSource, RectangleF rectangle, RectangleF defaultAppearanceBoundsRectangle)
      : base(drawingElements, rectangle, defaultAppearanceBoundsRectangle)
    {
        imageSource.axab();
        this._image = imageSource;
    }

    internal nci(XmlElement element, qqz parent)
      : base(parent)
    {
        this.__nf7af13835b9e1458e3bb822a(element);
        KeyValuePair<int, kzg> keyValue = this.dobh.dyem();
        // Order matters: the XML file name must be resolved before it is used to fetch the stream
        // and the extension for loading.
        this._fileName = myx.degb(keyValue.Value.ctoi(), this._fileName);
        this._image = eyz.bjlt(parent, this.dobh.dydv(this._fileName).enmd(), System.IO.Path.GetExtension(this._fileName), false);
        // Validation comes last and throws ArgumentException for a null or empty file name or a
        // null image.
        this.__nc27fb77d16b3516c2251e51b();
    }

    internal override void __nf7af13835b9e1458e3bb822a(XmlElement element)
    {
        this._fileName = gwm.byjk(element, kgl.cqek(-2018349979), true);
        base.__nf7af13835b9e1458e3bb822a(element);
    }

    internal override void __n3a740158c3b4c2805edbd2f7(kah visitor)
    {
        visitor.__n8424770e7b321aefe4658ed3(this);
    }

    public string GetFileName()
    {
        string source = this._fileName;
        return source;
    }

    internal void SetFileName(string value)
    {
        this.ValidateFileName(value);
        this._fileName = value;
    }

    public eyz GetImage()
    {
        this.dobo();
        this._image.axab();
        eyz eyz = this._image;
        return eyz;
    }

    internal override void __nc27fb77d16b3516c2251e51b()
    {
        this.ValidateFileName(this.GetFileName());
        this.ValidateImage(this.GetImage());
        base.__nc27fb77d16b3516c2251e51b();
    }

    private void ValidateFileName(string value)
    {
        bool flag = string.IsNullOrEmpty(value);
        if (flag)
            throw new ArgumentException(string.Format(kgl.cqek(-2018287757), kgl.cqek(-2018349979), kgl.cqek(-2018349964)));
    }

    private void ValidateImage(eyz value)
    {
        bool flag = value == null;
        if (flag)
            throw new ArgumentException(string.Format(kgl.cqek(-2018287757), kgl.cqek(-2018248646), kgl.cqek(-2018349964)));
    }

    public nci CloneAsImage()
    {
        nci image = (nci)this.CreateCopy(true, this.dobh);
        return image;
    }

    internal override oxn CreateCopy(bool deep, qqz parent)
    {
        this.dobo();
        nci image = new nci(parent);
        bool flag = deep;
        if (flag)
            image.__nbfcae80a22545a0f42c297a6(this);
        else
            image.__n6b5f1f0ed3e3588114a74ccf(this);
        image.__ne04c060778e476d76d027586(this);
        return image;
    }

    internal override void __n6b5f1f0ed3e3588114a74ccf(oxn source)
    {
        // A shallow copy takes the image through the source's GetImage, so the source's dobo and
        // axab run first.
        this._image = ((nci)source).GetImage();
        base.__n6b5f1f0ed3e3588114a74ccf(source);
    }

    internal override void __ne04c060778e476d76d027586(oxn source)
    {
        nci other = (nci)source;
        // The file name is copied for both deep and shallow copies, because CreateCopy calls this
        // after either path.
        this._fileName = other._fileName;
        base.__ne04c060778e476d76d027586(other);
    }

    internal override void __nff720defe9638c7ce7450d71()
    {
        this._image.axac();
        base.__nff720defe9638c7ce7450d71();
    }
}
