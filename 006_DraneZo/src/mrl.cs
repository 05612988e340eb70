/*
 * Represents an lza element that holds a single cha fill, read from XML, checked on access and
 * carried over to copies. The constructor rejects a null fill. GetFill and SetFill both run dobo
 * and aqhr. CreateCopy either shares the fill reference or duplicates it.
 */
using System;
using System.Xml;

internal sealed partial class mrl : lza
{
    internal mrl(qqz drawingElements, cha fill)
      : base(drawingElements)
    {
        bool flag = fill == null;
        if (flag)
            throw new ArgumentException(string.Format(kgl.cqek(-2018304962), kgl.cqek(-2018211668), kgl.cqek(-2018349855)));
        // The fill is stored as the result of dcnq, not as passed in.
        this._fill = this.dcnq(fill);
    }

    internal override void __nf7af13835b9e1458e3bb822a(XmlElement element)
    {
        this._fill = cha.aqhn(this.dobh, gwm.byjk(element, kgl.cqek(-2018211668), true));
        base.__nf7af13835b9e1458e3bb822a(element);
    }

    internal override void __n3a740158c3b4c2805edbd2f7(kah visitor)
    {
        visitor.__n2d8753c6d54e30540ca9766c(this);
    }

    public cha GetFill()
    {
        this.dobo();
        this._fill.aqhr();
        cha fill = this._fill;
        return fill;
    }

    public void SetFill(cha value)
    {
        this.dobo();
        value.aqhr();
        this._fill = value;
    }

    internal override void __nc27fb77d16b3516c2251e51b()
    {
        this.GetFill();
        base.__nc27fb77d16b3516c2251e51b();
    }

    public mrl CloneAsFill()
    {
        mrl lineWidth = (mrl)this.CreateCopy(true, this.dobh);
        return lineWidth;
    }

    internal override oxn CreateCopy(bool deep, qqz parent)
    {
        this.dobo();
        mrl lineWidth = new mrl(parent);
        bool flag = deep;
        if (flag)
            lineWidth.__nbfcae80a22545a0f42c297a6(this);
        else
            lineWidth.__n6b5f1f0ed3e3588114a74ccf(this);
        lineWidth.__ne04c060778e476d76d027586(this);
        return lineWidth;
    }

    internal override void __n6b5f1f0ed3e3588114a74ccf(oxn source)
    {
        // A shallow copy shares the source's fill object.
        this._fill = ((mrl)source)._fill;
    }

    internal override void __nbfcae80a22545a0f42c297a6(oxn source)
    {
        mrl other = (mrl)source;
        bool flag = !(other._fill is rmu);
        // For a deep copy, a fill that is not an rmu is cloned through
        // __n5fe91c279794f0c90ee40649. An rmu fill is rebuilt through dcnq from the source's
        // GetFill, which also runs the source's dobo and aqhr.
        if (flag)
            this._fill = other._fill.__n5fe91c279794f0c90ee40649();
        else
            this._fill = this.dcnq(other.GetFill());
    }

    internal override void __nff720defe9638c7ce7450d71()
    {
        this._fill.__nff720defe9638c7ce7450d71();
        base.__nff720defe9638c7ce7450d71();
    }
}
